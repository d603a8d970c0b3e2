/*
 * A TCP server that listens on every IPv4 address and keeps one ClientInfoData per accepted
 * client. It passes each received chunk to delegateOnReceive without saying who sent it. Accept,
 * receive and send each run as asynchronous loops whose callbacks can run on other threads, so the
 * client list is changed only under _clientInfoLock. SendToAllClients broadcasts to a snapshot of
 * the list. A client that closes or fails a receive or send goes through _RemoveClient, and
 * Shutdown closes every client before the listener.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

namespace RalneRia
{
    internal class AsyncSocketServer
    {
        Socket _socketServer;
        List< ClientInfoData > _clientInfoList = new List< ClientInfoData >();
        /// <summary>
        /// Guards _clientInfoList, which accept, receive and send callbacks change from other
        /// threads.
        /// </summary>
        readonly object _clientInfoLock = new object();

        public Action<byte[]> delegateOnReceive { get; set; }
        public Action<string> delegateOnSystemLog { get; set; }
        public Action<NetworkEventType> delegateOnNetworkEvent { get; set; }
     
        public int connectPort { get; private set; }
        public int maxConncetCount { get; private set; }

        public AsyncSocketServer()
        {
            connectPort = 27889;
            maxConncetCount = 10;
        }

        /// <summary>
        /// _maxConnection is the listen backlog, the queue of connections not yet accepted; it does
        /// not cap how many clients stay connected. Returns false if bind or listen fails, for
        /// example when the port is in use, but START_SERVER has already been raised by then.
        /// </summary>
        public bool StartServer( int _connectPort = 27889, int _maxConnection = 10 )
        {
            connectPort		    = _connectPort;
            maxConncetCount     = _maxConnection;

            try
            {
                if( delegateOnSystemLog != null )
                {
                    delegateOnSystemLog( string.Format( "Start Host" ) );
                }
                if( delegateOnNetworkEvent != null )
                {
                    delegateOnNetworkEvent( NetworkEventType.START_SERVER );
                }
                // An existing listener object is reused rather than replaced.
                if( _socketServer == null )
                {
                    _socketServer       = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }

                var localEndPoint       = new IPEndPoint(IPAddress.Any, connectPort);
                _socketServer.Bind(localEndPoint);
                _socketServer.Listen(maxConncetCount);
			    _socketServer.BeginAccept(new AsyncCallback(_AcceptCallback), _socketServer);
            }
		    catch( Exception exception )
		    {
				Debug.LogException( exception );
			    return false;
		    }
            return true;
        }

        /// <summary>
        /// Closes the clients under the lock and clears the list; their pending receives then end
        /// with ObjectDisposedException, which _ReceiveCallback ignores.
        /// </summary>
        public void Shutdown()
        {
            lock( _clientInfoLock )
            {
            foreach( var iter_clientInfo in _clientInfoList ) 
            {
                if( iter_clientInfo.socket != null ) 
                {
                    try
                    {
                        iter_clientInfo.socket.Shutdown( SocketShutdown.Both );
                    }
                    catch( Exception exception )
                    {
                        Debug.LogException( exception );
                    }
                    iter_clientInfo.socket.Close();
                }
            }
            _clientInfoList.Clear();
            }

            if( _socketServer != null )
            {
                try
                {
                    // A listening socket is not connected, so this normally goes straight to
                    // Close. Closing the listener makes the pending accept fail in EndAccept,
                    // which ends the accept loop.
                    if( _socketServer.Connected )
                    {
                        _socketServer.Shutdown( SocketShutdown.Both );
                    }
                }
                catch( SocketException exception )
                {
                    Debug.LogException( exception );
                }
                _socketServer.Close();
                _socketServer = null;

                if( delegateOnSystemLog != null )
                {
                    delegateOnSystemLog( string.Format( "Shutdown Host" ) );
                }
           }
            // Raised even when there was no listener to close.
            _ProcessNetworkEvent( NetworkEventType.SHOUT_DOWN_SERVER );
        }

	    /// <summary>
	    /// True before StartServer and after Shutdown, since both leave the listener null.
	    /// </summary>
	    public bool IsShutdown()
	    {
		    return ( null == _socketServer );
	    }

        private void _AcceptCallback( System.IAsyncResult _asyncResult )
        {
            var listenerSocket      = ( Socket )_asyncResult.AsyncState;
            if( listenerSocket != null )
            {
                Socket socketAccept;
                try
                {
                    // Throws once the listener is closed; returning here without re-arming is how
                    // the accept loop stops.
                    socketAccept    = listenerSocket.EndAccept(_asyncResult);
                }
                catch( Exception )
                {
                    return;
                }
                if( socketAccept != null )
                {   
                    var clientInfo	                = new ClientInfoData();
                    clientInfo.socket	            = socketAccept;
                    // Added before its receive loop starts, so a disconnect seen in
                    // _ReceiveCallback always finds the client in the list.
                    lock( _clientInfoLock )
                    {
                        _clientInfoList.Add( clientInfo );
                    }

                    _ProcessNetworkEvent( NetworkEventType.COMPLETE_ACCEPT_CLIENT );

                    socketAccept.BeginReceive(
                        clientInfo.byteArray, 0, clientInfo.byteArray.Length, 
                        SocketFlags.None,
					    new AsyncCallback( _ReceiveCallback ), clientInfo
                        );

                    if( delegateOnSystemLog != null )
                    {
                        var remoteEndPoint      = clientInfo.socket.RemoteEndPoint as IPEndPoint;
                        var endpointInfo        = string.Empty;
                        if( remoteEndPoint != null ) 
                        {
                            endpointInfo        = string.Format( "{0}:{1}", remoteEndPoint.Address, remoteEndPoint.Port );
                        }
                        delegateOnSystemLog( string.Format( "Accept Client {0}", endpointInfo ) );
                    }
                }
                // Arms the next accept on the listener, passing the _socketServer field as state
                // for the next callback to cast back.
                listenerSocket.BeginAccept( new AsyncCallback( _AcceptCallback ), _socketServer );
            }
        }

        private void _ReceiveCallback( System.IAsyncResult _asyncResult )
        {
            var clientInfo      = _asyncResult.AsyncState as ClientInfoData;
            if( clientInfo != null )
			{
				int receiveSize;
				try
				{
					// If Shutdown or _RemoveClient already closed this socket, this throws
					// ObjectDisposedException and the callback just returns. A SocketException
					// counts as a zero-byte read, which removes the client.
					receiveSize	= clientInfo.socket.EndReceive(_asyncResult);
				}
				catch( ObjectDisposedException )
				{
					return;
				}
				catch( SocketException exception )
				{
					Debug.LogException( exception );
					receiveSize = 0;
				}
				if( receiveSize > 0 )
				{
                    // A copy of just the receiveSize bytes goes out, without saying which client
                    // sent it.
                    var receivedByteArray = new byte[receiveSize];
                    Array.Copy( clientInfo.byteArray, receivedByteArray, receiveSize );
                    OnReceive( receivedByteArray );

					clientInfo.socket.BeginReceive(
                            clientInfo.byteArray, 0, clientInfo.byteArray.Length, 
                            SocketFlags.None, 
                            new AsyncCallback( _ReceiveCallback ), clientInfo
                            );
				}
				else
				{
					_RemoveClient( clientInfo );
				}
			}
        }

        public void OnReceive( byte[] byteArray_ )
        {
            if( delegateOnReceive != null )
            {
                delegateOnReceive( byteArray_ );
            }
        }

        /// <summary>
        /// Copies the list under the lock and sends outside it, so callbacks that add or remove
        /// clients never change the list being walked. Each client gets the first _size bytes.
        /// </summary>
        public void SendToAllClients( byte[] byteArray_, int _size )
        {
            try
            {
                List< ClientInfoData > clientInfoList;
                lock( _clientInfoLock )
                {
                    clientInfoList = new List< ClientInfoData >( _clientInfoList );
                }
                foreach( var iter_clientInfo in clientInfoList )
                {
                    iter_clientInfo.socket.BeginSend( byteArray_, 0, _size, 
                        SocketFlags.None, 
                        new AsyncCallback( _SendCallback ), iter_clientInfo
                        );
                }
			}
			catch( Exception exception )
			{
				Debug.LogException( exception );
			}
        }

        private void _SendCallback( System.IAsyncResult _asyncResult )
        {
            var clientInfo      = _asyncResult.AsyncState as ClientInfoData;
            if( clientInfo != null ) 
            {
                int sendSize;
                try
                {
                    sendSize    = clientInfo.socket.EndSend(_asyncResult);
                }
                catch( ObjectDisposedException )
                {
                    return;
                }
                catch( SocketException exception )
                {
                    Debug.LogException( exception );
                    sendSize = 0;
                }
                // A failed or zero-byte send drops the client, the same as a failed receive.
                if( sendSize <= 0 )
                {
                    _RemoveClient( clientInfo );
                }
            }
        }

        private void _RemoveClient( ClientInfoData _clientInfoData )
        {
            if( _clientInfoData != null ) 
            {
                lock( _clientInfoLock )
                {
                    // False means another callback already removed this client, so the log, the
                    // close and DISCONNECT_CLIENT happen only once per client even when both its
                    // send and its receive fail.
                    if( !_clientInfoList.Remove( _clientInfoData ) )
                    {
                        return;
                    }
                }

                if( delegateOnSystemLog != null )
                {
                    var endpointInfo = string.Empty;
                    // Read before Close, since RemoteEndPoint cannot be read from a closed socket.
                    var remoteEndPoint = _clientInfoData.socket.RemoteEndPoint as IPEndPoint;
                    if( remoteEndPoint != null )
                    {
                        endpointInfo = string.Format( "{0}:{1}", remoteEndPoint.Address, remoteEndPoint.Port );
                    }
                    delegateOnSystemLog( string.Format( "Disconnect Client {0}", endpointInfo ) );
                }

                try
                {
                    _clientInfoData.socket.Shutdown( SocketShutdown.Both );
                }
                catch( Exception exception )
                {
                    Debug.LogException( exception );
                }

                _clientInfoData.socket.Close();

                _ProcessNetworkEvent( NetworkEventType.DISCONNECT_CLIENT );
            }
        }

        void _ProcessNetworkEvent( NetworkEventType _eventType )
        {
            if( delegateOnNetworkEvent != null )
            {
                delegateOnNetworkEvent( _eventType );
            }
        }
    }
}
