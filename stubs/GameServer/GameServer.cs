// Stand-in for the game server's network side: accepts the game's socket on 127.0.0.1, cuts frames (int32 service << 24 | size, ushort protocol id, payload) and sends replies framed the same way.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServerStub
{
	public partial class GameServer
	{
		public const int DEFAULT_PORT = 27900;

		public static string DefaultSeedPath
		{
			get { return Path.Combine(AppContext.BaseDirectory, "seed.json"); }
		}

		public State State { get { return _state; } }
		public int Port { get { return _iPort; } }
		// Server time in seconds since 1970 (UTC); a test may set its own clock (the seed's times count from its value at Start).
		public Func<int> Clock = () => (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		public bool Verbose = true;

		private int _iPort;
		private string _strSeedPath;
		private State _state;
		private TcpListener _listener;
		private Thread _threadAccept;
		private List<Connection> _listConnection = new List<Connection>();
		private readonly object _lock = new object();

		public class Connection
		{
			public TcpClient client;
			public NetworkStream stream;
			public Account account;
		}

		public GameServer(int iPort, string strSeedPath)
		{
			_iPort = iPort;
			_strSeedPath = strSeedPath;
			InitHandlers();
		}

		public GameServer(int iPort) : this(iPort, DefaultSeedPath)
		{
		}

		public void Start()
		{
			_state = State.Load(_strSeedPath, Clock());
			_listener = new TcpListener(IPAddress.Loopback, _iPort);
			_listener.Start();
			_threadAccept = new Thread(AcceptLoop);
			_threadAccept.IsBackground = true;
			_threadAccept.Start();
			Log("listening on 127.0.0.1:" + _iPort);
		}

		public void Stop()
		{
			if (_listener != null)
			{
				_listener.Stop();
				_listener = null;
			}
			DropClients();
		}

		// Closes every client connection, as a server going away would.
		public void DropClients()
		{
			List<Connection> list;
			lock (_lock)
			{
				list = new List<Connection>(_listConnection);
				_listConnection.Clear();
			}
			foreach (Connection c in list)
				c.client.Close();
		}

		private void AcceptLoop()
		{
			TcpListener listener = _listener;
			while (true)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				client.NoDelay = true;
				Connection c = new Connection { client = client, stream = client.GetStream() };
				lock (_lock) _listConnection.Add(c);
				Log("client connected");
				Thread thread = new Thread(() => ReceiveLoop(c));
				thread.IsBackground = true;
				thread.Start();
			}
		}

		private void ReceiveLoop(Connection c)
		{
			byte[] abyHeader = new byte[4];
			try
			{
				while (ReadAll(c.stream, abyHeader, 4))
				{
					int iHeader = BitConverter.ToInt32(abyHeader, 0);
					int iSize = iHeader & 0xFFFFFF;
					byte byService = (byte)((uint)iHeader >> 24);
					byte[] abyBody = new byte[iSize];
					if (!ReadAll(c.stream, abyBody, iSize))
						break;
					CIn kIn = new CIn(abyBody);
					ushort usProtocol;
					kIn.Pop(out usProtocol);
					lock (_lock)
						Dispatch(c, byService, usProtocol, kIn);
				}
			}
			catch (Exception e)
			{
				if (!(e is IOException || e is ObjectDisposedException || e is SocketException))
					Log("error: " + e);
			}
			lock (_lock)
			{
				_listConnection.Remove(c);
				// A team that leaves a match it is playing has dropped out of it.
				if (c.account != null && _listMatchPlay.Exists(mp => !mp.bEnded && Array.IndexOf(mp.aTeam, c.account.team) >= 0))
					c.account.iAbnormalState = (int)Defines.E_ABNORMAL_STATE.E_ABNORMAL_STATE_DROPOUT;
			}
			c.client.Close();
			Log("client disconnected");
		}

		private static bool ReadAll(NetworkStream stream, byte[] ab, int iCount)
		{
			int iRead = 0;
			while (iRead < iCount)
			{
				int n = stream.Read(ab, iRead, iCount - iRead);
				if (n <= 0)
					return false;
				iRead += n;
			}
			return true;
		}

		private void Send(Connection c, byte byService, ushort usProtocol, COut kBody)
		{
			byte[] abyBody = kBody.ToArray();
			COut kFrame = new COut(abyBody.Length + 6);
			kFrame.Push((byService << 24) | (2 + abyBody.Length)).Push(usProtocol).Push(abyBody);
			byte[] abyFrame = kFrame.ToArray();
			try
			{
				c.stream.Write(abyFrame, 0, abyFrame.Length);
			}
			catch (Exception)
			{
				c.client.Close();
			}
		}

		private void Log(string str)
		{
			if (Verbose)
				Console.WriteLine("[GameServer] " + str);
		}
	}
}
