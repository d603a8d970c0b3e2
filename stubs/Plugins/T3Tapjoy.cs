// Stand-in for the game's Tapjoy wrapper: not connected; a balance check answers no bonus (0), content requests fail.
using System;

public class T3Tapjoy
{
	public enum TYPE
	{
		TPYE_VIDEO,
		TPYE_OFFERWALL,
	}

	static T3Tapjoy _instance;

	public static event Action<bool, int> onBonusEvent;
	public static event Action<bool, int> onBonusEndEvent;
	public static event Action onReceiveSuccessEvent;
	public static event Action onReceiveFailedEvent;

	public bool bConnect;

	public static T3Tapjoy _Instance
	{
		get
		{
			if (_instance == null) _instance = new T3Tapjoy();
			return _instance;
		}
	}

	public void Init()
	{
	}

	public void GetCurrencyBalance()
	{
		if (onBonusEvent != null) onBonusEvent(false, 0);
	}

	public void SpendCurrency()
	{
		if (onBonusEndEvent != null) onBonusEndEvent(false, 0);
	}

	public void RequestContent(TYPE eType)
	{
		if (onReceiveFailedEvent != null) onReceiveFailedEvent();
	}
}
