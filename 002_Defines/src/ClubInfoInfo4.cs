/*
 * Shows the league ladder with the team's current league highlighted. MoveIn builds a fixed table
 * of eight leagues, colors and textures each row, stores the highlighted row in _iPIndex, places
 * the bars and slides the row sprites in one after another; Update then blinks the highlighted
 * name every half second. _listLeaguePositionName drives the row loops, so it may hold at most
 * eight entries and _listLeaguePosition needs at least as many.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubInfoInfo4 : MonoBehaviour
{
    public List<T3DynamicFont> _listLeaguePositionName;
    public List<exSprite> _listLeaguePosition;
    public List<exSprite> _listLeaguePositionBar;

    public class STLeague
    {
        public STLeague(Defines.E_GAMESTYPE eGameType, int iGameLevel)
        {
            _eGameType = eGameType;
            _iGameLevel = iGameLevel;
        }
        public Defines.E_GAMESTYPE _eGameType;
        public int _iGameLevel;
    }

    /// <summary>
    /// Row index to league: 0 to 3 are PROLG levels 1 to 4, 4 to 6 are AMALG levels 1 to 3, 7 is
    /// ROOKIELG level 1; e.g. AMALG level 2 is row 5.
    /// </summary>
    private Dictionary<int, STLeague> _dicLeague;

    private UnityEngine.Color _colorN = new UnityEngine.Color(0.5647059f, 0.5882353f, 0.63529414f);
    private UnityEngine.Color _colorP = new UnityEngine.Color(0f, 1f, 251f/255f);
    bool _bColorP = true;
    /// <summary>
    /// Keeps its old value, 0 at first, when no row matches the league passed to MoveIn.
    /// </summary>
    private int _iPIndex = 0;
    private float _fTimeTick = 0f;

    /// <summary>
    /// Runs before MoveIn as well, so the name list must be non-empty from the start; until then
    /// row 0 blinks.
    /// </summary>
    void Update()
    {
        _fTimeTick += Time.deltaTime;
        if (0.5f <= _fTimeTick)
        {
            // Subtracting the interval instead of zeroing keeps the leftover time so the beat does
            // not drift; at most one toggle happens per frame.
            _fTimeTick -= 0.5f;
            if (_bColorP)
            {
                _listLeaguePositionName[_iPIndex]._Color = _colorP;
            }
            else
            {
                _listLeaguePositionName[_iPIndex]._Color = _colorN;
            }
            _listLeaguePositionName[_iPIndex].Commit();
            _bColorP = !_bColorP;            
        }
    }
    /// <summary>
    /// WindowMoveIn
    /// </summary>
    public void MoveIn(Defines.E_GAMESTYPE eGameType, int iGameLevel)
    {
            // 리그
        _dicLeague = new Dictionary<int, STLeague>();
        int iCount = 0;
        for(int i=1; i<=4;i++)
        {
            _dicLeague.Add(iCount, new STLeague( Defines.E_GAMESTYPE.PROLG, i));
            iCount++;
        }
        for(int i=1; i<=3;i++)
        {
            _dicLeague.Add(iCount, new STLeague( Defines.E_GAMESTYPE.AMALG, i));
            iCount++;
        }
        for(int i=1; i<=1;i++)
        {
            _dicLeague.Add(iCount, new STLeague( Defines.E_GAMESTYPE.ROOKIELG, i));
            iCount++;
        }

        exSprite eS;
        if (_listLeaguePosition[0] != null)
        {
            eS = _listLeaguePosition[0];
        }
        else
        {
            Debug.LogError("Sprite is null");
            return;
        }

        // Only the first sprite's useAtlas decides whether every row gets material textures or
        // atlas images.
        if (!eS.useAtlas)
        {
            Texture2D _texN = (Texture2D)Resources.Load("Images/ClubInfo/clubinfo_league1_n");
            Texture2D _texP = (Texture2D)Resources.Load("Images/ClubInfo/clubinfo_league1_p");

            for (int i = 0; i < _listLeaguePositionName.Count; i++)
            {
                if (eGameType == _dicLeague[i]._eGameType && iGameLevel == _dicLeague[i]._iGameLevel)
                {
                    AMisc.SetTextDynamic(_listLeaguePositionName[i], AMiscGame.GetLeagueName(_dicLeague[i]._eGameType, _dicLeague[i]._iGameLevel), _colorP);
                    _listLeaguePosition[i].renderer.material.mainTexture = _texP;
                    _iPIndex = i;
                }
                else
                {
                    AMisc.SetTextDynamic(_listLeaguePositionName[i], AMiscGame.GetLeagueName(_dicLeague[i]._eGameType, _dicLeague[i]._iGameLevel), _colorN);
                    _listLeaguePosition[i].renderer.material.mainTexture = _texN;
                }
                _listLeaguePosition[i].Commit();
            }
        }
        else
        {
            for (int i = 0; i < _listLeaguePositionName.Count; i++)
            {
                if (eGameType == _dicLeague[i]._eGameType && iGameLevel == _dicLeague[i]._iGameLevel)
                {
                    AMisc.SetTextDynamic(_listLeaguePositionName[i], AMiscGame.GetLeagueName(_dicLeague[i]._eGameType, _dicLeague[i]._iGameLevel), _colorP);
                    AMisc.SetAtlasImage(_listLeaguePosition[i], "clubinfo_league1_p");
                    _iPIndex = i;
                }
                else
                {
                    AMisc.SetTextDynamic(_listLeaguePositionName[i], AMiscGame.GetLeagueName(_dicLeague[i]._eGameType, _dicLeague[i]._iGameLevel), _colorN);
                    AMisc.SetAtlasImage(_listLeaguePosition[i], "clubinfo_league1_n");
                }
                _listLeaguePosition[i].Commit();
            }
        }

        // With the blink restarted at true, the first tick at 0.5 s sets the highlight color
        // again, so the name stays highlighted about one second before dimming.
        _bColorP = true;
        _fTimeTick = 0;
        for (int i = 0; i < _listLeaguePositionBar.Count; i++)
        {
            // Bars at or after the highlighted row go to x 59, those before it to x 100; e.g. with
            // row 5 highlighted, bars 0 to 4 sit at 100.
            if (i >= _iPIndex)
            {
                _listLeaguePositionBar[i].gameObject.transform.localPosition = new Vector3(59, _listLeaguePositionBar[i].gameObject.transform.localPosition.y, _listLeaguePositionBar[i].gameObject.transform.localPosition.z);
            }
            else
            {
                _listLeaguePositionBar[i].gameObject.transform.localPosition = new Vector3(100, _listLeaguePositionBar[i].gameObject.transform.localPosition.y, _listLeaguePositionBar[i].gameObject.transform.localPosition.z);
            }
        }

        // Delays step by 0.1 s from 0.4 s, so with eight rows the last slide starts at 1.1 s and
        // ends near 1.5 s.
        float fDelay = 0.4f;
        for (int i = 0; i < _listLeaguePosition.Count; i++)
        {
            iTween.MoveTo(_listLeaguePosition[i].gameObject, iTween.Hash("x", 0f, "islocal", true, "easeType", iTween.EaseType.easeOutExpo, "delay", fDelay, "time", 0.4f));
            fDelay += 0.1f;
        }
    }
}
