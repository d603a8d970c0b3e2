namespace Defines
{
	// Byte-backed: SCup, SFACup and SRound unbox it as byte.
	public enum E_CUP_TYPE : byte
	{
		SYSTEM = 0,
		FA,
	}
}
