/*
 * Manages one TCP socket that connects asynchronously, queues outgoing byte arrays and tracks a
 * connection state shared with the connect callback thread under _lkCallback. Connect creates the
 * socket, marks it CONNECTING, starts BeginConnect and sets a deadline that IsTimeOut checks. When
 * the attempt ends, ResetConnectCallBack sets READYCONNECT or DISCONNECT, and a later IsConnected
 * call turns READYCONNECT into CONNECTED and runs OnConnected on the caller's thread. Send queues
 * data and flushes it synchronously. Disconnect only sets a flag, while OnDisconnect shuts down,
 * closes and clears the socket.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;


/// <summary>
/// 소켓 처리
/// </summary>
public class BaseSock
{
	/// <summary>
	/// Added to Environment.TickCount in Connect to form the deadline; a connect started at tick
	/// 5000 times out once the tick count reaches 25000.
	/// </summary>
	private	const int		TIMEOUT_CONNECT	=	20000	;	// ms

	public enum eConnStateType
	{
		DISCONNECT,
		CONNECTING,
		CONNECTED,
		/// <summary>
		/// Set by the callback thread on success; IsConnected turns it into CONNECTED and then runs
		/// OnConnected.
		/// </summary>
		READYCONNECT
	}

	public enum eConnType
	{
		IP,
		DNS,
		Cnt
	}

	protected Socket			_Sock			;
	protected string			_strIP			;
	protected int				_iPort			;
	protected Queue<byte[]>		_queSend		;
	protected eConnType			_eConnType		;
	protected eConnStateType	_eState			;
	protected int				_iTimeOut		;
	/// <summary>
	/// Lock shared with ResetConnectCallBack, which runs on another thread; it guards _Sock and
	/// _eState.
	/// </summary>
	protected object			_lkCallback		;
	protected bool				_bDisconnect	;

	public BaseSock()
	{
		_Sock		= null			;
		_strIP		= null			;
		_iPort		= 0				;
		_queSend	= new Queue<byte[]>	()			;
		_eConnType	= eConnType.Cnt	;
		_eState		= eConnStateType.DISCONNECT	;
		_lkCallback	= new object();
	}

	public string
	LocalIP
	{
		get{
			// Throws NullReferenceException when there is no socket, for example before Connect or
			// after OnDisconnect.
			return ((System.Net.IPEndPoint)_Sock.LocalEndPoint).Address.ToString();
		}
	}

	public string
	IP
	{
		get{
			return _strIP;
		}
	}

	public int
	PORT
	{
		get{
			return _iPort;
		}
	}

	public eConnStateType
	STATE
	{
		get{
			return _eState;
		}
	}

	/// <summary>
	/// Besides reporting, this promotes READYCONNECT to CONNECTED once and calls OnConnected
	/// outside the lock, so the hook does not hold up the callback thread.
	/// </summary>
	public bool
	IsConnected()
	{
		Socket	kSock	=	null	;
		bool	bFlag	= false;

		lock(_lkCallback)
		{
			if( _Sock == null )
				return false;

			kSock	= _Sock;

			if( _eState == eConnStateType.READYCONNECT )
			{
				_eState	= eConnStateType.CONNECTED;
				bFlag	= true;
			}
		}

		if( bFlag )
			OnConnected();

		// Uses the copy taken under the lock, since OnDisconnect may set _Sock to null once the
		// lock is released.
		return kSock.Connected;
	}
	
	public virtual void
	Send(byte[] data)
	{
		// If the socket is not connected yet, the data stays queued and goes out with the next
		// Send that finds a connected socket.
		_queSend.Enqueue(data);
		SendToSVR();
	}

	public Socket
	GetSocket()
	{
		return _Sock;
	}

	protected virtual void
	SendToSVR()
	{
		Socket	kSock;
		lock(_lkCallback)
		{
			kSock = _Sock;
		}

		// 	연결 안되어있으면 무시
		if( kSock == null || !kSock.Connected )
			return;

		// A null entry stops the flush; on a send error the exception is logged, Disconnect(1) is
		// called and the remaining entries stay queued.
		while( _queSend.Count > 0 )
		{
			var sendData = _queSend.Dequeue();
			if (sendData == null)
				break;
			try
			{
				kSock.Send(sendData, SocketFlags.None);
			}
			catch(SocketException e)
			{
				Debug2.Log(e.ToString());
				Disconnect(1);
				break;
			}
		}
	}

	public virtual bool
	Connect(string ip, int port)
	{
		Debug2.Log(string.Format("[Patch #7][BaseSock.Connect]"));

		if( _Sock != null )
			Disconnect(2)	;

		_strIP			= ip;
		_iPort			= port;
		var Sock		= new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
		// ip must be a numeric address; Parse throws FormatException otherwise, which the
		// SocketException handler below does not catch.
		IPAddress kIP	= IPAddress.Parse(_strIP);
		IPEndPoint Remote= new IPEndPoint(kIP, _iPort);		// 서버 생성 IP port 바인딩
		lock(_lkCallback)
		{
			_Sock	= Sock					;
			_eState	= eConnStateType.CONNECTING	;
		}
		try
		{
			lock(_lkCallback)
			{
				_Sock	= Sock;
				_eState	= eConnStateType.CONNECTING;
			}
			Sock.BeginConnect(Remote, new AsyncCallback(ResetConnectCallBack), Sock );
			_iTimeOut	= Environment.TickCount + TIMEOUT_CONNECT;
		}
		catch(SocketException e)
		{
			lock(_lkCallback)
			{
				_eState	= eConnStateType.DISCONNECT;
				_Sock	=	null;
			}

			Debug2.Log(string.Format("[Patch #7-2][ex:{0}]", e.ToString()));
			return false;
		}

		return true;
	}

	public virtual void
	Disconnect(int iIdx=0)
	{
		Debug2.Log(string.Format("[Disconnect][Index:{0}]", iIdx));
		// Only records the request; shutting down and closing the socket happen in OnDisconnect.
		_bDisconnect	= true;
	}

	public virtual void
	OnConnected()
	{
	}

	public virtual void
	OnDisconnect()
	{
		lock(_lkCallback)
		{
			if( _Sock != null )
			{
				try
				{
					// State is set first so it reads DISCONNECT even if a later step throws, and
					// _Sock is cleared in every case.
					_eState	= eConnStateType.DISCONNECT;
					_Sock.Shutdown(System.Net.Sockets.SocketShutdown.Both);
					_Sock.Disconnect(true);
					_Sock.Close();
				}
				catch(SocketException ex)
				{
					Debug2.Log("e"+ex.ToString());
				}
			}
			_Sock	= null;
		}
	}

	public virtual void
	OnReceive(byte[] abyData)
	{
		
	}

	public virtual bool
	IsTimeOut()
	{
		// Once the deadline has passed, every call runs Disconnect(4) and returns true.
		if( Environment.TickCount >= _iTimeOut )
		{
			Disconnect(4);
			return true;
		}

		return false;
	}

	private void
	ResetConnectCallBack(IAsyncResult ar)
	{
		// Runs on a thread-pool thread; Connected is checked before EndConnect, and EndConnect
		// rethrows a failed connect, which the catch logs after the state is already DISCONNECT.
		try
		{
			Socket handler = (Socket) ar.AsyncState;

			if(handler.Connected)
			{
				// Turns off Nagle's algorithm so small packets are sent without waiting to be
				// coalesced.
				handler.NoDelay = true;
				lock(_lkCallback)
				{
					_eState	= eConnStateType.READYCONNECT;
				}
			}
			else
			{
				lock(_lkCallback)
				{
					_eState		= eConnStateType.DISCONNECT;
				}
			}


			Debug2.Log(string.Format("[Patch #8][ResetConnectCallBack][State:{0}]", _eState));
			handler.EndConnect(ar);
		}
		catch(Exception e)
		{
			Debug2.Log(string.Format("[Patch #8-1][ex:{0}]", e.ToString()));
		}
	}
}
