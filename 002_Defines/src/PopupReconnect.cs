/// <summary>
/// Builds a reconnect popup whose button opens a new login socket, and keeps the popup that did so
/// in a static field so that Close can hide it later. InstantiatePrefab fills the text from network
/// messages and sets the button tag that OnTouchUp matches. Touching the button connects, shows
/// progress and hides the popup. Close stops progress and hides the stored popup.
/// </summary>
public class PopupReconnect : T3Popup
{
	public static PopupReconnect	_this;
	
	
	
	public static T3Popup	InstantiatePrefab(UnityEngine.GameObject goParent, T3Popup.E_TYPE eType)
	{
		T3Popup kPopup = T3Popup.InstantiatePrefab(goParent, eType, "PopupReconnect", false);
		kPopup.name = "PopupReconnect";
		kPopup.SetText(StringData.dicNetworkMsg[31].GetDesc(), StringData.dicNetworkMsg[32].GetDesc());
		kPopup.SetButtonTag(11302, 0);
		// Keeps x and y and moves the popup 20 units lower on z than the prefab's position.
		kPopup.transform.localPosition = new UnityEngine.Vector3(kPopup.transform.localPosition.x, kPopup.transform.localPosition.y, (kPopup.transform.localPosition.z - 20));
		
		return kPopup;
	}
	
	
	public override void	OnTouchUp(T3BaseButton button, int iTouchIdx, UnityEngine.Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
		case 11302:
			#region	// apply last_login 
			
			// _this is set only once the button is touched, so a Close call before that only stops
			// progress.
			_this		= this;
			
			
			string		host	= T3Lua.GetString("LOGIN_IP");
			host			= AMisc.GetHostIP(host);
			
			
			int		port	= T3Lua.GetInt("LOGIN_PORT");
			Debug2.Log(string.Format(">>>> PopupReconnect >> add:{0}, port{1}", host, port));
			
			// The counter is post-incremented, so each attempt gets its own socket name: a count
			// of 3 gives "login3" and leaves 4.
			SIntro.strSocket	= ("login" + SRoot._iLoginCount++);
			BaseScene._loginNet._socket = ClientSocketManager.Connect(SIntro.strSocket,
				host, port,
				BaseScene._loginNet.OnConnected,
				BaseScene._loginNet.OnDisconnected,
				BaseScene._loginNet.OnReceive);
			
			
			AMisc.Progress(true, true, -1);
			
			
			Invisible(null, string.Empty);
			#endregion
			break;
		}
	}
	
	
	public static void	Close()
	{
		AMisc.Progress(false, true, -1);
		// The cast uses Unity's overloaded comparison, so a destroyed popup also counts as null.
		if (null != (UnityEngine.Object)_this)
		{
			_this.Invisible(null, string.Empty);
		}
	}
}
