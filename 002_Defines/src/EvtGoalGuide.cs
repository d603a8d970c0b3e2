/*
 * Shows a goal banner. It picks the blue (home) or red (away) background, loads the team emblem
 * and the scorer photo by web id, and writes the scorer name and minute. It then slides the panel
 * to local y -170. When that tween ends, OnTweenInComplete waits two seconds and slides it out to
 * -360.
 */
using UnityEngine;
using Defines;
using System.Text;

public class EvtGoalGuide : MonoBehaviour 
{
	public GameObject	_goGuide		= null;
	public exSprite		_sprBg			= null;
	public exSprite		_sprEmblem		= null;
	public exSprite		_sprPlayer		= null;
	public T3DynamicFont _fontPlayer	= null;
	public T3DynamicFont _fontTime		= null;

	private float		IN_POS_Y		= -170.0f;
	private float		OUT_POS_Y		= -360.0f;
	private float		TWEEN_DELAY		= 2.0f;

	/// <summary>
	/// Shared by every instance and reset on each MakeString call.
	/// </summary>
	private static StringBuilder	_sb				= new StringBuilder();

	public void Show(STPlayer stPlayer, int min, int iEmblem, bool bHome)
	{
		string str = string.Empty;

		if(bHome)
			str = "Images/Match/goal_blue";
		else
			str = "Images/Match/goal_red";

		AMisc.SetImage(_sprBg, str, false);
		AMisc.SetImageByWeb(_sprEmblem.gameObject, "emb" + iEmblem, "emblem");
		AMisc.SetPhotoByWeb(_sprPlayer.gameObject, MakeString("rs", stPlayer.iResID.ToString()));
		AMisc.SetTextDynamic(_fontPlayer, stPlayer.strPlayerName);
		// Minute gets an apostrophe suffix, for example 67 shows "67'".
		AMisc.SetTextDynamic(_fontTime, min.ToString() + "'");

		iTween.MoveTo(gameObject, iTween.Hash("y", IN_POS_Y, "islocal", true, "easeType", iTween.EaseType.easeInQuart, 
			"time", 0.3f, "oncompletetarget", gameObject, "oncomplete", "OnTweenInComplete"));
	}

	/// <summary>
	/// Called by iTween through the name given in Show.
	/// </summary>
	public void OnTweenInComplete()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", OUT_POS_Y, "islocal", true, "easeType", iTween.EaseType.easeInQuart, 
			"time", 0.3f, "delay", TWEEN_DELAY ));
	}

	private string MakeString(params string[] str)
	{
		_sb.Remove(0, _sb.Length);

		for(int i = 0; i < str.Length; i++)
		{
			_sb.Append(str[i]);
		}
		return _sb.ToString();
	}



}
