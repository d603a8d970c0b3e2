/*
 * Shows daily ranking results in a single popup. InstantiatePrefab instantiates and parents the
 * prefab and passes on the parameters. Awake records the instance, fills the labels and registers
 * the popup with the main menu. PreStart then gives the result list to each child row and starts
 * the scale-in tween.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyRankPopup : T3Popup
{
	public static	DailyRankPopup		_this	= null;
	
	public static	GameObject			_goPrefab				= null;

	
	// Font
	public	T3DynamicFont		_dfontTitle		= null;
	public	T3DynamicFont		_dfontType		= null;
	public	T3DynamicFont		_dfontGrade		= null;
	public	T3DynamicFont		_dfontScore		= null;
	public	T3DynamicFont		_dfontReward	= null;
	
	
	public	T3BaseButton		_buttonConfirm		= null;
	
	public List<DailyRankPopChild> _listChild	= new List<DailyRankPopChild>();
	
	
	
	/// <summary>
	/// Clears both statics so a later InstantiatePrefab call can build a new popup instead of
	/// returning null.
	/// </summary>
	public static void DeDestroy()
	{ 
		_this 				= null;
		_goPrefab			= null;
	}
	
	public static DailyRankPopup InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		if ( null != _this )
			return null;
		
		if ( null == _goPrefab )
			_goPrefab			= (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Rank/DailyRankPopup"));

		T3BaseObject.SetParent(_goPrefab, goParent);									
		
		DailyRankPopup kNewPopup = _goPrefab.GetComponent<DailyRankPopup>();
		
		kNewPopup.SetPreStartParams(aParam);
		kNewPopup._bAbleHardBackButton = true;
		
		return kNewPopup;
	}

	public override void	Awake()
	{
		base.Awake();
		
		_this = this;
		
		
		AMiscGame.SetGameText(_dfontTitle,	5049);
		AMiscGame.SetGameText(_dfontType,	5050);
		AMiscGame.SetGameText(_dfontGrade,	5051);
		AMiscGame.SetGameText(_dfontScore, 1039);
		AMiscGame.SetGameText(_dfontReward,	1034);
		
		_buttonConfirm.SetText("font", AMiscGame.GetGameText(572));
		
		SMainMenu._this.AddPopup(_this);
	}
	
	protected override void	PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
	
		// aoParam[0] must be a List of STDailyRankingResult, or the cast throws.
		List<Defines.STDailyRankingResult> listResult = (List<Defines.STDailyRankingResult>)aoParam[0];
	
		
		for( int i = 0; i < _listChild.Count; ++i )
		{
			// Category indexes start at 1, so child 0 shows category 1 and child 2 shows category
			// 3.
			int nCategoryIndex = i + 1;
			_listChild[i].setResultData(listResult, nCategoryIndex);
		}

										
		TweenIn(_goBG);
		
	}
	
	public override void	TweenIn(GameObject goParent)
	{
		// Starting at 20% scale, easeOutBack grows the background to full size in 0.4 s after a
		// 0.1 s delay.
		_goBG.transform.localScale		= new Vector3(0.2f, 0.2f, 1f);
		
		iTween.ScaleTo(_goBG,	iTween.Hash( 	"x",		1.0f,
												"y",		1.0f,
												"islocal",	true,
												"easeType",	iTween.EaseType.easeOutBack,
												"delay", 	0.1f,
												"time",		0.4f,
												"oncompletetarget",		this.gameObject,
												"oncomplete",			"OnTweenInComplete",
												"oncompleteparams",		true));
	}
	
	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
	}
	

}
