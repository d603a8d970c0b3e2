/*
 * Shows substitution cards. InstantiatePrefab loads a card under a parent, places it below view on
 * the home (left) or away (right) side, fills in both players' names and photos, and queues it in
 * a static list for that side. MoveInHome and MoveInAway slide the queued cards up into stacked
 * slots with staggered delays, then empty the queue. Each card waits 2.5 s after arriving, slides
 * back down and destroys itself. DeDestroy drops both queues.
 */
using UnityEngine;
using System.Collections.Generic;
using Defines;
using System.Text;

public class ChangePlayer : MonoBehaviour 
{
	/// <summary>
	/// One buffer shared by every card, reset on each MakeString call.
	/// </summary>
	private static StringBuilder	_sb					= new StringBuilder();

	public exSprite	_sprBg		= null;
	public T3DynamicFont _fontIn	= null;
	public T3DynamicFont _fontOut	= null;
	public exSprite _sprIn		= null;
	public exSprite _sprOut		= null;

	/// <summary>
	/// Cards created but not yet moved in, per side; created lazily by InstantiatePrefab.
	/// </summary>
	public static List<GameObject> _listGoHome		= null;
	public static List<GameObject> _listGoAway		= null;

	/// <summary>
	/// Clears and nulls both queues, so the next InstantiatePrefab starts new lists.
	/// </summary>
	public static void DeDestroy()
	{
		if(null != _listGoHome)
			_listGoHome.Clear();
		if(null != _listGoAway)
			_listGoAway.Clear();

		_listGoHome		= null;
		_listGoAway		= null;
	}

	public static ChangePlayer InstantiatePrefab(GameObject goParent, STPlayer stPlayerIn, STPlayer stPlayerOut, bool bHome)
	{
		GameObject go	= (GameObject)Object.Instantiate((GameObject)Resources.Load("Prefab/Match/ChangePlayer"));
		go.name = "cp";
		go.transform.parent	= goParent.transform;
		ChangePlayer	cp	= go.GetComponent<ChangePlayer>();

		string str = string.Empty;
		// With a width scale of 1.0, home cards start at x -310 and away cards at x 310, both at y
		// -400.
		float fPos = bHome ? -310.0f : 310.0f;
		fPos *= SRoot._fGameScaleWidth;
		go.transform.localPosition	= new Vector3(fPos, -400.0f, -50.0f);

		if(bHome)
		{
			str =  "Images/Match/changeplayer_blue";
			if(null == _listGoHome)
				_listGoHome	= new List<GameObject>();
			_listGoHome.Add(go.gameObject);
		}
		else
		{
			str = "Images/Match/changeplayer_red";
			if(null == _listGoAway)
				_listGoAway	= new List<GameObject>();
			_listGoAway.Add(go.gameObject);
		}

		AMisc.SetImage(cp._sprBg, str, false);
        // Photos are requested by id "rs" plus the player's resource id, for example resource 123
        // gives "rs123".
        AMisc.SetPhotoByWeb(cp._sprIn.gameObject, cp.MakeString("rs", stPlayerIn.iResID.ToString()));
		AMisc.SetTextDynamic(cp._fontIn, stPlayerIn.strPlayerName);

		AMisc.SetTextDynamic (cp._fontOut, stPlayerOut.strPlayerName);
		AMisc.SetPhotoByWeb(cp._sprOut.gameObject, cp.MakeString("rs", stPlayerOut.iResID.ToString()));

		// Returns the same component already held in cp.
		return go.GetComponent<ChangePlayer>();
	}

	public static void MoveInHome()
	{
		if(null == _listGoHome || 0 >= _listGoHome.Count)
			return;

		// Slot heights by queue order: the first queued card rises to -215, the second to -115 and
		// the third to -10.
		float[] arrPosY			= new float[3];
		arrPosY[0]				= -215.0f;
		arrPosY[1]				= -115.0f;
		arrPosY[2]				= -10.0f;

		float fDelayGap		= 0.2f;

		for(int i=0; i<_listGoHome.Count; ++i)
		{
			GameObject go = _listGoHome[i];
			// Stops any running tween on the card so the new move is not fighting an older one.
			iTween.Stop(go);
			// Home delays step by 0.2 s, so three cards start at 0.2, 0.4 and 0.6 s.
			iTween.MoveTo(go, iTween.Hash("y", arrPosY[i], 
				"delay", fDelayGap * (1 + i), 
				"time", 0.3f , "easeType", iTween.EaseType.easeOutQuart, 
				"oncompletetarget", go, 
				"oncomplete", "OnCompleteIn"));
		}

		// Emptying the queue means cards queued later fill slots from index 0 again on the next
		// call.
		_listGoHome.Clear();
	}

	public static void MoveInAway()
	{
		if(null == _listGoAway || 0 >= _listGoAway.Count )
			return;

		float[] arrPosY			= new float[3];
		arrPosY[0]				= -215.0f;
		arrPosY[1]				= -115.0f;
		arrPosY[2]				= -10.0f;

		// Away cards stagger by 0.1 s: 0.1, 0.2 and 0.3 s.
		float fDelayGap		= 0.1f;

		for(int i=0; i<_listGoAway.Count; ++i)
		{
			GameObject go = _listGoAway[i];
			iTween.Stop(go);
			iTween.MoveTo(go, iTween.Hash("y", arrPosY[i],
				"delay", fDelayGap * (1 + i), 
				"time", 0.3f , "easeType", iTween.EaseType.easeOutQuart,
				"oncompletetarget", go, "oncomplete", "OnCompleteIn"));
		}

		_listGoAway.Clear();
	}
	
	void Start () 
	{
	}

	/// <summary>
	/// Called by iTween by name when the card reaches its slot; holds it 2.5 s, then moves it back
	/// to y -400.
	/// </summary>
	private void OnCompleteIn()
	{
		iTween.MoveTo(gameObject, iTween.Hash("y", -400.0f, 
			"delay", 2.5f, 
			"time", 0.3f , 
			"oncompletetarget", gameObject , "oncomplete", "OnCompleteOut"));
	}

	/// <summary>
	/// Removes the card from either queue if it is still there, so a destroyed object is never
	/// moved in later.
	/// </summary>
	private void OnCompleteOut()
	{
		if(null != _listGoHome && _listGoHome.Contains(gameObject))
			_listGoHome.Remove(gameObject);

		if(null != _listGoAway && _listGoAway.Contains(gameObject))
			_listGoAway.Remove(gameObject);

		Destroy(gameObject);
	}
	/// <summary>
	/// Concatenates the parts in the shared buffer, for example ("rs", "42") gives "rs42".
	/// </summary>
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
