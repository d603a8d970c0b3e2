// STLOGIN_DATA.iLoginType: 0 Google, 1 Facebook, 2 guest (SRoot, Intro52LoginGuest).
public enum ACCOUNT_TYPE
{
	GP = 0,
	FB = 1,
}
