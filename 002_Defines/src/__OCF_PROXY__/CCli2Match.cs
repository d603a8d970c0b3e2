/*
 * Sends match requests under function ids 2400 to 2402. Each one rewinds the shared writer, pushes
 * its arguments in order, and returns false without sending when the writer is invalid.
 */
namespace __OCF_PROXY__
{
	public class CCli2Match
	{	
		//.... Static value
		public static ushort __ENUM_FUNCTION_TYPE_RequestMatchPlayStatus__ = 2400;
		public static ushort __ENUM_FUNCTION_TYPE_RequestChangeTactics__ = 2401;
		public static ushort __ENUM_FUNCTION_TYPE_RequestSkipWtMatch__ = 2402;

		//.... Member value
		private BaseNet _kIf;
		private COut _kOut = new COut();

		//.... Implementation
		public CCli2Match (BaseNet kNet)
		{
			_kIf = kNet;
		}

		//-------------------------------------------------------------------
		// Function
		//-------------------------------------------------------------------
		public bool RequestMatchPlayStatus(byte _byServiceType_, int nServerId, int nGamesID, int nScheduleID, int nClientTime)
		{
			_kOut.ResetSeek();
			// Four ints only: the server, games and schedule IDs, then the client time.
			if(!_kOut.Push(nServerId).Push(nGamesID).Push(nScheduleID).Push(nClientTime).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestMatchPlayStatus__, _kOut.ToArray());
		}
		public bool RequestChangeTactics(byte _byServiceType_, int nServerId, int nGamesID, int nScheduleID, int nClientTime, int nClientFrameCount, int nSize, byte[] pcBuffers, int nSqBoxSize, byte[] pcSqBox)
		{
			_kOut.ResetSeek();
			// The five ints come first, then the two buffers as length pairs. CMatch2Cli's
			// ResponseChangeTactics pops the same two pairs near the end of its payload.
			if(!_kOut.Push(nServerId).Push(nGamesID).Push(nScheduleID).Push(nClientTime).Push(nClientFrameCount).Push(nSize, pcBuffers).Push(nSqBoxSize, pcSqBox).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestChangeTactics__, _kOut.ToArray());
		}
		public bool RequestSkipWtMatch(byte _byServiceType_, int nServerId, int nGamesId, int nScheduleId)
		{
			_kOut.ResetSeek();
			// The same first three ints as the other requests, without the client time.
			if(!_kOut.Push(nServerId).Push(nGamesId).Push(nScheduleId).IsValid())
				return false;

			return _kIf.Send(_byServiceType_, __ENUM_FUNCTION_TYPE_RequestSkipWtMatch__, _kOut.ToArray());
		}
	}
}
