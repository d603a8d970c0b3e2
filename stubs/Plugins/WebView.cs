// Stand-in for the SpotGamer web portal SDK: no web page; the server check answers open, terms are accepted, a web login answers one local account, Google sign-in fails, pages open and close at once, a guest transfer succeeds; answers arrive on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SpotGamer
{
	public class WebView
	{
		// The local account of a web login ("result|GP|ID|TOKEN|USERTYPE", user type 5 = LOGIN); the game server stand-in knows it.
		public const string LOCAL_ID = "local1";
		public const string LOCAL_TOKEN = "localtoken1";
		public const string LOGIN_EXTRAVALUE = "0|0|" + LOCAL_ID + "|" + LOCAL_TOKEN + "|5";
		// Result -99 is the sign-in failure the game passes over without a message.
		const string STR_SIGNIN_FAIL = "-99";

		static WebView _instance;
		static Pump _pump;

		public event Action<SPGResult> OnResponseMemberDeleteSuccess;
		public event Action<SPGResult> OnResponseMemberRegisterSuccess;
		public event Action<SPGResult> OnResponseFacebookLoginSuccess;
		public event Action<SPGResult> OnResponseFacebookLoginFail;
		public event Action<SPGResult> OnResponseGooglePlusLoginSuccess;
		public event Action<SPGResult> OnResponseGooglePlusLoginFail;
		public event Action<SPGResult> OnResponseUploadSuccess;
		public event Action<SPGResult> OnResponseUploadFail;

		public GameObject _goReceiver;
		public int _iGameKey;
		public bool _bServer;
		public string _strLanguage;
		public int _iZone;
		public string _strLocation;
		public bool _bDebug;

		List<Action> _listPending = new List<Action>();

		public static WebView instance
		{
			get
			{
				if (_instance == null) _instance = new WebView();
				return _instance;
			}
		}

		public void Init(GameObject goReceiver, int iGameKey, bool bServer, string strLanguage, int iZone, string strLocation, bool bDebug)
		{
			_goReceiver = goReceiver;
			_iGameKey = iGameKey;
			_bServer = bServer;
			_strLanguage = strLanguage;
			_iZone = iZone;
			_strLocation = strLocation;
			_bDebug = bDebug;
		}

		public void CheckInspect(Action<SPGResult> onSuccess, Action<SPGResult> onFail)
		{
			Answer(onSuccess, new SPGResult("0", "0||"));
		}

		public void Agreement(EntityInfo entityInfo, Action<SPGResult> onSuccess, Action<SPGResult> onFail)
		{
			Answer(onSuccess, new SPGResult("0", string.Empty));
		}

		public void Login(Action<SPGResult> onSuccess, Action<SPGResult> onFail)
		{
			Answer(onSuccess, new SPGResult("0", LOGIN_EXTRAVALUE));
		}

		public void GooglePlusDirectLogin()
		{
			Later(delegate
			{
				if (OnResponseGooglePlusLoginFail != null) OnResponseGooglePlusLoginFail(new SPGResult(STR_SIGNIN_FAIL, string.Empty));
			});
		}

		public void GooglePlusSignOut()
		{
		}

		public void GetEventBanner(Action<SPGResult> onSuccess, Action<SPGResult> onFail)
		{
		}

		// A portal page (no page is shown: it opens and is closed at once): its name, or DATATRANSFER for the guest
		// transfer page, which answers that the guest's data went to a portal account.
		public string _strPage;

		public void OpenSpot(EntityInfo entityInfo, Action<SPGResult> onSuccess, Action<SPGResult> onFail)
		{
			OpenPage(entityInfo.PageName);
			Answer(onSuccess, new SPGResult("0", string.Empty));
		}

		public void OpenDataTransfer(EntityInfo entityInfo, Action<SPGResult> onSuccess, Action<SPGResult> onFail)
		{
			OpenPage("DATATRANSFER");
			Answer(onSuccess, new SPGResult("0", string.Empty));
		}

		void OpenPage(string strPage)
		{
			_strPage = strPage;
			Debug.Log("[WebView] page " + strPage);
		}

		void Answer(Action<SPGResult> onAnswer, SPGResult result)
		{
			Later(delegate { onAnswer(result); });
		}

		// Answers come on the next frame, through a hidden object that lives across levels.
		void Later(Action answer)
		{
			_listPending.Add(answer);
			if (!_pump)
			{
				GameObject go = new GameObject("SpotGamerWebView");
				UnityEngine.Object.DontDestroyOnLoad(go);
				_pump = go.AddComponent<Pump>();
			}
		}

		class Pump : MonoBehaviour
		{
			void Update()
			{
				List<Action> listNow = new List<Action>(instance._listPending);
				instance._listPending.Clear();
				foreach (Action answer in listNow)
				{
					answer();
				}
			}
		}
	}
}
