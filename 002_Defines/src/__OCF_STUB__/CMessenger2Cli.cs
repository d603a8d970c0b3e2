/*
 * Decodes messenger-server packets. Only id 2100 has a handler, which forwards the server ID and
 * chat bytes to the connection object.
 */
using System;
using System.Collections.Generic;

namespace __OCF_STUB__
{
	public class CMessenger2Cli
	{	
		//.... Static value
		public static ushort __ENUM_FUNCTION_TYPE_ResponseFrontBoard__ = 2100;
		public static ushort __END__ = 2101;

		//.... Member value
		private BaseNet _kIf;
		private ushort _ushProtocol;
		private Dictionary<uint, Func<CIn,bool>> _dicFunction = new Dictionary<uint, Func<CIn,bool>>();
		/// <summary>
		/// One reader is reused for every packet and refilled by SetStubInfo.
		/// </summary>
		private CIn _kIn = new CIn();


		//.... Implementation
		public CMessenger2Cli (BaseNet kNet)
		{
			_kIf = kNet;
			InitFunction();
		}

		public ushort Protocol { get { return _ushProtocol; } }

		/// <summary>
		/// Since __END__ is 2101, any id below 2100 passes the range check but fails the lookup and
		/// returns -4, while 2101 and above return -3.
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
		public bool ResponseFrontBoard(CIn kIn)
		{
			int nServerId;
			int nLenChat;
			byte[] pchChat;

			// The server ID int comes before the chat length and byte-array pair.
			if(!kIn.Pop(out nServerId).Pop(out nLenChat, out pchChat).IsValid())
				return false;

			return _kIf.ResponseFrontBoard(nServerId, nLenChat, pchChat);
		}
		private void InitFunction()
		{
			_dicFunction.Add(__ENUM_FUNCTION_TYPE_ResponseFrontBoard__, ResponseFrontBoard);
		}
	}
}
