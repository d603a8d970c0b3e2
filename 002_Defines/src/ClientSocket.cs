using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// One named connection on BaseSock. A receive thread cuts the stream into whole frames and
/// queues them; Process, run on the main thread by ClientSocketManager.Check, fires the connect
/// and receive delegates, and reports a disconnect so the manager can fire that one.
/// Game frames are an int32 header (service &lt;&lt; 24 | size of what follows) plus that size;
/// after SendForPatch the socket carries patch frames, an int16 total length (itself included)
/// plus the rest.
/// </summary>
public class ClientSocket : BaseSock
{
	public delegate void _delegateConnected(ClientSocket cs);
	public delegate void _delegateDisconnected(ClientSocket cs);
	public delegate void _delegateReceive(ClientSocket cs, byte[] abyData);

	public _delegateConnected		_delConnected;
	public _delegateDisconnected	_delDisconnected;
	public _delegateReceive			_delReceive;

	public COut	cOut	= new COut();
	public CIn	cIn		= new CIn();

	private string			_strName;
	private volatile bool	_bPatch;
	private Queue<byte[]>	_queRecv	= new Queue<byte[]>();
	private object			_lkRecv		= new object();

	public ClientSocket(string strName)
	{
		_strName = strName;
	}

	public string Name
	{
		get { return _strName; }
	}

	/// <summary>
	/// Sends a patch request: int16 total length, destination byte 0, then data. cOut, which the
	/// caller filled, is emptied for the next request.
	/// </summary>
	public void SendForPatch(byte[] data)
	{
		COut kOut = new COut(data.Length + 3);
		kOut.Push((short)(data.Length + 3)).Push((byte)0).Push(data);
		_bPatch = true;
		cOut.ResetSeek();
		Send(kOut.ToArray());
	}

	/// <summary>
	/// Fired once by BaseSock.IsConnected on the main thread; starts the receive thread.
	/// </summary>
	public override void OnConnected()
	{
		Socket kSock = GetSocket();
		Thread th = new Thread(() => ReceiveLoop(kSock));
		th.IsBackground = true;
		th.Start();

		if (_delConnected != null)
			_delConnected(this);
	}

	/// <summary>
	/// Main thread: timeout and failed connect, the connect callback, queued frames in order.
	/// Returns true once the socket is closed, for the manager to drop it and fire the disconnect.
	/// </summary>
	public bool Process()
	{
		if (STATE == eConnStateType.CONNECTING)
			IsTimeOut();
		else if (STATE == eConnStateType.DISCONNECT && !_bDisconnect)
			Disconnect(5);

		IsConnected();

		while (true)
		{
			byte[] abyFrame;
			lock (_lkRecv)
			{
				if (_queRecv.Count == 0)
					break;
				abyFrame = _queRecv.Dequeue();
			}
			if (_delReceive != null)
				_delReceive(this, abyFrame);
		}

		if (!_bDisconnect)
			return false;

		OnDisconnect();
		return true;
	}

	public void FireDisconnected()
	{
		if (_delDisconnected != null)
			_delDisconnected(this);
	}

	private void ReceiveLoop(Socket kSock)
	{
		byte[] abyBuff = new byte[4096];
		MemoryStream kPending = new MemoryStream();
		try
		{
			while (true)
			{
				int iRead = kSock.Receive(abyBuff);
				if (iRead <= 0)
					break;

				kPending.Write(abyBuff, 0, iRead);
				byte[] ab = kPending.GetBuffer();
				int iLen = (int)kPending.Length;
				int iOff = 0;
				while (true)
				{
					int iFrame = FrameLength(ab, iOff, iLen - iOff);
					if (iFrame < 2 || iLen - iOff < iFrame)
						break;
					byte[] abyFrame = new byte[iFrame];
					Buffer.BlockCopy(ab, iOff, abyFrame, 0, iFrame);
					lock (_lkRecv)
					{
						_queRecv.Enqueue(abyFrame);
					}
					iOff += iFrame;
				}

				MemoryStream kRest = new MemoryStream();
				kRest.Write(ab, iOff, iLen - iOff);
				kPending = kRest;
			}
		}
		catch (Exception)
		{
			// A closed socket ends the loop the same way as the server closing it.
		}
		_bDisconnect = true;
	}

	/// <summary>
	/// The whole size of the frame starting at iOff, or 0 while its header is not all here.
	/// </summary>
	private int FrameLength(byte[] ab, int iOff, int iCount)
	{
		if (_bPatch)
		{
			if (iCount < 2)
				return 0;
			Int16 sLen = BitConverter.ToInt16(ab, iOff);
			if (NetEndian.IsBigEndian)
				sLen = NetEndian.SwapInt16(sLen);
			return sLen;
		}

		if (iCount < BaseProtocol.Constants.OCF_PACKET_MINHEADSIZE)
			return 0;
		int iHeader = BitConverter.ToInt32(ab, iOff);
		if (NetEndian.IsBigEndian)
			iHeader = NetEndian.SwapInt32(iHeader);
		return (iHeader & BaseProtocol.Constants.OCF_PACKET_SIZEBITMASK) + BaseProtocol.Constants.OCF_PACKET_MINHEADSIZE;
	}
}
