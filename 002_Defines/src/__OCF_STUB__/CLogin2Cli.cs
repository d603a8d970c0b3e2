/*
 * Decodes login-server packets and forwards them to the connection object. SetStubInfo loads a
 * received buffer. StubDispatch then pops a ushort protocol id and looks up its handler in a table
 * filled by the constructor. The handler pops its fields in a fixed order before calling the
 * matching method on the connection.
 */
using System;
using System.Collections.Generic;

namespace __OCF_STUB__
{
	public class CLogin2Cli
	{	
		//.... Static value
		public static ushort __ENUM_FUNCTION_TYPE_ResponseLogin__ = 50;
		public static ushort __ENUM_FUNCTION_TYPE_DropNotiByLoginServer__ = 51;
		public static ushort __ENUM_FUNCTION_TYPE_ResponseRegister__ = 52;
		public static ushort __END__ = 53;

		//.... Member value
		private BaseNet _kIf;
		private ushort _ushProtocol;
		private Dictionary<uint, Func<CIn,bool>> _dicFunction = new Dictionary<uint, Func<CIn,bool>>();
		private CIn _kIn = new CIn();


		//.... Implementation
		public CLogin2Cli (BaseNet kNet)
		{
			_kIf = kNet;
			InitFunction();
		}

		public ushort Protocol { get { return _ushProtocol; } }

		/// <summary>
		/// Result codes: -2 if the id cannot be read, -3 if it is 53 or more, -4 if no handler is
		/// registered, and otherwise 1 or -1 by the handler's result. For example, id 50 runs
		/// ResponseLogin, while 49 passes the range check but has no entry and gives -4.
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
		public bool ResponseLogin(CIn kIn)
		{
			int result;
			int nLenAccountUID;
			byte[] pAccountUID;

			if(!kIn.Pop(out result).Pop(out nLenAccountUID, out pAccountUID).IsValid())
				return false;

			return _kIf.ResponseLogin(result, nLenAccountUID, pAccountUID);
		}
		public bool DropNotiByLoginServer(CIn kIn)
		{

			// Reads nothing from the buffer, so the packet id alone triggers the call.
			return _kIf.DropNotiByLoginServer();
		}
		public bool ResponseRegister(CIn kIn)
		{
			int result;
			int nLenAccountUID;
			byte[] pAccountUID;
			int nLenRegistNum;
			byte[] pRegistNum;

			if(!kIn.Pop(out result).Pop(out nLenAccountUID, out pAccountUID).Pop(out nLenRegistNum, out pRegistNum).IsValid())
				return false;

			return _kIf.ResponseRegister(result, nLenAccountUID, pAccountUID, nLenRegistNum, pRegistNum);
		}
		private void InitFunction()
		{
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseLogin__, ResponseLogin);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_DropNotiByLoginServer__, DropNotiByLoginServer);
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseRegister__, ResponseRegister);
		}
	}
}
