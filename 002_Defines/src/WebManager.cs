using UnityEngine;
using System.IO;
using SpotGamer;

public class WebManager
{
	const string	STR_MAIN	= "MAIN";
	const string	STR_FORUM	= "FORUM";
	// inst
    private static WebManager _instance;
	
	private WebManager()
	{
	}
	
	#region Accessors
    /// <summary>
    /// The first access creates the instance and subscribes it to the web view events once; Create
    /// is never called again afterwards.
    /// </summary>
    public static WebManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new WebManager();
                _instance.Create();
            }
			
            return _instance;
        }
	}
    #endregion
	
	/// <summary>
	/// These handlers stay subscribed for the life of the app, because nothing unsubscribes them.
	/// </summary>
	void Create()
	{
		SpotGamer.WebView.instance.OnResponseMemberDeleteSuccess	+= OnResponseMemberDeleteSuccess;
		SpotGamer.WebView.instance.OnResponseMemberRegisterSuccess	+= OnResponseMemberRegisterSuccess;
		
		SpotGamer.WebView.instance.OnResponseFacebookLoginSuccess	+= OnResponseFacebookLoginSuccess;
		SpotGamer.WebView.instance.OnResponseFacebookLoginFail		+= OnResponseFacebookLoginFail;
		
		SpotGamer.WebView.instance.OnResponseGooglePlusLoginSuccess	+= OnResponseGooglePlusLoginSuccess;
		SpotGamer.WebView.instance.OnResponseGooglePlusLoginFail	+= OnResponseGooglePlusLoginFail;
		
		SpotGamer.WebView.instance.OnResponseUploadSuccess			+= OnResponseUploadSuccess;
		SpotGamer.WebView.instance.OnResponseUploadFail				+= OnResponseUploadFail;
	}
	
	/// <summary>
	/// Init Web
	/// </summary>
	public void Init()
	{		
		int			iServer		= T3Lua.GetInt("iServer");
		// Only the value 1 selects the alternate server flag; any other value, or a missing one,
		// passes false.
		bool		bServer		= iServer == 1 ? true : false;
		string		szLanguage	= SharedData.GetMSDNLanguage(SharedData.GetCurrLanguage());
		string		szLocation	= SharedData.GetLocationbyLanguage(SharedData.GetCurrLanguage());
		
		SpotGamer.WebView.instance.Init(SRoot._this.gameObject, T3Lua.GetInt ("GAME_KEY"), bServer, szLanguage, 1, szLocation, false);
	}
	
	public void CheckServer()
	{
		SpotGamer.WebView.instance.CheckInspect(OnResponseCheckServerSuccess, OnResponseCheckServerFail);
	}
	
	/// <summary>
	/// SPGR the sult.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	static void OnResponseCheckServerSuccess(SPGResult message)
	{
		Intro20CheckServer.OnResponseCheckServerSuccess(message);
	}
	
	/// <summary>
	/// SPGR the sult.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	static void OnResponseCheckServerFail(SPGResult message)
	{
		Intro20CheckServer.OnResponseCheckServerFail(message);
	}
	
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseMemberDeleteSuccess(SPGResult message)
	{
	}
	
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseMemberRegisterSuccess(SPGResult message)
	{
		Intro51LoginWeb.OnResponseMemberRegisterSuccess (message);
	}
	
	/// [공통]
	/// <summary>
	/// 서버 요청 : 로그인
	/// </summary>
	public void LoginWeb()
	{
		SpotGamer.WebView.instance.Login(OnResponseLoginSuccess, OnResponseLoginFail);
	}
	
	/// [공통]
	/// <summary>
	/// 서버 응답 : 로그인 성공
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseLoginSuccess(SPGResult message)
	{
		Intro51LoginWeb.OnResponseLoginSuccess(message);
	}
	
	/// [공통]
	/// <summary>
	/// 서버 응답 : 로그인 실패
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseLoginFail(SPGResult message)
	{
		Intro51LoginWeb.OnResponseLoginFail(message);
	}
	
	/// [페이스북]
	/// <summary>
	/// 서버 응답 : 페이스북 로그인 성공
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseFacebookLoginSuccess(SPGResult message)
	{
		Intro51LoginWeb.OnResponseFacebookLoginSuccess (message);
	}
	
	/// [페이스북]
	/// <summary>
	/// 서버 응답 : 페이스북 로그인 실패
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseFacebookLoginFail(SPGResult message)
	{
		// Facebook and Google+ failures go to the same shared login failure handler.
		Intro51LoginWeb.OnResponseLoginFail(message);
	}
	
	/// [구글+]
	/// <summary>
	/// 서버 응답 : 구글+ 로그인 성공
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseGooglePlusLoginSuccess(SPGResult message)
	{
		// The login screen is hidden before the success result is handed on.
		Intro51LoginWeb.Visible (SIntro._this, false);
		
		Intro51LoginWeb.OnResponseGooglePlusLoginSuccess (message);
	}
	
	/// [구글+]
	/// <summary>
	/// 서버 응답 : 구글+ 로그인 실패
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseGooglePlusLoginFail(SPGResult message)
	{
		Intro51LoginWeb.OnResponseLoginFail(message);
	}
	
	/// [구글+]
	/// <summary>
	/// 서버 요청 : 구글+ 로그인 취소
	/// </summary>
	public void GooglePlusSignOut()
	{
		SpotGamer.WebView.instance.GooglePlusSignOut();
	}
	

	
	/// [공통]
	/// <summary>
	/// 서버 요청 : 약관 & 규정
	/// </summary>
	public void Agreement()
	{
		EntityInfo	entityInfo		= new EntityInfo();
		// A missing USERTYPE key reads as 0.
		int	iWeb = PlayerPrefs.GetInt("USERTYPE");
		entityInfo.userType			= iWeb;
		
		SpotGamer.WebView.instance.Agreement(entityInfo, OnResponseAgreeMentSuccess, OnResponseAgreeMentFail);
	}
	
	/// [공통]
	/// <summary>
	/// 서버 응답 : 약관 & 규정 성공
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseAgreeMentSuccess(SPGResult message)
	{
		Intro10Clausal.OnResponseAgreeMentSuccess(message);
	}
	
	/// [공통]
	/// <summary>
	/// 서버 응답 : 약관 & 규정 실패
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseAgreeMentFail(SPGResult message)
	{
		Intro10Clausal.OnResponseAgreeMentFail(message);
	}
	
	/// [공통]
	/// <summary>
	/// 서버 요청 : 배너
	/// </summary>
	public void EventBanner()
	{
		SpotGamer.WebView.instance.GetEventBanner(OnResponseEventBannerSuccess, OnResponseEventBannerFail);
	}
	
	/// [공통]
	/// <summary>
	/// 서버 응답 : 배너 성공
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseEventBannerSuccess(SPGResult message)
	{
		
	}
	
	/// [공통]
	/// <summary>
	/// 서버 응답 : 배너 실패
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseEventBannerFail(SPGResult message)
	{
		
	}
	
	/// [공통]
	/// <summary>
	/// 서버 요청 : 이벤트 페이지(url or api)
	/// </summary>
	public void OpenEvent()
	{
		// Events open the portal page named MAIN.
		OpenSpot(STR_MAIN);
	}
	
	/// <summary>
	/// 서버 응답 : 이벤트 페이지(url or api) 성공
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseEventSuccess(SPGResult message)
	{
		
	}
	
	/// <summary>
	/// 서버 응답 : 이벤트 페이지(url or api) 실패
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseEventFail(SPGResult message)
	{
		
	}
	
	/// <summary>
	/// 서버 요청 : 포럼 페이지(url or api)
	/// </summary>
	public void OpenForum()
	{
		OpenSpot(STR_FORUM);
	}
	
	/// <summary>
	/// 서버 응답 : 포럼 페이지(url or api)
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseSpotMentSuccess(SPGResult message)
	{
		
	}
	
	/// <summary>
	/// 서버 응답 : 포럼 페이지(url or api)
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseSpotFail(SPGResult message)
	{
		
	}
	
	/// <summary>
	/// 서버 요청 : pageName  = "main" ( event ) / "forum"
	/// </summary>
	/// <param name='Name'>
	/// Name.
	/// </param>
	void OpenSpot(string Name)
	{
		EntityInfo	entityInfo		= new EntityInfo();
		int	iWeb = PlayerPrefs.GetInt("USERTYPE");
		entityInfo.userType			= iWeb;
		// Read as an int and as the enum from the same key, so the two values always match.
		LoginNet.E_USERTYPE	eType	= (LoginNet.E_USERTYPE)PlayerPrefs.GetInt("USERTYPE");	
		// Guests use their own token and ID keys, so signing in as a member keeps the guest values
		// stored.
		entityInfo.AuthToken		= eType == LoginNet.E_USERTYPE.GUEST ? 
									PlayerPrefs.GetString("TOKEN_GUEST") : PlayerPrefs.GetString("TOKEN", string.Empty);		//token
		entityInfo.userID 			= eType == LoginNet.E_USERTYPE.GUEST ? 
									PlayerPrefs.GetString("ID_GUEST") : PlayerPrefs.GetString("ID"); 							//ID
		entityInfo.PageName			= Name;
		if (Name == STR_FORUM) 
		{
			SpotGamer.WebView.instance.OpenSpot(entityInfo, OnResponseSpotMentSuccess, OnResponseSpotFail);
		}
		else if (Name == STR_MAIN)
		{
			SpotGamer.WebView.instance.OpenSpot(entityInfo, OnResponseEventSuccess, OnResponseEventFail);
		}
	}
	
	/// <summary>
	/// Responses the upload success.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseUploadSuccess(SPGResult message)
	{
		
	}
	
	/// <summary>
	/// Responses the upload fail.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseUploadFail(SPGResult message)
	{
		
	}
	
	/// <summary>
	/// 게스트 > 로그인 계정 벡업
	/// </summary>
	public void OpenGuestTransfer()
	{
		EntityInfo	entityInfo		= new EntityInfo();
		int	iWeb = PlayerPrefs.GetInt("USERTYPE");
		entityInfo.userType			= iWeb;
		LoginNet.E_USERTYPE	eType	= (LoginNet.E_USERTYPE)PlayerPrefs.GetInt("USERTYPE");	
		entityInfo.AuthToken		= eType == LoginNet.E_USERTYPE.GUEST ? 
			PlayerPrefs.GetString("TOKEN_GUEST") : PlayerPrefs.GetString("TOKEN", string.Empty);		//token
		entityInfo.userID			= eType == LoginNet.E_USERTYPE.GUEST ? 
			PlayerPrefs.GetString("ID_GUEST") : PlayerPrefs.GetString("ID"); 							//ID
		
		SpotGamer.WebView.instance.OpenDataTransfer(entityInfo, OnResponseDataTransferSuccess, OnResponseDataTransferFail);
	}
	
	/// <summary>
	/// Responses the data transfer success.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseDataTransferSuccess(SPGResult message)
	{
		// Throws if Result is not numeric; only 0 logs out, and only when the settings screen
		// exists.
		int	iResult = int.Parse(message.Result);
		if (iResult == 0)
		{
			if (SSetting._this != null)
			{
				SSetting._this.LogOut(true);
			}
		}
	}
	
	/// <summary>
	/// Responses the data transfer fail.
	/// </summary>
	/// <param name='message'>
	/// Message.
	/// </param>
	void OnResponseDataTransferFail(SPGResult message)
	{
		
	}
}
