/*
 * Acts as the root scene object that lasts through the session: it scales the view to the screen,
 * boots Lua, string data and asset bundles, then drives login and reconnection over the login
 * socket while keeping its own running copy of the server clock. Awake stores the instance in
 * _this and starts Init. Each Update advances the clock, delivers queued delayed messages, handles
 * the back key, runs the web cache and sockets, and finishes the loading sequence that the
 * StringData flags control. OnConnected, ResponseLogin and ResponseGameLogin move a login forward:
 * register or log in, then game login, then the home scene, while OnDisconnected schedules Connect
 * again or a reconnect popup. The image helpers load cached PNGs from persistentDataPath/png, or
 * queue a download whose delegate fills the target sprite.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class SRoot : GameScene
{
	/// <summary>
	/// Background sprite used directly by SetBG and SetVisibleBG; SetBGTrans looks it up under
	/// SRoot/BG when it is unset.
	/// </summary>
	public exSprite _sprBG;
	protected BgEffect _scrEffect;
	/// <summary>
	/// Popup camera registered with T3ButtonManager in Init and removed again in OnApplicationQuit.
	/// </summary>
	private Camera _cameraPopup;
	
	/// <summary>
	/// Realtime until which a second Escape press quits; the first press sets it 3 seconds ahead.
	/// </summary>
	private float _fTimeQuit;
	/// <summary>
	/// Back-key quit state: 0 waits for a first press, 1 means the quit window is armed.
	/// </summary>
	private int _iQuit;
	/// <summary>
	/// Live instance set in Awake; the static SendMessage reaches the message queue through it.
	/// </summary>
	public static SRoot _this;
	/// <summary>
	/// Delayed messages queued by SendMessage and drained one per frame by UpdateSendMessage.
	/// </summary>
	private List<STMSG> _listMsg = new List<STMSG>();
	/// <summary>
	/// Incremented by Connect so each login socket gets a new name.
	/// </summary>
	public static int _iLoginCount;
	/// <summary>
	/// Network error popup created by Update; while it is non-null, no second one is made and
	/// ShowPopupReconnect shows nothing.
	/// </summary>
	private PopupError _pError;
	public List<T3BaseTouchListener> _listener = new List<T3BaseTouchListener>();
	
	/// <summary>
	/// Shared by every caller; Update advances it each frame, and the image helpers queue their
	/// downloads on it.
	/// </summary>
	public static WebCache.WebCacheManager _WebCacheManager = new WebCache.WebCacheManager();
	public static ObjectManager.ObjectPool _objectPoolEmblem = new ObjectManager.ObjectPool( 1 );	/**< Emblem 오브젝트 풀 */
	public static ObjectManager.ObjectPool _objectPoolPhoto 	= new ObjectManager.ObjectPool( 1 );	/**< Photo 오브젝트 풀 */
	
	/// <summary>
	/// Clears the static instance; the static SendMessage then dereferences null until Awake sets
	/// it again.
	/// </summary>
	public static void DeDestroy()
	{
		_this = null;
	}
	
	public static float _fGameScaleWidth = 1.0f;		/**< 가로 사이즈 늘이기위한 변수 */
	
	/// <summary>
	/// Realtime reference for the server clock: Update adds the whole seconds passed since this
	/// value, and game login and resume reset it.
	/// </summary>
	public static float _fTimeLast = 0;
	/// <summary>
	/// DateTime ticks and server seconds captured at pause, used on resume to add the paused time.
	/// </summary>
	private long _lPauseTick;
	public static int _iEventAttend = 0;
	/// <summary>
	/// True while the app is paused; during that time Update neither advances the clock nor checks
	/// the network.
	/// </summary>
	private bool _bLoseApp;
	private int _iPauseServerTime;
	/// <summary>
	/// Counts Update passes that advanced the clock; at 90 the cache is pinged and the day is
	/// checked.
	/// </summary>
	private int iKeepAlive;
	/// <summary>
	/// Day of month of the server date; it stays 0 until ResponseGameLogin sets it, and 0 keeps the
	/// day-change checks off.
	/// </summary>
	private int _iLastDay;
	/// <summary>
	/// Big and small default photos loaded by DefaultPhoto; delegatePhoto falls back to them when a
	/// download fails.
	/// </summary>
	private Texture2D _texPhotoB;
	private Texture2D _texPhotoS;
	
	/// <summary>
	/// Sockets are closed first, then the Lua, sound, team color script and billing systems are
	/// released, analytics is stopped and the base class runs last.
	/// </summary>
	public override void OnApplicationQuit( )
	{
		Debug2.Log("OnApplicationQuit()");
		
		ClientSocketManager.DisconnectAll();
		GetComponent<T3ButtonManager>().RemoveCamera( _cameraPopup );
		
		ASound.ReleaseAsset();
		T3Lua.Instance.Release();
		OcfVMInterface.TeamColorScript.Instance.Release();
		InappBilling.Instance.Release();
		
		GAController._Instance.StopSession();
		
		base.OnApplicationQuit( );
	}
	
	public override void OnApplicationPause( bool bPause )
	{
		Debug2.Log(name + " - OnApplicationPause - " + bPause);
		
		if ( bPause )
		{
			_bLoseApp = true;
			// Only captured once a server time exists; zero means game login has not delivered one
			// yet.
			if ( 0 != SharedData.iServerTimeSec ) {
				_lPauseTick			= DateTime.Now.Ticks;
				_iPauseServerTime	= SharedData.iServerTimeSec;
			}
		} else {
			if ( _bLoseApp ) {
				_bLoseApp = false;
				// Example: paused at server time 5000 and resumed 125.7 s later gives 5125,
				// because the fraction is dropped.
				if ( 0 != SharedData.iServerTimeSec ) {
					// On resume, the time spent paused is added to the server clock and the
					// reference time restarts at now.
					SharedData.iServerTimeSec = _iPauseServerTime + (int)( ( DateTime.Now.Ticks - _lPauseTick ) / TimeSpan.TicksPerSecond );
					_fTimeLast = Time.realtimeSinceStartup;
				}
			}
		}
	}
	
	public override void Awake()
	{
		base.Awake();
		
		// Set before everything else so callers of the static helpers find the instance during the
		// rest of startup.
		_this = this;
		
		int iWidth		= Screen.width;
		int iHeight		= Screen.height;
		int iGCD		= GCD(iWidth, iHeight);
		// LCM returns the greatest common divisor, so the next two lines reduce the screen to its
		// aspect ratio: 1920x1080 gives 120, then 16 and 9.
		int iLCM		= LCM(iWidth, iHeight);
		// The integer division happens before the float assignment; it is exact because the
		// divisor divides both sides.
		float fWidthX	= iWidth / iLCM;
		float fHeightX	= iHeight / iLCM;
		
		//가로와 세로가 꽉찬 것처럼 보이도록, 아이패드는 가로가 더 넓기때문에 가로를 축소해서 찍는다...
		//4대 3 비율 일때를 기준으로 함
		_fGameScaleWidth = 640f * fWidthX / fHeightX / 1080f;
		
		// For 16:9 the scale is 640*16/9/1080 ≈ 1.053, for 4:3 it is ≈ 0.790, and it is 1 only at
		// 1080:640; the root and all its children are stretched along x by it.
		gameObject.transform.localScale = new Vector3( _fGameScaleWidth, 1f, 1f );
		AdjustResolution.Set( _fGameScaleWidth );
		//배경 sprite는 AdjustResolution.Set() 이후에 실행되어야 키워드별 가로, 세로 크기 설정이 끝난 sprite Commit이 동작한다
		AdjustResolutionEffect.Set( _fGameScaleWidth );
		
		// Each of the four cameras gets the raw pixel size for its viewport; a missing camera
		// object throws here.
		GameObject.Find( "Base Camera" ).GetComponent<ViewportScale>().Init( iWidth, iHeight );
		GameObject.Find( "BG Camera" ).GetComponent<ViewportScale>().Init( iWidth, iHeight );
		GameObject.Find( "Fore Camera" ).GetComponent<ViewportScale>().Init( iWidth, iHeight );
		GameObject.Find( "Popup Camera" ).GetComponent<ViewportScale>().Init( iWidth, iHeight );
		
		// SharedData and StringData are set up before the Init coroutine, which loads the install
		// strings.
		SharedData.Init();
		
		StringData.Init();

		// A coroutine runs up to its first yield immediately, so the body of Init completes inside
		// Awake.
		StartCoroutine(Init());
	}
	
	/// <summary>
	/// Scans upward for the first number both inputs divide, which is the least common multiple,
	/// and stops at num1*num2 at most; for 1920 and 1080 it returns 17280.
	/// </summary>
	private int GCD(int num1, int num2)
	{
		int num = 0, min = (num1 < num2) ? num1 : num2, max = (num1 >= num2) ? num1 : num2;
		
		for (num = 1; num < (max * min); num++)
			if (num % min == 0 && num % max == 0)
				break;
		
		return num;
	}
	
	/// <summary>
	/// Counts down from the smaller input to the first value that divides both, which is the
	/// greatest common divisor; coprime inputs end at 1, and 2048 with 1536 gives 512.
	/// </summary>
	private int LCM(int num1, int num2)
	{
		int num = 0, min = (num1 < num2) ? num1 : num2, max = (num1 >= num2) ? num1 : num2;
		
		for(num = min; num > 1; num--)
			if(max % num == 0 && min % num == 0)
				break;
		
		return num;
	}

	/// <summary>
	/// Runs after Awake: the game helpers and Tapjoy are initialised, then the AppsFlyer key is
	/// set.
	/// </summary>
	public override void Start()
	{
		base.Start();
		
		AMiscGame.Init( );
		
		T3Tapjoy._Instance.Init();
		
		AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
	}
	
	private IEnumerator Init()
	{
		// - 화면 꺼짐모드 방지.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Caps the frame rate at 40 and turns multitouch off for the whole app.
		Application.targetFrameRate = 40;
		Input.multiTouchEnabled = false;
		iTween.Init( gameObject );

		// - Lua 초기화.
		T3Lua.Instance.Install();
		
		// - 언어별 리소스 매칭 미리 로딩.
		StringData.ClearInstall();
		StringData.LoadInstall();

		// - 입력 카메라 등록.
		_cameraPopup = GameObject.Find( "Popup Camera" ).GetComponent<Camera>();
		if ( null != _cameraPopup
		) {
			GetComponent<T3ButtonManager>().AddCamera( _cameraPopup );
		}

		// - Root 오브젝트 연결.
		if ( null == _goRoot
		) {
			// GoHome later parents the main menu under _goRoot, so it is looked up here when
			// unset.
			_goRoot = GameObject.Find( "SRoot" );
		}

		// - Toast용 Prefab 생성및 추가.
		GameObject goPrefab = (GameObject)Resources.Load("Prefab/Toasts/Toast");
		GameObject goToast = (GameObject)Instantiate( goPrefab );
		// The toast sits under the root at (0, -160, -980), and renaming it removes the "(Clone)"
		// suffix that Instantiate adds.
		T3BaseObject.SetParent( goToast, gameObject, new Vector3( 0, -160, -980 ) );
		goToast.name = "Toast";
 
		// Loads the fallback photos that delegatePhoto needs before any photo download can fail.
		DefaultPhoto();
		
		yield return null;
	}

	public override void Update()
	{
		base.Update();
		// Queued messages are delivered first in each frame, at most one per frame.
		UpdateSendMessage();

		if ( 0 != SharedData.iServerTimeSec && !_bLoseApp ) {
			// Whole seconds go to the server clock and the fraction is carried by moving
			// _fTimeLast back: a gap of 2.4 s adds 2 and sets _fTimeLast to now minus 0.4.
			float fTimeDiff = Time.realtimeSinceStartup - _fTimeLast;
			if ( 1 <= fTimeDiff ) {
				iKeepAlive++;
				SharedData.iServerTimeSec += (int)Mathf.Floor( fTimeDiff );
				_fTimeLast = Time.realtimeSinceStartup - ( fTimeDiff - (int)Mathf.Floor( fTimeDiff ) );
				
				// Checked at most once per clock tick; while _pError holds a popup, no new one is
				// created.
				if ( !( _bLoseApp ) && false == AMisc.GetIsNetworkAvailable() && null == _pError ) {
					_pError = (PopupError)(PopupError.InstantiatePrefab( gameObject, T3Popup.E_TYPE.OK ));
					_pError.SetError( 10001 );
				}
			}
		}
		
		// Reached after 90 clock ticks, about 90 s with short frames, since a slow frame that adds
		// several seconds still counts once.
		if ( 90 == iKeepAlive ) {
			iKeepAlive = 0;
			
			if ( null != BaseScene._loginNet._kProxyCache ) {
				BaseScene._loginNet._kProxyCache.Ping( Defines.E_SERVICE.CACHE );
			}
			
			System.DateTime dtNow	= new T3Time( SharedData.iServerTimeSec ).GetDate();
			
			int iDay					= dtNow.Day;
			// Compares only the day of month; a _iLastDay of 0 means no game login yet and skips
			// the increment.
			if ( _iLastDay != iDay && _iLastDay != 0 ) {
				//하루 지나면;;
				SharedData.stTeamInfo.iDayOfSeason++;
				_iLastDay = iDay;
			}
		}
		
		UpdateKey();
		_WebCacheManager.Update( this );
		
		ClientSocketManager.Check();
		
		//네트웍 답변 및 각종 json 파일 로딩 완료 대기
		if( true == StringData._bProcessLoading)
		{
			// Runs once per loading cycle: _bStartLoading is cleared below, so later frames only
			// wait for completion.
			if( true == StringData._bStartLoading )
			{
				Debug2.Log("[StringData] Start Loading.");
				
				StringData._bCompleteLoading = false;
				T3Lua.Instance.LoadLuaFromExternal();
				StringData._iCurrLoading = 0;
				// Loading starts from entry 0; the completion branch below waits for
				// _bCompleteLoading, which this block cleared.
				StringData.LoadEach(StringData._iCurrLoading);

				ASound.InstallAssetBundle();
				AMiscGame.InstallAssetBundle();
				AMiscGame._iCompleteAsyncLoad = 0;
				
				// string data와 atlas manager가 동시에 다 수행되면 메세지 패드 문구가 바뀌므로 string data부터 처리
				StringData._bStartLoading = false;
				
				// Shows network message 301 on the patch font while loading, if that message
				// exists; the completion branch clears the text.
				if( StringData.dicNetworkMsg.ContainsKey( 301) )
				{
					AMisc.SetTextDynamic( "Patch/font", StringData.dicNetworkMsg[301].GetDesc());
				}
				
				// delete
				StartCoroutine(DeleteAssetBundle());

			}

			if( true == StringData._bCompleteLoading && MonoSingleton<AtlasTextureManager>.Instance.b_isReadyToLoad)
			{
				Debug2.Log("[StringData] Complete Loading.");
				
				AMiscGame._iCompleteAsyncLoad = 0;
				_this.StartCoroutine( OcfVMInterface.TeamColorScript.LoadTeamColorScript() );
				AMisc.SetTextDynamic( "Patch/font", string.Empty );
                StringData._bProcessLoading = false;
				
				//로그인
				//이전 로그인 정보가 있으면 자동로그인 수행
				//없으면 로그인버튼, 또는 게스트버튼 활성화
				string strToken = string.Empty;
				// A missing USERTYPE reads as 0, and a missing guest token reads as an empty
				// string.
				LoginNet.E_USERTYPE kUserType = ( LoginNet.E_USERTYPE )PlayerPrefs.GetInt( "USERTYPE" );
				switch( kUserType )
				{
				case LoginNet.E_USERTYPE.GUEST: //게스트는 토큰만 확인해준다.
					strToken = PlayerPrefs.GetString( "TOKEN_GUEST" );
					break;
				default:
					strToken = PlayerPrefs.GetString( "TOKEN", string.Empty );
					break;
				}
				
				//restart app으로 리로드 된 경우도 있기 때문에 restart flag를 조건에 추가합니다.
				int is_restart = PlayerPrefs.GetInt("IS_RESTART");
				
				// With no stored token and no restart flag, Google Plus login is started directly
				// and the intro's login button is turned off.
				if( strToken.Length == 0 && is_restart == 0)
				{
					// The web view answers through WebManager's handlers: start it as the terms step (S10) would.
					WebManager.Instance.Init();
					SpotGamer.WebView.instance.GooglePlusDirectLogin();
					
					SIntroDefault introDefault = GameObject.Find("SIntroDefault").GetComponent<SIntroDefault>();
					if(introDefault){
						introDefault.loginButtonDeActive();
					}
				}
			}
		}
		
	}
	
	/// <summary>
	/// Attaches both result handlers before starting; each handler detaches both, so one attempt
	/// fires one handler. Init2 is used when a GooglePlayObj already exists in the scene, Init
	/// otherwise.
	/// </summary>
	public static void GooglePlayConnect()
	{
		GooglePlay.onConnectedEvent						+= SuccessGooglePlay;
		GooglePlay.onConnectionFailedEvent				+= FailedGooglePlay;
		
		GameObject googlePlayObj = GameObject.Find("GooglePlayObj");
		if( googlePlayObj ){
			GooglePlay.Init2("GooglePlayObj");
		}else{
			GooglePlay.Init("GooglePlayObj");
		}
	}
	

	
	/// <summary>
	/// Stores USERTYPE as GOOGLE along with the account data. In the intro it then opens the login
	/// socket through SIntro.Connect; at home, with a live session, it shows achievements.
	/// </summary>
	private static void
	SuccessGooglePlay(string strAccountName, string strAccessToken)
	{
		AMisc.Progress( false );
		GooglePlay.onConnectedEvent						-= SuccessGooglePlay;
		GooglePlay.onConnectionFailedEvent				-= FailedGooglePlay;
		
		PlayerPrefs.SetInt("USERTYPE", (int)LoginNet.E_USERTYPE.GOOGLE );
		SharedData.stLoginData.SetGoogleData( strAccountName, strAccessToken );
		//로그인 씬에서도 동작하지만 임의로 구매 완료 처리한 인앱 아이템이 지워지지 않는 케이스 처리 때문에 로직 추가했습니다.
		if( null != SIntro._this )
		{
			SIntro._this.Connect();
		}
		else if( null != GlobalHome._this && GooglePlay.IsConnected() )
		{
			GooglePlay.ShowAchievements();
		}
	}
	
	/// <summary>
	/// If the plugin still reports a connection, the attempt counts as success; otherwise both
	/// handlers are attached again and SignIn retries, so each failure leads to another attempt.
	/// </summary>
	private static void
	FailedGooglePlay(string result)
	{
		Debug.Log("FailedGooglePlay " + result);
		
		AMisc.Progress( false );		
		GooglePlay.onConnectedEvent						-= SuccessGooglePlay;
		GooglePlay.onConnectionFailedEvent				-= FailedGooglePlay;		
		int iResult = int.Parse(result);
		
		if ( GooglePlay.IsConnected() ) {
			SuccessGooglePlay( GooglePlay.GetAccountName(), GooglePlay.GetAccessToken() );
		} else	{
			GooglePlay.onConnectedEvent					+= SuccessGooglePlay;
			GooglePlay.onConnectionFailedEvent			+= FailedGooglePlay;
			GooglePlay.SignIn( );
		}
	}
	
	/// <summary>
	/// Delivers the first due message in list order, removes it and stops, so messages due together
	/// go out one per frame. A receiver exception is logged and the message is still removed, and a
	/// destroyed target compares null and is skipped.
	/// </summary>
	private void UpdateSendMessage()
	{
		for ( int i = 0; i < _listMsg.Count; i++ ) {
			STMSG kMSG = _listMsg[ i ];
			if ( kMSG.fTime <= Time.realtimeSinceStartup ) {
				try {
					if ( null != kMSG.gameobject ) {
						kMSG.gameobject.SendMessage( kMSG.strFunction, kMSG.objValue );
					}
				} catch ( Exception _e ) {
					Debug2.Log(_e);
				}
				_listMsg.RemoveAt( i );
				break;
			}
		}
	}
	
	/// <summary>
	/// Looks for delete.&lt;platform&gt;.unity3d in persistentDataPath; if it is there, waits for
	/// it to load and reads del.txt from it one line at a time.
	/// </summary>
	public IEnumerator DeleteAssetBundle()
	{
		// Delete Asset Bundle
		string strFileDelete = string.Format("{0}/delete.{1}.unity3d", Application.persistentDataPath, AMisc.GetPlatformName());
		
		if(File.Exists(strFileDelete) == true)
		{
			WWW wwwAsset  = new WWW(string.Format("file:///{0}", strFileDelete));
			
			while(wwwAsset.isDone != true)
			{
				yield return new WaitForEndOfFrame();
			}
			
			TextAsset text = (TextAsset)wwwAsset.assetBundle.Load("del.txt");
			
			MemoryStream ms = new MemoryStream(text.bytes);
			StreamReader sr = new StreamReader(ms);
			
			string strFileName = sr.ReadLine();
			
			while(strFileName != null)
			{
				// Each line is appended to persistentDataPath as it is, so it must begin with a
				// path separator; files that are not present are skipped.
				string strFile = Application.persistentDataPath + strFileName;
				
				if(File.Exists(strFile) == true)
				{
					File.Delete(strFile);
					Debug2.Log(">>>> delete file >> " + strFileName);
				}
				
				strFileName = sr.ReadLine();
			}
			
			sr.Close();
			// Unload(true) also frees the text asset loaded from the bundle.
			wwwAsset.assetBundle.Unload(true);
		}
	}
	
	/// <summary>
	/// Queues a call to strFunction on the object named strGO after fTimeMS milliseconds of real
	/// time, so 500 means 0.5 s. The object is looked up now, not at delivery, and if none is found
	/// the message is dropped when it falls due.
	/// </summary>
	public static void SendMessage( float fTimeMS, string strGO, string strFunction, object obj )
	{
		STMSG kMSG		= new STMSG();
		kMSG.fTime		= Time.realtimeSinceStartup + fTimeMS * 0.001f;
		kMSG.gameobject = GameObject.Find( strGO );
		kMSG.objValue	= obj;
		kMSG.strFunction= strFunction;
		_this._listMsg.Add( kMSG );
	}
	
	/// <summary>
	/// Escape is offered first to the main menu's back action when no tutorial is active; the quit
	/// logic runs only if the menu declines.
	/// </summary>
	private void UpdateKey()
	{
		if ( Input.GetKeyDown( KeyCode.Escape ) ) {
			if ( null == GlobalTutorial._this ) {
				if ( null != SMainMenu._this ) {
					if ( SMainMenu._this.BackScene( true, true ) ) {
						return;
					}
				}
			}

			// Two presses within 3 s quit: a first press at t=10 toasts message 101 and arms until
			// 13. A press at 12 quits, one at 14 only disarms, and the next press arms again.
			switch ( _iQuit ) {
				case 0 :
					if ( StringData.dicNetworkMsg.ContainsKey( 101 ) ) {
						BaseScene.Toast( StringData.dicNetworkMsg[ 101 ].GetDesc(), 3f );
					}
					_fTimeQuit = Time.realtimeSinceStartup + 3.0f;
					_iQuit = 1;
					break;
				case 1 :
					if ( _fTimeQuit <= Time.realtimeSinceStartup ) {
						_iQuit = 0;
					}
					else {
						Application.Quit();
					}
					break;
				default :
					break;
			}
		}
	}

	/// <summary>
	/// Runs once the login socket connects; SIntro._this and message 5 are used without checks. The
	/// stored ID and token are chosen by USERTYPE, and guests use their own keys.
	/// </summary>
	public void OnConnected( int iType )
	{
		SIntro._this.SetText( StringData.dicNetworkMsg[ 5 ].GetDesc() );
		string strUserID	= string.Empty;
		string strToken		= string.Empty;

		LoginNet.E_USERTYPE kUserType = ( LoginNet.E_USERTYPE )PlayerPrefs.GetInt( "USERTYPE" );
		switch( kUserType )
		{
			case LoginNet.E_USERTYPE.GUEST:
				strUserID 	= PlayerPrefs.GetString( "ID_GUEST" );
				strToken 	= PlayerPrefs.GetString( "TOKEN_GUEST" );
				break;
			default:
				strUserID	= PlayerPrefs.GetString( "ID" );
				strToken	= PlayerPrefs.GetString( "TOKEN" );
				break;
		}
		
		byte[ ] abUserID	= AMisc.StringToByte( strUserID );
		byte[ ] abToken		= AMisc.StringToByte( strToken );
		byte byMarket		= LoginNet.GetMarket();
		byte[ ] abLI		= AMisc.StringToByte( string.Empty );
		
		string strLocation 	= SharedData.GetLocationbyLanguage( SharedData.GetCurrLanguage() );
		byte[ ] abLocation  = AMisc.StringToByte( strLocation );
		
		int iClientVersion 	= SharedData.GetClientVersion2Int();
		
		//굳이 여기서 한번 더하는 이유는 게스트 로그인 토큰을 요청할때 최초 1회 이미 INSERT 되기 때문입니다.
		if( SharedData.stLoginData.iLoginType == 0 && strToken.Length == 0)
		{
			string strEmail 		= SharedData.stLoginData.stGoogle.strEmail;
			string strGoogleToken 	= SharedData.stLoginData.stGoogle.strGoogleToken;
			
			byte[] abE				= AMisc.StringToByte( strEmail );
			byte[] abGoogleToken  	= AMisc.StringToByte( strGoogleToken );
			
			Debug2.Log(
				string.Format(
					"[Login #3 - 0][RequestRegisterGoogle]" + 
					"[strEmail:{0}]",
					strEmail
				)
			);
			
			BaseScene._loginNet._kProxy.RequestRegisterGoogle( 
				Defines.E_SERVICE.LOGIN, 
				abLI.Length, 	abLI,
				( int )abE.Length, abE,
				( byte )kUserType,
				byMarket,
				1, abLocation.Length, abLocation 
			);
		}
		else if( 
			SharedData.stLoginData.iLoginType == 1 && 
			strToken.Length == 0 
		)
		{
			string strUserKey 		= SharedData.stLoginData.stFaceBook.strUserKey;
			string strEmail			= SharedData.stLoginData.stFaceBook.strEmail;
			string strName			= SharedData.stLoginData.stFaceBook.strName;
			int iGender				= SharedData.stLoginData.stFaceBook.iGender;
			string strProfileImg	= SharedData.stLoginData.stFaceBook.strProfileImg;
			
			byte[] abUserKey		= AMisc.StringToByte( strUserKey );
			byte[] abEmail			= AMisc.StringToByte( strEmail );
			// Only the name is UTF-8 encoded; the other fields go through StringToByte.
			byte[] abName			= AMisc.UTF8ToByte( strName );
			byte[] abProfileImg		= AMisc.StringToByte( strProfileImg );
			
			Debug2.Log(
				string.Format(
					"[Login #3 - 1][RequestRegisterFaceBook]" + 
					"[UserKey:{0}]" + 
					"[strEmail:{1}]" + 
					"[strName:{2}]" + 
					"[Gender:{3}]" + 
					"[strImg:{4}]",
					new object[]{
						strUserKey, strEmail, strName, iGender, strProfileImg
					}
				)
			);
			
			BaseScene._loginNet._kProxy.RequestRegisterFaceBook(
				Defines.E_SERVICE.LOGIN, 
				abLI.Length, abLI,
				( int )abUserKey.Length, abUserKey,
				( int )abEmail.Length, abEmail,
				( int )abName.Length, abName,
				( byte )iGender,
				( int )abProfileImg.Length, abProfileImg,
				( byte )kUserType,
				byMarket,
				1, abLocation.Length, abLocation 
			);
		}
		else if( SharedData.stLoginData.iLoginType == 2 && strToken.Length == 0 )
		{
			byte[] abLoginToken	= AMisc.StringToByte( "push" );
			BaseScene._loginNet._kProxy.RequestRegisterGuest( Defines.E_SERVICE.LOGIN, abLoginToken.Length, abLoginToken, ( byte )kUserType, byMarket );
		}
		else
		{
			// The plain login also sends the client version as the int from GetClientVersion2Int.
			BaseScene._loginNet._kProxy.RequestLoginEx(
				Defines.E_SERVICE.LOGIN, 
				abUserID.Length, abUserID,
				abToken.Length, abToken, 
				abLI.Length, abLI,
				( byte )kUserType,
				byMarket,
				iClientVersion,
				1, abLocation.Length, abLocation 
			);
		}
	}
	
	/// <summary>
	/// Does nothing while the app is quitting or when the scene name is null. In the intro it only
	/// toasts message 33 and hides progress. Elsewhere it checks the day, then after 1 s either
	/// runs Connect again, when a forced reconnect was flagged and is now cleared, or shows the
	/// reconnect popup.
	/// </summary>
	public void OnDisconnected()
	{
		if ( BaseScene._bAppQuit ) {
			return;
		}
		
		string strSceneName = BaseScene._loginNet.GetScene().name;
		if ( null == strSceneName ) {
			return;
		}
		
		if(null != SIntro._this)
		{
			BaseScene.Toast( StringData.dicNetworkMsg[ 33 ].GetDesc(), 3f );
			AMisc.Progress( false );
		}
		else
		{
			System.DateTime dtNow	= new T3Time( SharedData.iServerTimeSec ).GetDate();
			
			int iDay					= dtNow.Day;
			if ( _iLastDay != iDay && _iLastDay != 0 ) {
				//하루 지나면;;
				SharedData.stTeamInfo.iDayOfSeason++;
				_iLastDay = iDay;
			}
			
			if( T3Loading._this._bCompulsionReconnect == true )
			{
				T3Loading._this._bCompulsionReconnect = false;
				// Invoke finds methods by name, so renaming Connect or ShowPopupReconnect stops
				// these calls without any compile error.
				Invoke( "Connect", 1f );
			}
			else
			{
				Invoke( "ShowPopupReconnect", 1f );
			}
		}
	}
	
	//초기 접속시 Intro 스크립트를 통해 각종 패킷 자료를 모으므로 Scene 스크립트 없이 직접 처리
	public void Connect()
	{
		
		// Host and port come from the Lua values LOGIN_IP and LOGIN_PORT. Each connection gets a
		// new socket name, login0, login1 and so on, from _iLoginCount, kept in SIntro.strSocket.
		string strIP = T3Lua.GetString( "LOGIN_IP" );
		strIP = AMisc.GetHostIP( strIP );
		int iPort = T3Lua.GetInt( "LOGIN_PORT" );
		SIntro.strSocket = "login" + _iLoginCount++;
		BaseScene._loginNet._socket = ClientSocketManager.Connect( SIntro.strSocket, strIP, iPort, 
			new ClientSocket._delegateConnected( BaseScene._loginNet.OnConnected ),
			new ClientSocket._delegateDisconnected( BaseScene._loginNet.OnDisconnected ),
			new ClientSocket._delegateReceive( BaseScene._loginNet.OnReceive ) );
		AMisc.Progress( true );
	}

	/// <summary>
	/// Skips the popup when a PopupReconnect object already exists or an error popup is open.
	/// </summary>
	private void ShowPopupReconnect()
	{
		AMisc.Progress( false );
		if ( GameObject.Find( "PopupReconnect" ) == null && null == _pError
		) {
			PopupReconnect.InstantiatePrefab( gameObject, T3Popup.E_TYPE.OK );
		}
	}

	/// <summary>
	/// While the team creation scene is up, only the reconnect popup is closed.
	/// </summary>
	public void
	ResponseLogin( int lResult, int _LenToken, byte[ ] _pLoginToken )
	{
		if ( null != STeamCreate._this ) {
			PopupReconnect.Close();
			return;
		}

		// On success the token is decoded as UTF-8 from the first _LenToken bytes and saved under
		// TOKEN. Game login is then requested over the cache connection, and the scene Lua, item,
		// uniform and advice data are installed.
		if ( 0 == lResult ) { //TOCS_NET_ERROR_NONE
			string strLoginToken	= System.Text.Encoding.UTF8.GetString( _pLoginToken, 0, _LenToken );
			PlayerPrefs.SetString( "TOKEN", strLoginToken );
			bool bSend				= BaseScene._loginNet._kProxyCache.RequestGameLogin( Defines.E_SERVICE.CACHE );
			Debug2.Log(
				string.Format(
					"[Login #4-1][ResponseLogin][RequestGameLogin]" + 
					"[Send:{0}]",
					bSend
				)
			);
			
			// lua file install
			AMiscGame.InstallSceneLua();
			AMiscGame.InstallItemList();
			AMiscGame.InstallUniformList();
			AMiscGame.InstallAdviceLua();
			
			// push setting
			int iNotice	= SSetting.GetPrefPush( );
			SSetting.SetPush( iNotice, OnRegister );

			GAController._Instance.DispatchHits();
			GAController._Instance.StartSession();
			GAController._Instance.LogScreen("Login");
			
			//Tapjoy
			T3Tapjoy.onBonusEvent += TapjoyBonus;
			T3Tapjoy._Instance.GetCurrencyBalance();
			
			//AppsFlyer
			AppsFlyer.trackEvent( "registration", "" ); // new user/activity
		}
		else 
		if ( 22 == lResult || 24 == lResult ) {	// 계정 보안 정보 불일치 / 해당 유저 없음
			AMisc.Progress( false );
			if ( null != SIntro._this ) {
				ClientSocketManager.DisconnectAll();
				BaseScene.Toast( 
					StringData.GetStringFromGameText( T3Lua.GetString( "AUTH_FAIL" ) ), 3f 
				);
				SIntro.InitLoginData( false );
				SIntro._this.SetState( SIntro.E_STATE.S50_LOGIN );
			}
			else {
				// Outside the intro, any login failure sends the player back to the intro.
				SIntro.GoIntro();
			}
		}
		else {
			AMisc.Progress( false );
			if ( null != SIntro._this ) {
				ClientSocketManager.DisconnectAll();
				BaseScene.Toast( 
					StringData.GetStringFromGameText( T3Lua.GetString( "AUTH_FAIL" ) ), 3f 
				);
				SIntro._this.SetState( SIntro.E_STATE.S50_LOGIN );
			}
			else {
				SIntro.GoIntro();
			}
		}
	}
	
	//registration id가 갱신되었을 경우 호출
	public static void OnRegister()
	{
		// Sends the push id over the cache connection, together with Application.systemLanguage
		// cast to a byte.
		string strPushToken 	= T3PushMessage.GetID();
		byte[] abPushToken		= AMisc.StringToByte( strPushToken );
		
		BaseScene._loginNet._kProxyCache.RequestPushTokenInfo( 
			Defines.E_SERVICE.CACHE, 
			abPushToken.Length, abPushToken,
			( byte )Application.systemLanguage
		);
	}
	
	/// <summary>
	/// Loads SGlobalHome, adds the chat prefab and an SMainMenu instance at z -800 under _goRoot,
	/// then initialises the menu.
	/// </summary>
	public void GoHome()
	{
		AMisc.LoadLevelChange( "SGlobalHome", false, false );
		Chatting.InstantiatePrefab( gameObject );
		GameObject goSMainMenu	= (GameObject)Instantiate((GameObject)Resources.Load("Prefab/SMainMenu"));
		goSMainMenu.name		= "SMainMenu";
		_vec3Temp		= new Vector3(0, 0, -800);
		T3BaseObject.SetParent( goSMainMenu, _goRoot, _vec3Temp );
		goSMainMenu.GetComponent<SMainMenu>().Init();
		SetBgEffect( true );
	}
	
	/// <summary>
	/// The server time in lTime becomes the new clock base, and _iLastDay is taken from it, which
	/// turns on the day-change checks.
	/// </summary>
	public void ResponseGameLogin( int lResult, int lTime, byte byAbnormalState, List< Defines.STSeasonResults > listSeasonResults, int iGameType, int iGameLevel , byte byUpDown )
	{
		//서버시간 갱신
		SharedData.iServerTimeSec 	= lTime;
		_fTimeLast					= Time.realtimeSinceStartup;
		
		_iLastDay		= new T3Time( SharedData.iServerTimeSec ).GetDate().Day;

		// Dropout, holdout and other-login open DormantReward; NONE opens SeasonResults only when
		// results exist; any other value shows nothing.
		switch( byAbnormalState )
		{
		case ( int )Defines.E_ABNORMAL_STATE.E_ABNORMAL_STATE_DROPOUT:		//탈주,
		case ( int )Defines.E_ABNORMAL_STATE.E_ABNORMAL_STATE_HOLDOUT:		//MVP 보유 상태로 접속 종료, 시즌 보상 기간 아님
		case ( int )Defines.E_ABNORMAL_STATE.E_ABNORMAL_STATE_OTHER_LOGIN:	//다른 클라이언트에서 같은 id로 로그인 
			DormantReward.InstantiatePrefab( gameObject, new object[ ] { byAbnormalState } );
			break;
		case ( int )Defines.E_ABNORMAL_STATE.E_ABNORMAL_STATE_NONE:
			if ( 0 < listSeasonResults.Count ) {
				SeasonResults.InstantiatePrefab( gameObject, new object[ ] { listSeasonResults, iGameType, iGameLevel, byUpDown } );
			}
			break;
		}

		BaseScene kScene = BaseScene._loginNet.GetScene();
		// In the intro, result 0 goes home, 16 loads team creation, and anything else only toasts
		// the code.
		if ( null != SIntro._this ) {
			if ( 0 == lResult ) {
				GoHome();
			}
			else if ( 16 == lResult ) {	// 팀 생성 필요
				AMisc.LoadLevelChange( "STeamCreate", false, false );
			}
			else {
				BaseScene.Toast( "GameLogin Error " + lResult, 3f );
			}
		}
		else {
				AMisc.Progress( false );
			
				// Outside the intro this is a reconnect: the current scene's pending request is
				// sent again with its saved parameters, and schedule, player, team and inventory
				// data are requested again.
				kScene.Request( kScene._iRequestState, kScene._aParam );
				BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2( Defines.E_SERVICE.CACHE );
				BaseScene._loginNet._kProxyCache.RequestPlayersInfo( 
						Defines.E_SERVICE.CACHE, 
						3, 
						0, 0 
					);
				BaseScene._loginNet._kProxyCache.RequestTeamBaseInfo2( Defines.E_SERVICE.CACHE, 0x00 );
				BaseScene._loginNet._kProxyCache.RequestInvenTicketInfo2( Defines.E_SERVICE.CACHE, SharedData.iServerTimeSec );
		}
	}
	
	/// <summary>
	/// Download callback for SetImageByWeb. It returns false while the download is unfinished, and
	/// on error it also hides progress and frees unused assets. On success every non-null attached
	/// object whose file exists in /png starts an async texture load ending in AsyncImageLoaded.
	/// </summary>
	public bool
	delegateProcess( WebCache.WebCacheBase cacheBase )
	{
		if ( false == cacheBase.isDone ) {
			return false;
		}
		
		string strError		= cacheBase.error;
		if ( null != strError ) {
			AMisc.Progress( false );
			
			Debug2.Log("delegateProcess:error[" + cacheBase.filename + "]" + strError);
			Resources.UnloadUnusedAssets();
			return false;
		}
		
		GameObject goPersonListbody 	= null;
		for ( int i = 0; i < cacheBase.GetUserObjects().Length; i++ ) {
			goPersonListbody = (GameObject)cacheBase.GetUserObjects()[i];
			if ( null == goPersonListbody ) {
				continue;
			}
			
			string strFile 	= Application.persistentDataPath + "/png/" + cacheBase.filename;
			if ( File.Exists( strFile ) ) {
				ObjectManager.ObjectBase kObjBase = new ObjectManager.ObjectBase( null );
				kObjBase.AsyncLoadTexture( goPersonListbody, strFile, TextureFormat.ARGB32, AsyncImageLoaded );
			}
		}
		
		Resources.UnloadUnusedAssets();
		return true;
	}
	
	private void DefaultPhoto()
	{
		_texPhotoB = (Texture2D)Resources.Load( "Images/Common/default_b" );
		_texPhotoS = (Texture2D)Resources.Load( "Images/Common/default_s" );
	}
	
	public bool
	delegatePhoto( WebCache.WebCacheBase cacheBase )
	{
		if ( false == cacheBase.isDone ) {
			Resources.UnloadUnusedAssets();
			return false;
		}
		
		GameObject goPersonListbody 	= null;
		string strError		= cacheBase.error;
		if ( null != strError ) {
			Debug2.Log("delegatePhoto:error[" + cacheBase.filename + "]" + strError);
			for ( int i = 0; i < cacheBase.GetUserObjects().Length; i++ ) {
				goPersonListbody = (GameObject)cacheBase.GetUserObjects()[i];
				if ( null == goPersonListbody ) {
					continue;
				}
				
				exSprite kSprite = goPersonListbody.GetComponent<exSprite>();
				// The filename needs at least two characters; a 'b' as the second character picks
				// the big default photo, anything else the small one.
				if(cacheBase.filename.ToCharArray()[1].CompareTo('b') == 0)
				{
					kSprite.renderer.material.mainTexture = _texPhotoB;
				}
				else
				{
					kSprite.renderer.material.mainTexture = _texPhotoS;
				}
				
				kSprite.Commit();
			}
			Resources.UnloadUnusedAssets();
			return false;
		}
		
		for ( int i = 0; i < cacheBase.GetUserObjects().Length; i++ ) {
			goPersonListbody = (GameObject)cacheBase.GetUserObjects()[i];
			if ( null == goPersonListbody ) {
				continue;
			}
			
				// Photos load through _objectPoolPhoto, while delegateProcess creates a new
				// ObjectBase each time.
				_objectPoolPhoto.AsyncLoadTexture( goPersonListbody, Application.persistentDataPath + "/png/", cacheBase.filename, TextureFormat.ARGB32, AsyncImageLoaded );
		}
			
		Resources.UnloadUnusedAssets();
		return true;
	}
	
	/// <summary>
	/// Works like delegatePhoto without a fallback: on error the targets stay unchanged and false
	/// is returned, and loads go through the emblem pool.
	/// </summary>
	public bool
	delegateEmblem( WebCache.WebCacheBase cacheBase )
	{
		if ( false == cacheBase.isDone ) {
			Resources.UnloadUnusedAssets();
			return false;
		}
		
		GameObject goEmblem00	= null;
		string strError		= cacheBase.error;
		if ( null != strError ) {
			Resources.UnloadUnusedAssets();
			return false;
		}
		
		for ( int i = 0; i < cacheBase.GetUserObjects().Length; i++ ) {
			goEmblem00 			= (GameObject)cacheBase.GetUserObjects()[i];
			if ( null == goEmblem00 ) {
				continue;
			}
			
						_objectPoolEmblem.AsyncLoadTexture( goEmblem00, Application.persistentDataPath + "/png/", cacheBase.filename, TextureFormat.ARGB32, AsyncImageLoaded );
		}

		Resources.UnloadUnusedAssets();
		return true;
	}

	/// <summary>
	/// Shared completion callback that puts the loaded texture on go and frees unused assets; a
	/// null go is only logged before SetImage is called.
	/// </summary>
	public void
	AsyncImageLoaded( GameObject go, object resourceObject ) 
	{
		if ( null == go ) {
			Debug.Log( "***************AsyncImageLoaded go null:" + ((Texture2D)resourceObject).name );
		}
		AMisc.SetImage( go, (Texture2D)resourceObject, false, default( Vector3 ) );
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Null targets are ignored. A file already in /png is loaded at once; otherwise strUrl is
	/// queued for download as strFileName and handled by delegateProcess.
	/// </summary>
	public void SetImageByWeb( GameObject go, string strPath, string strFileName, string strUrl )
	{
		if ( null == go ) {
			return;
		}
		
		//캐시 여부를 체크하지 않는 문제해결
		//웹에서 임의로 통신함
		string strFile 	= Application.persistentDataPath + "/png/" + strFileName;
		if ( File.Exists( strFile ) ) {
			ObjectManager.ObjectBase kObjBase = new ObjectManager.ObjectBase( null );
			kObjBase.AsyncLoadTexture( go, strFile, TextureFormat.ARGB32, AsyncImageLoaded );
		}
		else {
			_WebCacheManager.AddWebCache( 
					strPath,
					strUrl, 
					strFileName, 
					delegateProcess,
					go
				);
		}
	}
	
	/// <summary>
	/// Emblem variant: a pool key hit or a file on disk loads through _objectPoolEmblem; otherwise
	/// the download finishes in delegateEmblem.
	/// </summary>
	public void SetImageByWebPool( GameObject go, string strPath, string strFileName, string strUrl )
	{
		if ( null == go ) {
			return;
		}
		
		if ( _objectPoolEmblem.IsKey( strFileName ) ) {
			_objectPoolEmblem.AsyncLoadTexture( go, Application.persistentDataPath + "/png/", strFileName, TextureFormat.ARGB32, AsyncImageLoaded );
		}
		else {
			string strFile 	= Application.persistentDataPath + "/png/" + strFileName;
			if ( File.Exists( strFile ) ) {
				_objectPoolEmblem.AsyncLoadTexture( go, Application.persistentDataPath + "/png/", strFileName, TextureFormat.ARGB32, AsyncImageLoaded );
			}
			else {
				_WebCacheManager.AddWebCache( 
						strPath,
						strUrl, 
						strFileName, 
						delegateEmblem,
						go
					);
			}
		}
	}
	
	/// <summary>
	/// A name with '0' at index 2 and '.' at index 3 is a default photo, loaded from Resources with
	/// no download; for example "xb0.png" gives default_b. The name needs at least four characters.
	/// </summary>
	public void SetPhotoByWeb( string strPath, string strFileName, string strUrl, GameObject go )
	{
		bool isDefaultImage  = false;
		if( strFileName.ToCharArray()[2] == '0' && strFileName.ToCharArray()[3] == '.')
		{
			isDefaultImage = true;
		}
		
		if(isDefaultImage == true)
		{
			string strDefaultPath;
			if(strFileName.ToCharArray()[1].CompareTo('b') == 0)
			{
				strDefaultPath = "default_b";
			}
			else
			{
				strDefaultPath = "default_s";
			}
			
			AMisc.SetImage(go,"Images/Common/" + strDefaultPath, false);
		}
		else
		{
			// Other photos come from /png through the photo pool, or are downloaded and completed
			// by delegatePhoto.
			string strFile 	= Application.persistentDataPath + "/png/" + strFileName;
			if ( File.Exists( strFile ) ) {
				_objectPoolPhoto.AsyncLoadTexture( go, Application.persistentDataPath + "/png/", strFileName, TextureFormat.ARGB32, AsyncImageLoaded );
			}
			else {
				_WebCacheManager.AddWebCache( 
						strPath,
						strUrl, 
						strFileName, 
						delegatePhoto,
						go
					);
			}
		}
	}

	/// <summary>
	/// For bg_2D_field the background copies MPGame's x scale when a match object exists; every
	/// other case resets the x scale to 1. The texture is loaded by name from the
	/// SharedData.wwwAssetGirl bundle, which must already be loaded.
	/// </summary>
	public void SetBG( string strName )
	{
		if ( 0 == strName.CompareTo( "bg_2D_field" ) ) {
			if ( null != MPGame._this ) {
				_sprBG.gameObject.transform.localScale = new Vector3( 
					MPGame._this.gameObject.transform.localScale.x, 1, 1f );
			}
			else {
				_sprBG.gameObject.transform.localScale = new Vector3( 1.0f, 1, 1f );
			}
		}
		else {
			_sprBG.gameObject.transform.localScale = new Vector3( 1.0f, 1, 1f );
		}

		Texture kTemp = (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load( strName );
		AMisc.SetImage( 
			_sprBG, 
			(Texture2D)SharedData.wwwAssetGirl.assetBundle.Load( strName ), 
			false 
		);
	}
	
	/// <summary>
	/// Finds SRoot/BG on first use, then shows the transparency image from Resources.
	/// </summary>
	public void SetBGTrans()
	{
		if ( null == _sprBG ) {
			_sprBG = GameObject.Find( "SRoot/BG" ).GetComponent<exSprite>();
		}
		
		AMisc.SetImage( 
			_sprBG, 
			"Images/Common/transparency", 
			false 
		);
	}
	
	/// <summary>
	/// Needs _sprBG to be set already.
	/// </summary>
	public void SetVisibleBG( bool bVisible, bool bEffect )
	{
		_sprBG.gameObject.SetActive( bVisible );
		SetBgEffect( bEffect );
	}
	
	public void SetBgEffect( bool bVisible )
	{
	}
	
	/// <summary>
	/// One queued delayed message: the delivery time in realtimeSinceStartup seconds, the target
	/// found at queue time, the method name and a single argument.
	/// </summary>
	public class STMSG
	{
		public float	fTime;
		public GameObject	gameobject;
		public string	strFunction;
		public object	objValue;
	}
	
	public void ResponseMsg( string str )
	{
	}
	
	/// <summary>
	/// Runs MemoryUtil.GC whatever message is passed.
	/// </summary>
	public void DidReceiveMemoryWarning(string message)
	{
		MemoryUtil.GC();
	}
	
	/// <summary>
	/// Attached in ResponseLogin and detached here on the first reply. On success it shows
	/// progress, attaches TapjoyBonusEnd and spends the currency.
	/// </summary>
	public void TapjoyBonus(bool success , int value)
	{
		Debug2.Log("login TapjoyBonus : " + success + " : " + value);
		
		T3Tapjoy.onBonusEvent -= TapjoyBonus;
		
		if (success)
		{
			AMisc.Progress( true, false );
			T3Tapjoy.onBonusEndEvent += TapjoyBonusEnd;
			T3Tapjoy._Instance.SpendCurrency();
		}
	}
	
	/// <summary>
	/// Also runs once: the value is sent to the shop only when SShop is open; otherwise nothing is
	/// requested.
	/// </summary>
	public void TapjoyBonusEnd(bool success , int value)
	{
		Debug2.Log("login TapjoyBonusEnd : " + success + " : " + value);
		
		T3Tapjoy.onBonusEndEvent -= TapjoyBonusEnd;
		
		if (success && SShop._this != null)
		{
			SShop._this.RequestTapjoy(value);
		}
	}	
}
