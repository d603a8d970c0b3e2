/*
 * Checks the client's network path end to end. Link joins a LoginNet to a loopback listener, so a
 * test can read the bytes the proxies send and write bytes back that must reach a handler. Frame
 * builds the expected wire bytes: an int32 header and a ushort id, then the payload.
 * ClientSocketManager.Check must be pumped for callbacks and received frames to be handled. Two
 * tests call OnReceive or the stubs directly, with no socket.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The network path as the game joins it: proxy -> BaseNet.Send -> ClientSocket -> server, and
// server -> ClientSocket (cut into frames) -> LoginNet.OnReceive -> stub -> LoginNet handler.
public class NetworkPathTests
{
	// A LoginNet on a real ClientSocket to a listener on 127.0.0.1; the socket is handed to
	// LoginNet as its OnConnected does, without SRoot.
	sealed class Link : IDisposable
	{
		public readonly LoginNet net = new LoginNet();
		public readonly Socket server;
		/// <summary>
		/// Port 0 lets the system pick a free port, which the constructor reads back from
		/// LocalEndpoint.
		/// </summary>
		readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);

		public Link()
		{
			_listener.Start();
			ClientSocketManager.Connect("nettests", "127.0.0.1", ((IPEndPoint)_listener.LocalEndpoint).Port
				, cs => net._socket = cs, cs => { }, net.OnReceive);
			// AcceptSocket blocks until the client's Connect has reached the listener.
			server = _listener.AcceptSocket();
			// Five seconds, so a Read that gets too few bytes fails instead of hanging the test.
			server.ReceiveTimeout = 5000;
			// The connect callback that sets net._socket runs only while Check is pumped, so the
			// Link is not usable until this returns.
			Pump(() => net._socket != null);
		}

		public byte[] Read(int iCount)
		{
			byte[] ab = new byte[iCount];
			// Receive may return fewer bytes than asked, so the loop reads until exactly iCount
			// bytes have arrived.
			for (int i = 0; i < iCount; )
				i += server.Receive(ab, i, iCount - i, SocketFlags.None);
			return ab;
		}

		public void Dispose()
		{
			net.Disconnect();
			// One Check after Disconnect lets the manager act on the disconnect before the server
			// socket and listener close.
			ClientSocketManager.Check();
			server.Close();
			_listener.Stop();
		}
	}

	static void Pump(Func<bool> done)
	{
		// Any Pump fails its test after five seconds; Check runs every 5 ms until then.
		DateTime end = DateTime.UtcNow.AddSeconds(5);
		while (!done())
		{
			Assert.True(DateTime.UtcNow < end, "timed out");
			ClientSocketManager.Check();
			Thread.Sleep(5);
		}
	}

	// int32 service << 24 | size, ushort id, then the payload written by w.
	static byte[] Frame(byte byService, ushort id, Action<BinaryWriter> w, int iSizeDelta = 0)
	{
		MemoryStream body = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(body);
		bw.Write(id);
		w(bw);
		MemoryStream ms = new MemoryStream();
		BinaryWriter fw = new BinaryWriter(ms);
		// The low 24 bits hold the body length, which counts the id. For the login frame this is 2
		// + 4 + 2 + 4 + 1 + 4 = 17, so the header is (43 << 24) | 17. iSizeDelta makes the header
		// lie about the body.
		fw.Write((byService << 24) | ((int)body.Length + iSizeDelta));
		fw.Write(body.ToArray());
		return ms.ToArray();
	}

	// ResponseInvenTicketInfo2 with no tickets: the handler sets the server time and stops.
	static byte[] TicketInfoFrame(int nServerTime, int iSizeDelta = 0)
	{
		return Frame(Defines.E_SERVICE.CACHE, __OCF_STUB__.CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseInvenTicketInfo2__
			, w => { w.Write(1); w.Write(nServerTime); w.Write(nServerTime); w.Write(0); }, iSizeDelta);
	}

	[Fact]
	public void ProxyRequestsReachTheServerAsFrames()
	{
		using (Link link = new Link())
		{
			Assert.True(link.net._kProxy.RequestLogin(Defines.E_SERVICE.LOGIN, 2, new byte[] { 0x61, 0x62 }, 1, new byte[] { 0x70 }, 300));
			Assert.True(link.net._kProxyCache.RequestPushTokenInfo(Defines.E_SERVICE.CACHE, 3, new byte[] { 1, 2, 3 }, 7));

			// Each byte array goes as its int32 count, then the raw bytes, since
			// BinaryWriter.Write(byte[]) adds no prefix.
			byte[] login = Frame(43, 1, w => { w.Write(2); w.Write(new byte[] { 0x61, 0x62 }); w.Write(1); w.Write((byte)0x70); w.Write(300); });
			byte[] token = Frame(42, 1003, w => { w.Write(3); w.Write(new byte[] { 1, 2, 3 }); w.Write((byte)7); });
			// Both requests share one socket, so they must arrive in the order they were sent.
			Assert.Equal(login, link.Read(login.Length));
			Assert.Equal(token, link.Read(token.Length));
		}
	}

	[Fact]
	public void ReplyFrameReachesItsHandlerEvenWhenSplit()
	{
		using (Link link = new Link())
		{
			// The value is reset first, so the Pump below can only pass once this frame's handler
			// has run.
			SharedData.iServerTimeSec = 0;
			byte[] ab = TicketInfoFrame(123456);
			// Pieces end inside the header and inside the body.
			int[] aiCut = { 0, 3, 8, ab.Length };
			for (int i = 1; i < aiCut.Length; i++)
			{
				link.server.Send(ab, aiCut[i - 1], aiCut[i] - aiCut[i - 1], SocketFlags.None);
				Thread.Sleep(20);
				ClientSocketManager.Check();
			}
			Pump(() => SharedData.iServerTimeSec == 123456);
		}
	}

	[Fact]
	public void FrameWhoseLengthDoesNotMatchItsHeaderIsDropped()
	{
		LoginNet net = new LoginNet();
		SharedData.iServerTimeSec = 0;
		// The header claims one byte more than the body, then one byte less; neither frame may
		// reach the handler.
		net.OnReceive(null, TicketInfoFrame(777, 1));
		net.OnReceive(null, TicketInfoFrame(777, -1));
		Assert.Equal(0, SharedData.iServerTimeSec);
		net.OnReceive(null, TicketInfoFrame(777));
		Assert.Equal(777, SharedData.iServerTimeSec);
	}

	[Fact]
	public void UnknownProtocolIdGetsTheStubsErrorValue()
	{
		LoginNet net = new LoginNet();
		Func<ushort, byte[]> id = u => BitConverter.GetBytes(u);

		// Only the two id bytes are given: __END__ gets -3 and an id past it gets -4, on both
		// stubs.
		net._kStubCache.SetStubInfo(id(__OCF_STUB__.CCache2Cli.__END__));
		Assert.Equal(-3, net._kStubCache.StubDispatch());
		net._kStubCache.SetStubInfo(id(1099));
		Assert.Equal(-4, net._kStubCache.StubDispatch());

		net._kStub.SetStubInfo(id(__OCF_STUB__.CLogin2Cli.__END__));
		Assert.Equal(-3, net._kStub.StubDispatch());
		net._kStub.SetStubInfo(id(49));
		Assert.Equal(-4, net._kStub.StubDispatch());
	}
}
