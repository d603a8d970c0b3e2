/*
 * Decodes match-server packets with ids 2450 to 2455 and hands the decoded fields to the
 * connection object. SetStubInfo must load the received buffer before StubDispatch runs.
 * StubDispatch pops the protocol id, records it for Protocol, and calls the handler registered for
 * it. Each handler pops fields in a fixed order and returns false without forwarding if any pop
 * leaves the reader invalid.
 */
using System;
using System.Collections.Generic;

namespace __OCF_STUB__
{
	public class CMatch2Cli
	{	
		//.... Static value
		public static ushort __ENUM_FUNCTION_TYPE_ResponseMatchPlayStatus__ = 2450;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseChangeTactics__ = 2451;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyChangeTactics__ = 2452;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseSkipWtMatch__ = 2453;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyEndMatch__ = 2454;
		public static ushort __ENUM_FUNCTION_TYPE_NotifyEndMatch2__ = 2455;
		public static ushort __END__ = 2456;

		//.... Member value
		private BaseNet _kIf;
		/// <summary>
		/// Written by every StubDispatch, including ones that then fail the range or lookup check,
		/// so Protocol gives the last id read.
		/// </summary>
		private ushort _ushProtocol;
		/// <summary>
		/// Keyed by uint while the ids are ushort, so the values widen implicitly on both Add and
		/// lookup.
		/// </summary>
		private Dictionary<uint, Func<CIn,bool>> _dicFunction = new Dictionary<uint, Func<CIn,bool>>();
		private CIn _kIn = new CIn();


		//.... Implementation
		public CMatch2Cli (BaseNet kNet)
		{
			_kIf = kNet;
			InitFunction();
		}

		public ushort Protocol { get { return _ushProtocol; } }

		/// <summary>
		/// Returns -2 when the id cannot be read, -3 for 2456 and above, and -4 for an unregistered
		/// id such as 2449. It returns 1 when the handler succeeds and -1 when it fails.
		/// </summary>
		public int StubDispatch()
		{
			if(!_kIn.Pop(out _ushProtocol).IsValid())
			{
				return -2; // Invalid packet
			}
			
			if(_ushProtocol >= __END__)
			{
				return -3;
			}
			
			if(!_dicFunction.ContainsKey(_ushProtocol))
			{
				return -4;
			}
			
			return _dicFunction[_ushProtocol](_kIn)?1:-1;
		}
		
		public void SetStubInfo(byte[] abRcvBuff)
		{
			_kIn.SetBuffer(abRcvBuff);
		}
		
		//-------------------------------------------------------------------
		// Function
		//-------------------------------------------------------------------
		public bool ResponseMatchPlayStatus(CIn kIn)
		{
			// Logs on every call, before the payload is read.
			Debug2.Log(string.Format("[ResponseMatchPlayStatus]"));
			int nServerId;
			int nGamesID;
			int nScheduleID;
			int nMatchTime;
			int nMatchElapsedTime;
			int nLenId;
			byte[] pchId;
			byte byTactics;
			byte byWtLeft;

			// Five ints, an ID pair, then two single bytes: byTactics and byWtLeft.
			if(!kIn.Pop(out nServerId).Pop(out nGamesID).Pop(out nScheduleID).Pop(out nMatchTime).Pop(out nMatchElapsedTime).Pop(out nLenId, out pchId).Pop(out byTactics).Pop(out byWtLeft).IsValid())
				return false;

			return _kIf.ResponseMatchPlayStatus(nServerId, nGamesID, nScheduleID, nMatchTime, nMatchElapsedTime, nLenId, pchId, byTactics, byWtLeft);
		}
		public bool ResponseChangeTactics(CIn kIn)
		{
			int nServerId;
			int nGamesID;
			int nScheduleID;
			int nMatchTime;
			int nClientFrameCount;
			int nServerFrameCount;
			int nClientFrameCounter;
			byte byTactics;
			int nSize;
			byte[] pcBuffers;
			int nSqBoxSize;
			byte[] pcSqBox;
			int nRequestClientTime;

			// Seven ints, the tactics byte, two buffer pairs, then nRequestClientTime last.
			if(!kIn.Pop(out nServerId).Pop(out nGamesID).Pop(out nScheduleID).Pop(out nMatchTime).Pop(out nClientFrameCount).Pop(out nServerFrameCount).Pop(out nClientFrameCounter).Pop(out byTactics).Pop(out nSize, out pcBuffers).Pop(out nSqBoxSize, out pcSqBox).Pop(out nRequestClientTime).IsValid())
				return false;

			return _kIf.ResponseChangeTactics(nServerId, nGamesID, nScheduleID, nMatchTime, nClientFrameCount, nServerFrameCount, nClientFrameCounter, byTactics, nSize, pcBuffers, nSqBoxSize, pcSqBox, nRequestClientTime);
		}
		public bool NotifyChangeTactics(CIn kIn)
		{
			int nServerId;
			int nGamesID;
			int nScheduleID;
			int nMatchTime;
			int nClientFrameCount;
			int nServerFrameCount;
			int nClientFrameCounter;
			byte byTactics;
			int nSize;
			byte[] pcBuffers;
			int nSqBoxSize;
			byte[] pcSqBox;

			// Same layout as ResponseChangeTactics minus the trailing nRequestClientTime, so
			// packets of the two kinds are not interchangeable.
			if(!kIn.Pop(out nServerId).Pop(out nGamesID).Pop(out nScheduleID).Pop(out nMatchTime).Pop(out nClientFrameCount).Pop(out nServerFrameCount).Pop(out nClientFrameCounter).Pop(out byTactics).Pop(out nSize, out pcBuffers).Pop(out nSqBoxSize, out pcSqBox).IsValid())
				return false;

			return _kIf.NotifyChangeTactics(nServerId, nGamesID, nScheduleID, nMatchTime, nClientFrameCount, nServerFrameCount, nClientFrameCounter, byTactics, nSize, pcBuffers, nSqBoxSize, pcSqBox);
		}
		public bool ResponseSkipWtMatch(CIn kIn)
		{
			int nServerId;
			int nGamesId;
			int nScheduleId;

			// Pops the same three IDs that RequestSkipWtMatch in CCli2Match pushes.
			if(!kIn.Pop(out nServerId).Pop(out nGamesId).Pop(out nScheduleId).IsValid())
				return false;

			return _kIf.ResponseSkipWtMatch(nServerId, nGamesId, nScheduleId);
		}
		public bool NotifyEndMatch(CIn kIn)
		{
			int nGamesID;
			int nScheduleID;
			int nSqResultSize;
			byte[] pcSqResult;

			if(!kIn.Pop(out nGamesID).Pop(out nScheduleID).Pop(out nSqResultSize, out pcSqResult).IsValid())
				return false;

			return _kIf.NotifyEndMatch(nGamesID, nScheduleID, nSqResultSize, pcSqResult);
		}
		public bool NotifyEndMatch2(CIn kIn)
		{
			int nGamesID;
			int nScheduleID;
			int nSqResultSize;
			byte[] pcSqResult;

			// Same layout as NotifyEndMatch, and only the connection method called differs.
			if(!kIn.Pop(out nGamesID).Pop(out nScheduleID).Pop(out nSqResultSize, out pcSqResult).IsValid())
				return false;

			return _kIf.NotifyEndMatch2(nGamesID, nScheduleID, nSqResultSize, pcSqResult);
		}
		/// <summary>
		/// Called once from the constructor. Dictionary.Add throws on a repeated key, so each id
		/// can appear only once.
		/// </summary>
		private void InitFunction()
		{
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseMatchPlayStatus__, ResponseMatchPlayStatus);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseChangeTactics__, ResponseChangeTactics);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyChangeTactics__, NotifyChangeTactics);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseSkipWtMatch__, ResponseSkipWtMatch);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyEndMatch__, NotifyEndMatch);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_NotifyEndMatch2__, NotifyEndMatch2);
		}
	}
}
