/*
 * Encodes login and registration requests and sends them under function ids 1 to 6. Each method
 * rewinds the shared writer and pushes its fields in the order written, which sets the payload
 * layout. It sends only if the writer stays valid and returns false otherwise. Variable-length
 * fields travel as length and byte-array pairs, and the service type byte is passed to Send
 * unchanged.
 */
namespace __OCF_PROXY__
{
	public class CCli2Login
	{	
		//.... Static value
		public static ushort __ENUM_FUNCTION_TYPE_RequestLogin__ = 1;
		public static ushort __ENUM_FUNCTION_TYPE_RequestLoginEx__ = 2;
		public static ushort __ENUM_FUNCTION_TYPE_RequestRegisterGuest__ = 3;
		public static ushort __ENUM_FUNCTION_TYPE_RequestLoginExFroDev__ = 4;
		public static ushort __ENUM_FUNCTION_TYPE_RequestRegisterGoogle__ = 5;
		public static ushort __ENUM_FUNCTION_TYPE_RequestRegisterFaceBook__ = 6;

		//.... Member value
		private BaseNet _kIf;
		/// <summary>
		/// One writer serves every request, so each method's ResetSeek has to come before its
		/// pushes.
		/// </summary>
		private COut _kOut = new COut();

		//.... Implementation
		public CCli2Login (BaseNet kNet)
		{
			_kIf = kNet;
		}

		//-------------------------------------------------------------------
		// Function
		//-------------------------------------------------------------------
		public bool RequestLogin(byte _byServiceType_, int _lenLoginID, byte[] _pLoginID, int _LenPW, byte[] _pLoginPW, int _clientVersion)
		{
			_kOut.ResetSeek();
			// Payload order: the login ID pair, the password pair, then the client version.
			if(!_kOut.Push(_lenLoginID, _pLoginID).Push(_LenPW, _pLoginPW).Push(_clientVersion).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestLogin__, _kOut.ToArray());
		}
		public bool RequestLoginEx(byte _byServiceType_, int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken, int nLenDeviceToken, byte[] pchDeviceToken, byte byUserType, byte byOs, int _clientVersion, int nZoneID, int nLenLocation, byte[] pchLocation)
		{
			_kOut.ResetSeek();
			// Payload order: the login ID, token and device token pairs, user type, OS, client
			// version, zone ID, then the location pair.
			if(!_kOut.Push(_lenLoginID, _pLoginID).Push(_LenToken, _pLoginToken).Push(nLenDeviceToken, pchDeviceToken).Push(byUserType).Push(byOs).Push(_clientVersion).Push(nZoneID).Push(nLenLocation, pchLocation).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestLoginEx__, _kOut.ToArray());
		}
		public bool RequestRegisterGuest(byte _byServiceType_, int nLenDeviceToken, byte[] pchDeviceToken, byte byUserType, byte byOs)
		{
			_kOut.ResetSeek();
			// Only the device token pair, user type and OS are sent, with no login ID.
			if(!_kOut.Push(nLenDeviceToken, pchDeviceToken).Push(byUserType).Push(byOs).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestRegisterGuest__, _kOut.ToArray());
		}
		public bool RequestLoginExFroDev(byte _byServiceType_, int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken, int nLenDeviceToken, byte[] pchDeviceToken, byte byUserType, byte byOs, int _clientVersion, int nZoneID, int nLenLocation, byte[] pchLocation)
		{
			_kOut.ResetSeek();
			// Pushes the same fields in the same order as RequestLoginEx, and only the function id
			// differs: 4 instead of 2.
			if(!_kOut.Push(_lenLoginID, _pLoginID).Push(_LenToken, _pLoginToken).Push(nLenDeviceToken, pchDeviceToken).Push(byUserType).Push(byOs).Push(_clientVersion).Push(nZoneID).Push(nLenLocation, pchLocation).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestLoginExFroDev__, _kOut.ToArray());
		}
		public bool RequestRegisterGoogle(byte _byServiceType_, int nLenDeviceToken, byte[] pchDeviceToken, int _lenEmail, byte[] _pEmail, byte byUserType, byte byOs, int nZoneID, int nLenLocation, byte[] pchLocation)
		{
			_kOut.ResetSeek();
			// Like guest registration, but with an email pair after the device token and a zone ID
			// and location pair at the end.
			if(!_kOut.Push(nLenDeviceToken, pchDeviceToken).Push(_lenEmail, _pEmail).Push(byUserType).Push(byOs).Push(nZoneID).Push(nLenLocation, pchLocation).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestRegisterGoogle__, _kOut.ToArray());
		}
		public bool RequestRegisterFaceBook(byte _byServiceType_, int nLenDeviceToken, byte[] pchDeviceToken, int _lenFBID, byte[] _pFBID, int _lenEmail, byte[] _pEmail, int _lenName, byte[] _pName, byte byGender, int _lenUseImg, byte[] _pUseImg, byte byUserType, byte byOs, int nZoneID, int nLenLocation, byte[] pchLocation)
		{
			_kOut.ResetSeek();
			// Fields in order: device token, _pFBID, email and name pairs, byGender, the _pUseImg
			// pair, user type, OS, zone ID, then the location pair.
			if(!_kOut.Push(nLenDeviceToken, pchDeviceToken).Push(_lenFBID, _pFBID).Push(_lenEmail, _pEmail).Push(_lenName, _pName).Push(byGender).Push(_lenUseImg, _pUseImg).Push(byUserType).Push(byOs).Push(nZoneID).Push(nLenLocation, pchLocation).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestRegisterFaceBook__, _kOut.ToArray());
		}
	}
}
