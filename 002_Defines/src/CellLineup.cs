/*
 * Fills one lineup row for a player: a position icon, the player name and, when match stats are
 * passed and a goal label is assigned, the rating plus goal and assist counts. Icon and name are
 * skipped when their fields are left unassigned.
 */
using UnityEngine;
using System.Text;
using Defines;

public class CellLineup : MonoBehaviour 
{
	public T3DynamicFont _fontPoint			= null;
	public exSprite _sprPos					= null;
	public T3DynamicFont _fontName			= null;
	public T3DynamicFont _fontGoal			= null;
	public T3DynamicFont _fontAssist		= null;

	public void Set(STPlayer stPlayer, STLeagueMatch.STMatchPlayer stMatchPlayer = null)
	{
		if(null != _sprPos)
		{
			// The icon path ends with the best-position enum name in lower case, so each enum
			// value needs a matching image under Images/Match.
			StringBuilder sb = new StringBuilder("Images/Match/match_pos_");
			sb.Append(stPlayer.eBestPosAbType.ToString().ToLower());
			AMisc.SetImage(_sprPos, sb.ToString(), false);
		}
		if(null != _fontName)
		{
			AMisc.SetTextDynamic(_fontName, stPlayer.GetPlayerName());
		}
		if (null != _fontGoal && null != stMatchPlayer)
		{
			float fPoint	= stMatchPlayer.fPoint;
			int iGoal		= stMatchPlayer.sGoal;
			int iAssist		= stMatchPlayer.sAssist;

			// Rating shows one decimal place, for example 6.8 gives "P6.8" and 7 gives "P7.0".
			AMisc.SetTextDynamic(_fontPoint, string.Format("P{0:0.0}", fPoint));
			if(0 != iGoal)
			{
				AMisc.SetTextDynamic(_fontGoal, string.Format("x{0}", iGoal));
			}
			else
			{
				// A zero count hides the label's parent object, so the count and whatever shares
				// that parent disappear together.
				_fontGoal.transform.parent.transform.gameObject.SetActive(false);
			}
			
			if(0 != iAssist)
			{
				AMisc.SetTextDynamic(_fontAssist, string.Format("x{0}", iAssist));
			}
			else
			{
				_fontAssist.transform.parent.transform.gameObject.SetActive(false);
			}
		}
	}
}
