/*
 * Runs a settings screen whose on/off options are read from and written back to PlayerPrefs under
 * BGM, PUSH, FX and CHAT. Start draws each saved state on its button and fills the labels.
 * OnTouchUp then switches on the touched button's iTag to flip a stored value, redraw it and apply
 * it, or to open the forum, language, guest transfer, logout or coupon flows. The static getters
 * and SetPush need no scene instance, and _this holds the live scene until DeDestroy clears it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SSetting : GameScene
{
	/// <summary>
	/// Set in Awake and cleared only by DeDestroy, so it is null before Awake and after DeDestroy.
	/// </summary>
	public static SSetting _this = null;
	public static void DeDestroy()
	{
		_this = null;
	}

	public override void Awake()
	{
		base.Awake();
		_this = this;
	}

	public override void Start()
	{
		base.Start();

		// GetInt returns 0 for a missing key, so only a stored 4 shows the transfer button.
		int iUserType = PlayerPrefs.GetInt( "USERTYPE" );

		bool bGuest = false;

		if( iUserType == 4 )
		{
			bGuest = true;
		}

		if( _buttonTransfer != null )
		{
			_buttonTransfer.gameObject.SetActive( bGuest );
		}

		Init();
		StringInit();


		SMainMenu._this._scrStatusBar.Up();
		SRoot._this.SetBG("bg_green");
		AMisc.Progress( false, true, -1 );
	}

	// 셋팅파일에서 받아온 값 셋팅
	void Init()
	{
		int	iBGM = GetPrefBGM();
		int	iPush = GetPrefPush();
		int	iFX = GetPrefFX();
		int	iChat = GetPrefChat();
		
		// Each enum value is used as a list index, so the button list must be ordered like
		// ENUM_OPTION_INDEX; a shorter list throws here.
		SetOption( iBGM, _listOptionButton[ (int)ENUM_OPTION_INDEX.E_OPTION_BGM ] );
		SetOption( iPush, _listOptionButton[ (int)ENUM_OPTION_INDEX.E_OPTION_PUSH ] );
		SetOption( iFX, _listOptionButton[ (int)ENUM_OPTION_INDEX.E_OPTION_FX ] );
		SetOption( iChat, _listOptionButton[ (int)ENUM_OPTION_INDEX.E_OPTION_CHAT ] );
	}

	// 폰트, 스트링테이블 초기화
	void StringInit()
	{
		AMisc.SetTextDynamic( fontTitle, "Setting" );

		AMisc.SetTextDynamic( _listOptionFont[(int)ENUM_OPTION_INDEX.E_OPTION_BGM], StringData.GetStringFromGameText( 619 ) );					//배경 음악
		AMisc.SetTextDynamic( _listOptionFont[(int)ENUM_OPTION_INDEX.E_OPTION_PUSH], StringData.GetStringFromGameText( 555 ) );					//푸쉬
		AMisc.SetTextDynamic( _listOptionFont[(int)ENUM_OPTION_INDEX.E_OPTION_FX], StringData.GetStringFromGameText( 620 ) );						//효과음
		AMisc.SetTextDynamic( _listOptionFont[(int)ENUM_OPTION_INDEX.E_OPTION_CHAT], StringData.GetStringFromGameText( 1550 ) );					//채팅
		// LOGOUT gets a label only; Init draws no on/off state for it.
		AMisc.SetTextDynamic( _listOptionFont[(int)ENUM_OPTION_INDEX.E_OPTION_LOGOUT], StringData.GetStringFromGameText( 1105 ) );					//logout

		_buttonNotice.SetText( "font", StringData.GetStringFromGameText( 556 ) );					// 공지
		_buttonLanguage.SetText( "font", StringData.GetStringFromGameText( 603 ) );					//설정언어

		if( _buttonTransfer != null )
		{
			_buttonTransfer.SetText( "font", StringData.GetStringFromGameText( 7012 ) );					// 게스트 전환
		}

		if( _btnCoupon != null )
		{
			_btnCoupon.SetText( "font", StringData.GetStringFromGameText( 457 ) );						//쿠폰입력

			// The coupon button starts hidden and is shown below only when entry 100 exists with
			// byDisplayType 11 and the server time lies between its start and finish dates, both
			// ends inclusive.
			_btnCoupon.gameObject.SetActive( false );
		}

		if(
			_btnCoupon != null &&
			SharedData._dicEventDisplay != null &&
			SharedData._dicEventDisplay.ContainsKey(100) &&
			SharedData._dicEventDisplay[100].byDisplayType == 11 &&
			SharedData._dicEventDisplay[100].iStartDate <= SharedData.iServerTimeSec &&
			SharedData.iServerTimeSec <= SharedData._dicEventDisplay[100].iFinishDate
			)
		{
			_btnCoupon.gameObject.SetActive( true );
		}
	}

	// 옵션셋팅
	void SetOption( int iOnOff, T3BaseButton button )
	{
		// Only 0 draws OFF; every other value draws ON.
		if( iOnOff == 0 )
		{		
			button.SetImage( "Images/Setting/setting_btn_off", "", "" );
			T3DynamicFont font = AMisc.SetTextDynamic( button.transform.Find("font").gameObject, "OFF",  AMisc.GetColor( 74.0f,74.0f,74.0f, 255.0f ) );
			font._EffectStyle = T3DynamicFont.Effect.Outline;
			font._EffectColor = AMisc.GetColor( 159.0f,159.0f,159.0f, 255.0f );
			font.Commit();
		}
		else
		{
			button.SetImage( "Images/Setting/setting_btn_on", "", "" );
			T3DynamicFont font = AMisc.SetTextDynamic( button.transform.Find("font").gameObject, "ON",  Color.white );
			font._EffectStyle = T3DynamicFont.Effect.Outline;
			font._EffectColor = AMisc.GetColor( 197.0f,136.0f,16.0f, 255.0f );
			font.Commit();
		}
	}
	
	// 옵션변경.
	void ChangeOption( ref int value, T3BaseButton button )
	{
		// 1 becomes 0 and any other value becomes 1 (0 to 1, 2 to 1); the result goes back through
		// ref so the caller can store it.
		value = value == 1 ? 0 : 1;
		SetOption( value, button );
	}


	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		// The toggle cases read the stored preference rather than the button's look, so
		// PlayerPrefs stays the source of the current state.
		switch( button.iTag )
		{
		case 20001:
			{	// BGM
				int iOnOff = GetPrefBGM();
				ChangeOption( ref iOnOff, button );
				
				// Saved before the sound system is updated, so later GetPrefBGM calls return the
				// new value.
				PlayerPrefs.SetInt( "BGM", iOnOff );
				SoundSystem.EnableBGM = iOnOff == 1 ? true : false;
			}
			break;
			
		case 20002:
			{
				// Push
				int iOnOff = GetPrefPush();
				ChangeOption( ref iOnOff, button );
				PlayerPrefs.SetInt( "PUSH", iOnOff );

				// A new value of 1 registers with SRoot.OnRegister; any other value unregisters.
				SetPush( iOnOff, SRoot.OnRegister );
			}
			break;
		case 20003:
			{	// FX
				int iOnOff = GetPrefFX();
				ChangeOption( ref iOnOff, button );
				
				PlayerPrefs.SetInt( "FX", iOnOff );
				
				SoundSystem.EnableFX = iOnOff == 1 ? true : false;
			}
			break;
		case 20004:
			{	// Chat
				int iOnOff = GetPrefChat();
				ChangeOption( ref iOnOff, button );
				
				// Chat is only stored; nothing else is applied here.
				PlayerPrefs.SetInt( "CHAT", iOnOff );
			}
			break;
		case 20005:
			{	// 공지로 가기
				WebManager.Instance.OpenForum();
			}
			break;
		case 20006:
			{	// languageSetting
				LanguagePopup.InstantiatePrefab( gameObject );
			}
			break;
		case 20007:
			{
				WebManager.Instance.OpenGuestTransfer();
			}
			break;
		case 20008:
			{	// 로그아웃
				LogOut();
			}
			break;
		case 20009:
			{
				PopupCoupon.InstantiatePrefab( gameObject, T3Popup.E_TYPE.OK_CLOSE );
			}
			break;
		}
	}

	/// <summary>
	/// The logout button calls this with the default false; the flag is only handed to
	/// SIntro.InitLoginData.
	/// </summary>
	public void LogOut( bool bTransfer = false )
	{
		SIntro.InitLoginData( bTransfer );
		SIntro.GoIntro();
	}

	public static void SetPush( int iPush, T3PushMessage._onRegister delegateOnRegister )
	{
		// Init runs on every call, before either Register or UnRegister.
		T3PushMessage.Init();

		if( iPush == 1 )
		{
			T3PushMessage.Register( delegateOnRegister );
		}
		else
		{
			T3PushMessage.UnRegister();
		}
	}

	/// <summary>
	/// Missing keys default to 1, so every option starts on until it is first toggled.
	/// </summary>
	public static int GetPrefBGM()	{	return PlayerPrefs.GetInt( "BGM", 1 ); }
	public static int GetPrefPush() {	return PlayerPrefs.GetInt( "PUSH", 1 ); }
	public static int GetPrefFX()	{	return PlayerPrefs.GetInt( "FX", 1 ); }
	public static int GetPrefChat()	{	return PlayerPrefs.GetInt( "CHAT", 1 ); }


	/// <summary>
	/// The order of these values is the index into _listOptionButton and _listOptionFont.
	/// </summary>
	public enum ENUM_OPTION_INDEX
	{
		E_OPTION_BGM,
		E_OPTION_PUSH,
		E_OPTION_FX,
		E_OPTION_CHAT,
		E_OPTION_LOGOUT,
	}

	public T3DynamicFont fontTitle;
	public List<T3DynamicFont> _listOptionFont;
	public List<T3Button> _listOptionButton;

	public T3BaseButton _buttonNotice;
	public T3BaseButton _buttonLanguage;
	public T3BaseButton _buttonTransfer;

	public T3BaseButton _btnCoupon;
}
