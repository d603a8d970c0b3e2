/*
 * Shows a lineup's team strength as a number and a filled ring. A second number and ring show the
 * strength with the team-colour bonus added. Init must come first, because SetData filters players
 * by the chosen lineup's formation index. SetStrength must follow SetData, because it computes
 * strength from the stored players and formation.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class TeamStregnth : MonoBehaviour
{
    private Defines.E_LINEUP _eLineUp = Defines.E_LINEUP.NONE;
    private Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> _dicData;
    #region 팀 컬러 효과
    private Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> _dicDataPlus;
    #endregion

    private List<Defines.STPlayer> _listPlayer;
    private vsmMatchFormation.FmtFormation _vsmFormation;
    public T3CircleMesh _circle;
    #region 팀 컬러 효과
    public T3CircleMesh _circlePlus;
    #endregion
    public T3DynamicFont _dfontStrength;
    #region 팀 컬러 효과
    public T3DynamicFont _dfontStrengthPlus;
    #endregion
    public T3DynamicFont _dfontStrengthTite;

    private float _fStrength = 0f;
    #region 팀 컬러 효과
    private float _fStrengthPlus = 0f;
    #endregion
    private Texture2D _texCircle;
    #region 팀 컬러 효과
    private Texture2D _texPlus;
    #endregion

    void Start()
    {
    }

    void Update()
    {
    }

    public void Init(Defines.E_LINEUP elineup)
    {
        _eLineUp = elineup;

        // Only FIRST and SECOND set the title text (entry 484) and its colour; THIRD leaves it
        // unchanged.
        switch (elineup)
        {
            case Defines.E_LINEUP.FIRST:
                AMiscGame.SetGameText(_dfontStrengthTite, 484, Color.yellow);
                break;
            case Defines.E_LINEUP.SECOND:
                AMiscGame.SetGameText(_dfontStrengthTite, 484, Color.cyan);
                break;
        }
    }

    public void SetData(List<Defines.STPlayer> listSTPlayer, vsmMatchFormation.FmtFormation FmtFormation)
    {
        // Keeps only players whose formation index in this lineup is below 18.
        _listPlayer = listSTPlayer.Where(row => row.GetTeamFormationIdx(_eLineUp) < 18).ToList();
        _vsmFormation = FmtFormation;
    }

    public void SetStrength()
    {
        
        // FIRST uses the "_l" ring and SECOND or THIRD the "_f" ring; NONE keeps the previously
        // loaded texture.
        switch (_eLineUp)
        {
            case Defines.E_LINEUP.FIRST:
                _texCircle = Resources.Load("Images/Squad/squad_popup_score_circle_l") as Texture2D;
                break;
            case Defines.E_LINEUP.SECOND:
            case Defines.E_LINEUP.THIRD:
                _texCircle = Resources.Load("Images/Squad/squad_popup_score_circle_f") as Texture2D;
                break;
        }

        //teamcolor
        if (null == _texPlus)
        {
            // The bonus ring texture is loaded on the first call and reused afterwards.
            _texPlus = Resources.Load("Images/Squad/squad_popup_score_circle_p") as Texture2D;
        }

        // 팀 전력
        _fStrength = AMiscGame.GetPlayFormationStrength(_eLineUp, _listPlayer, _vsmFormation);
        AMisc.SetTextDynamic(_dfontStrength, _fStrength.ToString(), new Color(1f, 1f, 1f));

        // The ring fill is the strength's share of the maximum, e.g. 75 of 100 gives 270 degrees.
        float fMax = 360f * (_fStrength / SharedData.fStrengthMax);
        _circle.SetImage(_texCircle);
        _circle.Create(36, 57f, 360f);
        _circle.SetAngle(fMax);
        _circle.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // The ring is reset to no rotation and then rotated by the same fill angle, so repeated
        // calls do not add up rotations.
        _circle.transform.Rotate(0f, 0f, fMax);

        //팀 컬러
        Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dicPlus = AMiscGame.GetTeamColorEffect(SharedData.stTeamInfo.GetTeamColor(_eLineUp));
        _fStrengthPlus = AMiscGame.GetStrengthPlus(dicPlus);
        // The bonus is shown truncated to an integer with a leading "+".
        AMisc.SetTextDynamic(_dfontStrengthPlus, string.Format("+{0}", (int)_fStrengthPlus), new Color(1f, 0f, 0f));

        //plus_Circle
        float fMax2 = 360f * ((_fStrength + _fStrengthPlus) / SharedData.fStrengthMax);
        _circlePlus.SetImage(_texPlus);
        _circlePlus.Create(36, 57f, 360f);
        _circlePlus.SetAngle(fMax2);
        _circlePlus.transform.localRotation = Quaternion.Euler(Vector3.zero);
        _circlePlus.transform.Rotate(0f, 0f, fMax2);
    }
}
