/*
 * Starts a guest login: records the intro scene, sets login type 2 and USERTYPE to guest, and then
 * calls Connect on the intro immediately.
 */
using UnityEngine;
using SpotGamer;

public class Intro52LoginGuest
{
	static SIntro _intro;
	
	public static LoginNet _guestNet;

	public static void Visible(SIntro intro)
	{
		Debug2.Log("Intro52LoginGuest");
		
		_intro = intro;

		SharedData.stLoginData.iLoginType = 2;			// 게스트로 로그인
		
		PlayerPrefs.SetInt("USERTYPE", (int)LoginNet.E_USERTYPE.GUEST);
		
		_intro.Connect();
	}

	~Intro52LoginGuest()
	{
		_intro = null;
		_guestNet = null;
	}
}
