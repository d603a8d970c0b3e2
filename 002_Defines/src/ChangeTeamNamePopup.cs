/*
 * Shows a team-name popup whose text, keyboard and buttons depend on a popup type passed as
 * aParam[0]. InstantiatePrefab creates the object, keeps it in the static _goPrefab and records
 * the type; Awake registers the instance with SMainMenu; PreStart sets the labels, calls Init for
 * the type and scales the panel in. While the keyboard is enabled, Update polls the touch keyboard
 * and copies the finished text into SClubInfo's pending name and the name label. Back scales the
 * panel out, and on completion the optional action from SetAction runs.
 */
using UnityEngine;
using System;

public class ChangeTeamNamePopup : T3Popup
{
	public static ChangeTeamNamePopup _this = null;
	public static GameObject _goPrefab = null;
	private static Defines.STItems _stItems = null;
	/// <summary>
	/// Static because InstantiatePrefab stores it before PreStart passes it to Init.
	/// </summary>
	private static int _iPopupType;

	public GameObject _goPopup = null;

	public T3DynamicFont _dfontTitle = null;
	public T3DynamicFont _dfontDescription = null;

	public T3BaseButton _btnOK = null;
	public T3DynamicFont _dfontOK = null;

	public T3BaseButton _btnCancel = null;
	public T3DynamicFont _dfontCancel = null;
	
	public GameObject _goNameBG = null;
	public T3DynamicFont _fontTeamName = null;
	private TouchScreenKeyboard _touchKeyboard = null;
	private bool _bShowInputEditor = false;

	public delegate void Action();
	private Action _action = null;

	/// <summary>
	/// Clears every static, including the cached object in _goPrefab, so the next InstantiatePrefab
	/// builds a new one.
	/// </summary>
	public static void DeDestroy()
	{
		_this = null;
		_goPrefab = null;
		_stItems = null;
		_iPopupType = 0;
	}

	public void SetAction(Action action)
	{
		_action = action;
	}

	/// <summary>
	/// aParam[0] must be a boxed int, or the cast throws; returns null while an instance is
	/// registered.
	/// </summary>
	public static ChangeTeamNamePopup InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		if (null != _this) {
			return null;
		}
		
		if (null == _goPrefab) {
			// _goPrefab holds a live instance, not the asset; existing popups are cleared only
			// when a new instance is created.
			_goPrefab = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/ClubInfo/ChangeTeamNamePopup"));
			SMainMenu._this.ClearPopup();
		}
		
		if (null == _goPrefab) {
			return null;
		}
		
		SetParent(_goPrefab, goParent);

		_iPopupType = (int)aParam[0];

		ChangeTeamNamePopup cvp = _goPrefab.GetComponent<ChangeTeamNamePopup>();
		cvp.SetPreStartParams(aParam);

		return cvp;
	}

	public override void Awake()
	{
		base.Awake();
		
		_this = this;
		
		SMainMenu._this.AddPopup(_this);
	}
	
	protected override void PreStart(System.Object[] aoParam) {
		base.PreStart(aoParam);
		
		AMiscGame.SetGameText(_dfontTitle, 169);
		AMiscGame.SetGameText(_dfontOK, 572);
		AMiscGame.SetGameText(_dfontCancel, 654);
		
		Init(_iPopupType);

		TweenIn(gameObject.transform.parent.gameObject);
	}

	public override void Update()
	{
		if (_bShowInputEditor) {
			UpdateKey();
		}
	}

	/// <summary>
	/// Acts once the keyboard reports done. A null text discards the input; otherwise the name is
	/// stored and shown. Dropping the keyboard afterwards stops it from being handled again.
	/// </summary>
	private void UpdateKey()
	{
		if (_touchKeyboard != null && _touchKeyboard.done)
		{
			string strName = _touchKeyboard.text;
			if (null == strName) {
				_touchKeyboard = null;
				return;
			}
			
			SClubInfo._this._strChangeTeamName = strName;
			
			_fontTeamName.text = strName;
			_fontTeamName.Commit();
			
			_touchKeyboard = null;
		}
	}
	
	/// <summary>
	/// The name label is emptied in both cases; enabling also shows the name background and opens
	/// the system keyboard with empty text.
	/// </summary>
	public void EnableKeyboard(bool bShowInputEditor)
	{
		_fontTeamName.text = string.Empty;
		
		_bShowInputEditor = bShowInputEditor;
		if( _bShowInputEditor) {
			_goNameBG.SetActive(true);
			_touchKeyboard = TouchScreenKeyboard.Open(string.Empty);
		} else {
			_goNameBG.SetActive(false);
			_touchKeyboard = null;
		}
	}
	
	/// <summary>
	/// Two buttons: OK moves to x = -140 and cancel is enabled. One button: OK is centred at x = 0,
	/// and cancel is disabled with its label emptied.
	/// </summary>
	public void PopupButtonType(int iType)
	{
		switch(iType) {
			//예/아니오
		case (int)Define.POPUP_BUTTON_TYPE.TWO_BUTTON:
			_btnOK.transform.localPosition = new Vector3(-140f, _btnOK.transform.localPosition.y, _btnOK.transform.localPosition.z);
			AMiscGame.SetGameText(_dfontCancel, 654);
			_btnCancel.SetEnable(true);
			break;
			//예/
		case (int)Define.POPUP_BUTTON_TYPE.ONE_BUTTON:
			_btnOK.transform.localPosition = new Vector3(0, _btnOK.transform.localPosition.y, _btnOK.transform.localPosition.z);
			AMisc.SetTextDynamic(_dfontCancel, string.Empty);
			_btnCancel.SetEnable(false);
			break;
		}
	}
	
	/// <summary>
	/// A type not listed here leaves the description, keyboard and buttons as the prefab and
	/// PreStart set them.
	/// </summary>
	public void Init(int iPopupType)
	{
		switch (iPopupType) {
		//ShopBuyPopup
		case (int)TYPE_POPUP.TYPE_CHEERLEADER:
			AMiscGame.SetGameText(_dfontDescription, 101);
			EnableKeyboard(false);
			PopupButtonType((int)Define.POPUP_BUTTON_TYPE.TWO_BUTTON);
			break;
		//ShopBuyPopup(TeamName)
		case (int)TYPE_POPUP.TYPE_TEAMNAME:
			AMiscGame.SetGameText(_dfontDescription, 160);
			EnableKeyboard(true);
			PopupButtonType((int)Define.POPUP_BUTTON_TYPE.TWO_BUTTON);
			break;
		//ShopBuyPopup(CaptainName)
		case (int)TYPE_POPUP.TYPE_CAPTAIN:
			AMiscGame.SetGameText(_dfontDescription, 392);
			EnableKeyboard(false);
			PopupButtonType((int)Define.POPUP_BUTTON_TYPE.ONE_BUTTON);
			break;
		//ClubInfoPopup
		case (int)TYPE_POPUP.TYPE_TEAMNAME_ERROR:
			// This type also replaces the title, and shows two texts on separate lines with the
			// second wrapped in a colour tag.
			AMiscGame.SetGameText(_dfontTitle, 661);
			AMisc.SetTextDynamic(_dfontDescription, string.Format("{0}\n<c:ff0000ff>{1}</c>", AMiscGame.GetGameText(662), AMiscGame.GetGameText(663)));

			EnableKeyboard(false);
			PopupButtonType((int)Define.POPUP_BUTTON_TYPE.ONE_BUTTON);
			break;
		}
	}

	/// <summary>
	/// goParent is ignored; only the panel scales, from 0.2 to full size over 0.5 seconds.
	/// </summary>
	public override void TweenIn(GameObject goParent)
	{
		_goPopup.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
		iTween.ScaleTo( _goPopup, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack, "time", 0.5f ) );		
	}
	
	public override void Back()
	{
		TweenOut(gameObject.transform.parent.gameObject);
	}

	/// <summary>
	/// bDestroy is ignored; the completion callback always receives true.
	/// </summary>
	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		iTween.ScaleTo( _goPopup, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeInBack, //time는 scene tween out보다 길면 문제가 된다.
		                                      "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true) );
	}

	/// <summary>
	/// The action runs after the base completion handling.
	/// </summary>
	public override void OnTweenOutComplete(bool bDestroy)
	{
		base.OnTweenOutComplete(bDestroy);

		if (null != _action) {
			_action();
		}
	}
}
