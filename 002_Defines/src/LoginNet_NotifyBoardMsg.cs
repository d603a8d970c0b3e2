/*
 * Parses a board message (game ID, game serial, tendency ID, then a length-prefixed user and text)
 * and routes it to the chat window or to the notification queue; it also handles server-connect
 * and board-count notices.
 */
using UnityEngine;

public partial class LoginNet : BaseNet
{
	public override bool NotifyBoardMsg(int nLenBoardMsg, byte[] pchBoardMsg)
	{
		if (nLenBoardMsg <= 0)
			return false;
		
		CIn cIn = _cIn;
		cIn.SetBuffer(pchBoardMsg);
		
		//unsigned_short GameID,
		short nGameId = cIn.ReadShort();
		//unsigned_int GameSID
		int   nGameSid = cIn.ReadInt();
		//unsigned int TendencyID
		int   nTendencyId= cIn.ReadInt();

		//unsigned_int strSize
		int strbuff = cIn.ReadInt();
		//Content strContents
		string strUser = cIn.ReadString(strbuff);
		
		//unsigned_int strSize
		strbuff = cIn.ReadInt();
		//Content strContents
		string strMsg = cIn.ReadString(strbuff);

		// When a chat instance exists, it always receives the message, and the message is also
		// queued as a notice when the chat box is closed; without a chat instance, the message is
		// only queued.
		if(Chatting._this != null)
		{
			Chatting._this.NotifyBoardMsg(strUser, strMsg);
			
			if(!Chatting._this.IsOpenChatBox())
			{
				ChatNotify.AddNotify(new object[2]{strUser, strMsg});
			}
		}
		else
		{
			ChatNotify.AddNotify(new object[2]{strUser, strMsg});
		}
		
		return true;
	}

	/// <summary>
	/// The connected flag is cleared only after an existing Chatting instance has sent request 0;
	/// with no instance it stays set.
	/// </summary>
	public override bool NotifyConnectedServer()
    {
		Chatting._bConnectServer = true;
		if (Chatting._this != null)
		{
			Chatting._this.Request(0, new object[0]);
			Chatting._bConnectServer = false;
		}
		return true;
	}
	
	/// <summary>
	/// The count is ignored.
	/// </summary>
	public override bool NotifyBoardMsgCount(int nCount)
	{
		return true;
	}
	
	
	
	
}
