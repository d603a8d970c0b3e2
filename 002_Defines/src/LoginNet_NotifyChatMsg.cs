/*
 * Decodes a chat message made of two length-prefixed strings, the user first and then the text,
 * and passes it to Chatting; an empty buffer returns false.
 */
using UnityEngine;

public partial class LoginNet : BaseNet
{
	public override bool NotifyChatMsg(int nLenChatMsg, byte[] pchChatMsg)
	{
		if (nLenChatMsg <= 0)
			return false;
		
		CIn cIn = _cIn;
		cIn.SetBuffer(pchChatMsg);
		
		int strbuff = cIn.ReadInt();
		string strUser = cIn.ReadString(strbuff);
		
		strbuff = cIn.ReadInt();
		string strMsg = cIn.ReadString(strbuff);

		// With no Chatting instance, the decoded message is dropped.
		if (Chatting._this != null)
			Chatting._this.NotifyChatMsg ( strUser, strMsg);
		
		return true;
	}
}
