using UnityEngine;

/// <summary>
/// Notice helper on the "--GameMISC--" object: asks the message service for the letter-box count,
/// whose reply (LoginNet.ResponseLetterBoxCount) sets the letter badge.
/// </summary>
public class InitNoti : MonoBehaviour
{
	public void GetMailCount()
	{
		if (null != BaseScene._loginNet)
			BaseScene._loginNet._kProxyMessage.RequestLetterBoxCount(Defines.E_SERVICE.MESSAGE);
	}
}
