/// <summary>
/// cs BaseProtocol Protocol
/// </summary>
public class BaseProtocol
{
	public const int CODEPAGE	= 949;

	public static class Constants
	{
		public const int OCFEXT_DEFAULT_RECEIVEPAKCETSIZE	=	256	;

		public const int OCF_PACKET_MINHEADSIZE						=		4	;
		/// <summary>
		/// 16777215 is 2^24 − 1, the largest value a 3-byte length field can hold, so the body
		/// limit and the size bitmask both keep lengths to the low 24 bits.
		/// </summary>
		public const int OCF_PACKET_MAXBODYSIZE						=	16777215;
		public const int OCF_PACKET_SIZEBITMASK						=	16777215;

		public const int OCF_PACKET_HEAD_LEN_LENGTH				=		3	;
		public const int OCF_PACKET_HEAD_LEN_SERVICETYPE		=		1	;
		/// <summary>
		/// The service-type byte sits at index 3, right after the three length bytes, which is why
		/// the minimum header is 3 + 1 = 4 bytes.
		/// </summary>
		public const int OCF_PACKET_HEAD_IDX_SERVICETYPE		=		3	;
	}

	public static class ProtocolSize
	{
		public const int BASE_STRING_UNIT_SIZE		=	3	;
		public const int PROTOCOL_NO_SIZE			=	2	;
		public const int	LOGIN_ID			=	96	;
		public const int	LOGIN_PW			=	96	;
		public const int	DATADB_AUTHKEY		=	108	;
	}
}
