/*
 * Fills one ranking row with the team name, point count, rank and a localized goal-or-assist
 * label, coloring the points by type. Each call also instantiates another squad player card under
 * the row, named by type and rank.
 */
using UnityEngine;

public class CellPlayerRank : MonoBehaviour  
{
    public  enum E_TYPE
    {
		 GOAL				= 1
		,ASSIST				= 2
    }
	
	public  T3DynamicFont	_fontTeamName;
    public  T3DynamicFont   _fontGoal;
    public  T3DynamicFont   _fontGA;
    public exSprite     _sprNumberRect;
    public T3DynamicFont    _fontRank;

    GameObject _goPrefab;

    public void Set(E_TYPE eType, SPlayerRank.STRanker stRanker, int iRank)
    {
        Color color;
        switch (eType)
        {
            // GOAL uses (217, 94, 105)/255, about (0.85, 0.37, 0.41); ASSIST and any other value
            // use the bluish (94, 137, 217)/255.
            case E_TYPE.GOAL: color = new Color((float)217 / 255, (float)94 / 255, (float)105 / 255); break;
            default: color = new Color((float)94 / 255, (float)137 / 255, (float)217 / 255); break;
        }
        AMisc.SetTextDynamic(_fontTeamName, stRanker.strTeamName);
        AMisc.SetTextDynamic(_fontGoal, stRanker.iPoint.ToString(), color);
        AMisc.SetTextDynamic(_fontRank, iRank.ToString());
        // The enum's integer value, 1 or 2, is the index passed to the "GOAL_ASSIST" lookup.
        AMisc.SetTextDynamic(_fontGA, StringData.GetStringFromGameText(T3Lua.GetString("GOAL_ASSIST", (int)eType)));

        // The prefab is cached in the field after the first load, so later calls on this row reuse
        // it.
        if (null == _goPrefab) _goPrefab = Resources.Load("Prefab/Squad/SquadPlayer") as GameObject;        

        GameObject _goPlayerCard = (GameObject)GameObject.Instantiate(_goPrefab);
        _goPlayerCard.transform.parent = transform;

        switch (eType)
        {
            // Produces names such as "g3" or "a3". An undeclared enum value keeps the default
            // clone name.
            case E_TYPE.GOAL: _goPlayerCard.name = "g" + iRank; break;
            case E_TYPE.ASSIST: _goPlayerCard.name = "a" + iRank; break;
        }
        _goPlayerCard.transform.localPosition = new Vector3(80.0f, 0.0f, -0.1f);
        transform.localScale = Vector3.one;
        _goPlayerCard.transform.localScale = Vector3.one;
    }

}
