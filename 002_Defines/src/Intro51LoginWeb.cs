/*
 * Runs the web login step of the intro. Visible records the intro scene and can open the web login
 * page. The OnResponse handlers parse the server reply. On success they store the credentials in
 * PlayerPrefs or SharedData, call Close, and then call Connect on the recorded intro. On failure
 * they show an auth-failure toast and reset the login data. ResponseRegister stores a newly issued
 * ID and token and sends a login request through the login proxy. The static _intro is shared by
 * all handlers, so Visible has to run before any success reply arrives.
 */
using System;

using UnityEngine;
using System.Text;
using SpotGamer;

public class Intro51LoginWeb
{
	/// <summary>
	/// Set by Visible and cleared by the finalizer. The success handlers call Connect on it without
	/// a null check.
	/// </summary>
	static SIntro _intro;

	public Intro51LoginWeb() {}
	/// <summary>
	/// Runs when any instance is garbage collected and clears the shared static for every caller.
	/// </summary>
	~Intro51LoginWeb()
	{
		_intro = null;
	}

	public static void Visible(SIntro intro, bool bOpen = true)
	{
		Debug2.Log("Intro51LoginWeb");

		_intro = intro;

		if(bOpen)
		{
			WebManager.Instance.LoginWeb();
		}
	}

	#region OnResponse
	/// <summary>
	/// A registration reply has the same format as a login reply, so it takes the same path.
	/// </summary>
	public static void OnResponseMemberRegisterSuccess(SPGResult message)
	{
		OnResponseLoginSuccess(message);
	}
	
	/// <summary>
	/// Only ExtraValue is read here; Result is not checked. ExtraValue is split on '|'. Field 0 is
	/// the result code; on success field 1 is the point value, field 2 the ID, field 3 the token
	/// and field 4 the user type. For example, "0|1500|abc|tok|1" sets iGPoint to 1500, ID to
	/// "abc", TOKEN to "tok" and USERTYPE to 1.
	/// </summary>
	public static void OnResponseLoginSuccess(SPGResult message)
	{
		AMisc.Progress(false, true);

		string s = message.Result + " " + message.ExtraValue;

		string[] strs = message.ExtraValue.Split('|');

		int iResult = int.Parse(strs[0]);
		
		if (0 == iResult)
		{
			// 로그인 성공
			SharedData.stTeamInfo.iGPoint = int.Parse(strs[1]);
			PlayerPrefs.SetString("ID", strs[2]);
			PlayerPrefs.SetString("TOKEN", strs[3]);
			// byte.Parse only accepts 0 to 255, and the value is then widened to int for storage.
			PlayerPrefs.SetInt("USERTYPE", byte.Parse(strs[4]));

			// Close resets the intro to S50_LOGIN before Connect is called.
			Close();
			_intro.Connect();
		}
		else
		{
			// 로그인 실패
			BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("AUTH_FAIL")), 3f);
			SIntro.InitLoginData(false);
			// Turns the login button back on so another attempt can be made.
			SIntroDefault scrIntroDefault = GameObject.Find("SIntroDefault").GetComponent<SIntroDefault>();
			if(scrIntroDefault)
			{
				scrIntroDefault.loginButtonActive();
			}
		}
	}

	/// <summary>
	/// Here the result code is in Result. ExtraValue is split only on success, and its first two
	/// fields go to SetGoogleData.
	/// </summary>
	public static void OnResponseGooglePlusLoginSuccess(SPGResult message)
	{
		AMisc.Progress(false, true);

		int iResult = int.Parse(message.Result);
		
		if (0 == iResult)
		{
			string[] strs = message.ExtraValue.Split('|');
			// 로그인 성공
			PlayerPrefs.SetInt("USERTYPE", (int)LoginNet.E_USERTYPE.GOOGLE);
			SharedData.stLoginData.SetGoogleData(strs[0], strs[1]);
			
			Close();
			_intro.Connect();
		}
		else
		{
			// 로그인 실패
			BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("AUTH_FAIL")), 3f);
			SIntro.InitLoginData(false);
		}
	}

	/// <summary>
	/// Same flow as the Google handler, except that ExtraValue carries five fields and the third
	/// one is parsed as an int.
	/// </summary>
	public static void OnResponseFacebookLoginSuccess(SPGResult message)
	{
		AMisc.Progress(false, true);

		int iResult = int.Parse(message.Result);
		
		if (0 == iResult)
		{
			string[] strs = message.ExtraValue.Split('|');
			// 로그인 성공
			SharedData.stLoginData.SetFaceBookData(strs[0], strs[1], int.Parse(strs[2]), strs[3], strs[4]);
			PlayerPrefs.SetInt("USERTYPE", (int)LoginNet.E_USERTYPE.GOOGLE);
			
			Close();
			_intro.Connect();
		}
		else
		{
			// 로그인 실패
			BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("AUTH_FAIL")), 3f);
			SIntro.InitLoginData(false);
		}
	}
	
	/// <summary>
	/// A code of -99 or 0 skips the toast and the login-data reset; any other code shows the auth
	/// failure. In every case the login button is re-enabled and Close runs.
	/// </summary>
	public static void OnResponseLoginFail(SPGResult message)
	{
		string s = message.Result + " " + message.ExtraValue;

		AMisc.Progress(false, true);

		int iResult = int.Parse(message.Result);

		if (-99 == iResult)
		{
		}
		else if (0 != iResult)
		{
			BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("AUTH_FAIL")), 3f);
			SIntro.InitLoginData(false);
		}

		SIntroDefault scrIntroDefault = GameObject.Find("SIntroDefault").GetComponent<SIntroDefault>();
		if(scrIntroDefault)
		{
			scrIntroDefault.loginButtonActive();
		}

		Close();
	}

	#endregion

	/// <summary>
	/// The two length arguments set how many bytes of each buffer are decoded. A token length of
	/// zero or less shows an error toast and returns, after stLoginData has already been cleared.
	/// </summary>
	public static void ResponseRegister(int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken)
	{
		SharedData.stLoginData.Clear();

		string strLoginID = System.Text.Encoding.UTF8.GetString(_pLoginID, 0, _lenLoginID);
		string strLoginToken = System.Text.Encoding.UTF8.GetString(_pLoginToken, 0, _LenToken);

		if (0 >= _LenToken)
		{
			// 아이디 생성 실패
			BaseScene.Toast("ERROR Register", 3f);
			return;
		}

		// 아이디 생성 성공
		
		// 게스트로 로그인
		LoginNet.E_USERTYPE eUserType = (LoginNet.E_USERTYPE)PlayerPrefs.GetInt("USERTYPE");
		// A stored GUEST type saves the pair under ID_GUEST and TOKEN_GUEST; any other type saves
		// it under ID and TOKEN.
		switch (eUserType)
		{
		case LoginNet.E_USERTYPE.GUEST:
			{
				PlayerPrefs.SetString("ID_GUEST", strLoginID);
				PlayerPrefs.SetString("TOKEN_GUEST", strLoginToken);
			}
			break;
		default:
			{
				PlayerPrefs.SetString("ID", strLoginID);
				PlayerPrefs.SetString("TOKEN", strLoginToken);
			}
			break;
		}

		byte[] bytefilter = AMisc.StringToByte(string.Empty);
		byte eMarket = LoginNet.GetMarket();

		string strLocation = SharedData.GetLocationbyLanguage(SharedData.GetCurrLanguage());

		byte[] byteLocation = AMisc.StringToByte(strLocation);
		int iClientVer = SharedData.GetClientVersion2Int();

		// The request passes the full buffer lengths, the user type read above, the market, the
		// location derived from the current language, the client version as an int, and an empty
		// filter.
		BaseScene._loginNet._kProxy.RequestLoginEx(Defines.E_SERVICE.LOGIN, _pLoginID.Length, _pLoginID, _pLoginToken.Length, _pLoginToken, bytefilter.Length, bytefilter, (byte)eUserType, eMarket, iClientVer, 1, byteLocation.Length, byteLocation);
	}

	/// <summary>
	/// Called on both the success and failure paths. It returns the intro to S50_LOGIN when one is
	/// recorded, then hides the progress indicator.
	/// </summary>
	private static void Close()
	{
		if (_intro != null)
		{
			_intro.SetState(SIntro.E_STATE.S50_LOGIN);
		}

		AMisc.Progress(false, true);
	}
}
