/*
 * Decodes message-server packets, ids 1550 to 1555, into calls on the connection object.
 * StubDispatch reads the id from the buffer given to SetStubInfo and rejects ids of 1556 and above
 * or ids without a handler. It then runs the handler, whose field reads must all succeed before
 * the connection method is called.
 */
using System;
using System.Collections.Generic;

namespace __OCF_STUB__
{
	public class CMessage2Cli
	{	
		//.... Static value
		public static ushort __ENUM_FUNCTION_TYPE_ResponseGetInfoTeamLetterBox__ = 1550;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePopLetterTeamLetterBox__ = 1551;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLetterBoxCount__ = 1552;
		public static ushort __ENUM_FUNCTION_TYPE_ResponsePopLetterTeamLetterBox2__ = 1553;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseCoupon__ = 1554;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseGoldenBallBonus__ = 1555;
		public static ushort __END__ = 1556;

		//.... Member value
		private BaseNet _kIf;
		private ushort _ushProtocol;
		private Dictionary<uint, Func<CIn,bool>> _dicFunction = new Dictionary<uint, Func<CIn,bool>>();
		private CIn _kIn = new CIn();


		//.... Implementation
		public CMessage2Cli (BaseNet kNet)
		{
			_kIf = kNet;
			InitFunction();
		}

		public ushort Protocol { get { return _ushProtocol; } }

		/// <summary>
		/// Example: id 1554 runs ResponseCoupon and returns 1 or -1 by its result, 1556 returns -3,
		/// 1549 returns -4, and an unreadable id returns -2.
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
		public bool ResponseGetInfoTeamLetterBox(CIn kIn)
		{
			int nLetterCount;
			byte[] pchLetter;

			// The letter data arrives as one length and byte-array pair, and that length is what
			// is forwarded as nLetterCount.
			if(!kIn.Pop(out nLetterCount, out pchLetter).IsValid())
				return false;

			return _kIf.ResponseGetInfoTeamLetterBox(nLetterCount, pchLetter);
		}
		public bool ResponsePopLetterTeamLetterBox(CIn kIn)
		{
			int LenData;
			byte[] pLetter;

			if(!kIn.Pop(out LenData, out pLetter).IsValid())
				return false;

			return _kIf.ResponsePopLetterTeamLetterBox(LenData, pLetter);
		}
		public bool ResponseLetterBoxCount(CIn kIn)
		{
			int nLetterCount;

			// A single int and no byte data.
			if(!kIn.Pop(out nLetterCount).IsValid())
				return false;

			return _kIf.ResponseLetterBoxCount(nLetterCount);
		}
		public bool ResponsePopLetterTeamLetterBox2(CIn kIn)
		{
			int LenData;
			byte[] pLetter;

			// Same payload as ResponsePopLetterTeamLetterBox, and only the connection method
			// differs.
			if(!kIn.Pop(out LenData, out pLetter).IsValid())
				return false;

			return _kIf.ResponsePopLetterTeamLetterBox2(LenData, pLetter);
		}
		public bool ResponseCoupon(CIn kIn)
		{
			int nLenBonusItem;
			byte[] pcBonusItem;
			int nCouponIndex;

			// The bonus item pair is read before the int coupon index.
			if(!kIn.Pop(out nLenBonusItem, out pcBonusItem).Pop(out nCouponIndex).IsValid())
				return false;

			return _kIf.ResponseCoupon(nLenBonusItem, pcBonusItem, nCouponIndex);
		}
		public bool ResponseGoldenBallBonus(CIn kIn)
		{
			int nResult;
			int nGamesID;
			int nScheduleID;
			int nGoldenBallBonus;

			// Four ints in order: result, games ID, schedule ID, then nGoldenBallBonus.
			if(!kIn.Pop(out nResult).Pop(out nGamesID).Pop(out nScheduleID).Pop(out nGoldenBallBonus).IsValid())
				return false;

			return _kIf.ResponseGoldenBallBonus(nResult, nGamesID, nScheduleID, nGoldenBallBonus);
		}
		/// <summary>
		/// Six entries, one per id from 1550 to 1555. An id left out here would make StubDispatch
		/// return -4.
		/// </summary>
		private void InitFunction()
		{
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseGetInfoTeamLetterBox__, ResponseGetInfoTeamLetterBox);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePopLetterTeamLetterBox__, ResponsePopLetterTeamLetterBox);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLetterBoxCount__, ResponseLetterBoxCount);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponsePopLetterTeamLetterBox2__, ResponsePopLetterTeamLetterBox2);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseCoupon__, ResponseCoupon);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseGoldenBallBonus__, ResponseGoldenBallBonus);
		}
	}
}
