/*
 * Forwards a successful channel entry to Chatting; a nonzero result returns false and notifies
 * nothing.
 */
using UnityEngine;

public partial class LoginNet : BaseNet
{

	public override bool ResponseEnterChannel(int lResult, int nChannelID )
	{
		if(lResult != 0)
			return false;
		
		// 채팅 채널 설정
		if (Chatting._this != null)
			Chatting._this.ResponseEnterChannel (nChannelID);
		
		return true;
	}
}
