/*
 * Sends letter-box and coupon requests under function ids 1500 to 1504. Each method rewinds the
 * shared writer, pushes its arguments, and sends only when the writer stays valid. It returns
 * false otherwise and Send's result on success.
 */
namespace __OCF_PROXY__
{
	public class CCli2Message
	{	
		//.... Static value
		public static ushort __ENUM_FUNCTION_TYPE_RequestGetInfoTeamLetterBox__ = 1500;
		public static ushort __ENUM_FUNCTION_TYPE_RequestPopLetterTeamLetterBox__ = 1501;
		public static ushort __ENUM_FUNCTION_TYPE_RequestLetterBoxCount__ = 1502;
		public static ushort __ENUM_FUNCTION_TYPE_RequestPopLetterTeamLetterBox2__ = 1503;
		public static ushort __ENUM_FUNCTION_TYPE_RequestCoupon__ = 1504;

		//.... Member value
		private BaseNet _kIf;
		private COut _kOut = new COut();

		//.... Implementation
		public CCli2Message (BaseNet kNet)
		{
			_kIf = kNet;
		}

		//-------------------------------------------------------------------
		// Function
		//-------------------------------------------------------------------
		public bool RequestGetInfoTeamLetterBox(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			// Nothing is pushed, but the validity check still runs on the rewound writer.
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestGetInfoTeamLetterBox__, _kOut.ToArray());
		}
		public bool RequestPopLetterTeamLetterBox(byte _byServiceType_, int _LenData, byte[] _pszData)
		{
			_kOut.ResetSeek();
			// The data goes as one length and byte-array pair.
			if(!_kOut.Push(_LenData, _pszData).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestPopLetterTeamLetterBox__, _kOut.ToArray());
		}
		public bool RequestLetterBoxCount(byte _byServiceType_)
		{
			_kOut.ResetSeek();
			// Same pattern with no pushed arguments as RequestGetInfoTeamLetterBox, under id 1502.
			if(!_kOut.IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestLetterBoxCount__, _kOut.ToArray());
		}
		public bool RequestPopLetterTeamLetterBox2(byte _byServiceType_, int _LenData, byte[] _pszData)
		{
			_kOut.ResetSeek();
			// The payload is identical to RequestPopLetterTeamLetterBox, and only the function id
			// differs: 1503 instead of 1501.
			if(!_kOut.Push(_LenData, _pszData).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestPopLetterTeamLetterBox2__, _kOut.ToArray());
		}
		public bool RequestCoupon(byte _byServiceType_, int nLenCouponNumber, byte[] pszCouponNumber)
		{
			_kOut.ResetSeek();
			// The coupon number is a length and byte-array pair, so the caller must already have
			// encoded its text to bytes.
			if(!_kOut.Push(nLenCouponNumber, pszCouponNumber).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestCoupon__, _kOut.ToArray());
		}
	}
}
