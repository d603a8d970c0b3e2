/*
 * Sends chat requests over the given connection under function ids 2500 to 2502. Every method
 * rewinds the one shared writer and pushes its arguments in order. If the writer then reports
 * invalid, the method returns false without sending; otherwise it returns what Send returns.
 */
namespace __OCF_PROXY__
{
	public class CCli2Chat
	{	
		//.... Static value
		public static ushort __ENUM_FUNCTION_TYPE_RequestChannelList__ = 2500;
		public static ushort __ENUM_FUNCTION_TYPE_RequestEnterChannel__ = 2501;
		public static ushort __ENUM_FUNCTION_TYPE_RequestChatMsg__ = 2502;

		//.... Member value
		private BaseNet _kIf;
		private COut _kOut = new COut();

		//.... Implementation
		public CCli2Chat (BaseNet kNet)
		{
			_kIf = kNet;
		}

		//-------------------------------------------------------------------
		// Function
		//-------------------------------------------------------------------
		public bool RequestChannelList(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestChannelList__, _kOut.ToArray());
		}
		public bool RequestEnterChannel(byte _byServiceType_, int nChannelID)
		{
			_kOut.ResetSeek();
			if(!_kOut.Push(nChannelID).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestEnterChannel__, _kOut.ToArray());
		}
		public bool RequestChatMsg(byte _byServiceType_, int nLenChat, byte[] pchChat)
		{
			_kOut.ResetSeek();
			// The length and the bytes are pushed together as one pair, and the length given is
			// not checked against the array here.
			if(!_kOut.Push(nLenChat, pchChat).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestChatMsg__, _kOut.ToArray());
		}
	}
}
