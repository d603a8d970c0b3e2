/*
 * A TCP client that works only through asynchronous socket calls and reports through three
 * optional delegates: received bytes, log lines and network events. ConnectServer starts a
 * connect. _ConnectCallback finishes it, starts a receive loop and only then stores the socket, so
 * SendToServer does nothing before that point. _ReceiveCallback hands each chunk to
 * delegateOnReceive and re-arms itself until the peer closes or an error occurs, and both of those
 * end in Shutdown. _ProcessNetworkEvent keeps the START/END state that IsShutdown reads.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Net;

namespace RalneRia
{
    internal class AsyncSocketClient
    {
        /// <summary>
        /// Async state passed to the connect and every receive: the socket plus one 4096-byte
        /// buffer that each receive reuses.
        /// </summary>
        class SyncState
        {
            public SyncState()
            {
                socket = null;
                bufferByteArray = new byte[4096];
            }

            public Socket socket { get; set; }
            public byte[] bufferByteArray { get; set; }
        }

        private Socket _socketClient = null;
        public int connectPort { get; private set; }
        public string serverIPAddress { get; private set; }

        public Action<byte[]> delegateOnReceive { get; set; }
        public Action<string> delegateOnSystemLog { get; set; }
        public Action<NetworkEventType> delegateOnNetworkEvent { get; set; }
        /// <summary>
        /// Starts as END; only COMPLETE_CONNECT_SERVER sets START, and only DISCONNECT_SERVER sets
        /// END again.
        /// </summary>
        NetworkStateType _connectState = NetworkStateType.END;

        public AsyncSocketClient()
        {
            connectPort = 27889;
        }

        /// <summary>
        /// Returns true once the connect has started, not when it succeeds; success is reported
        /// later by the COMPLETE_CONNECT_SERVER event. IPAddress.Parse accepts only a numeric
        /// address, so a host name throws, and this returns false after Shutdown.
        /// </summary>
        public bool ConnectServer( string ipAdress_, int port_ = 27889 )
        {
            serverIPAddress = ipAdress_;
            connectPort = port_;

            try
            {
                _ProcessNetworkEvent( NetworkEventType.START_CONNECT_SERVER );
                _SystemLog( string.Format( "CONNECT_START : {0}:{1}", serverIPAddress, connectPort ) );

                var socket_ = new Socket( AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp );
                var remoteEP = new IPEndPoint( IPAddress.Parse( serverIPAddress ), connectPort );
                var syncState = new SyncState();
                syncState.socket = socket_;
                socket_.BeginConnect( remoteEP, new AsyncCallback( _ConnectCallback ), syncState );
            }
            catch( Exception exception )
            {
                _SystemLog( string.Format( "CONNECT_EXCEPTION \n {0}", exception.ToString() ) );
                _SystemLog( "Please Check IP or Port or Firewall" );

                Shutdown();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works even when not connected: it still raises DISCONNECT_SERVER and leaves the state
        /// END. Shutdown(Both) can throw on a socket that is no longer connected, so that error is
        /// logged and Close still runs.
        /// </summary>
        public void Shutdown()
        {
            if( _socketClient != null )
            {
                try
                {
                    _socketClient.Shutdown( SocketShutdown.Both );
                }
                catch( Exception exception )
                {
                    Debug.LogException( exception );
                }

                _socketClient.Close();
                _socketClient = null;

                _SystemLog( string.Format( "DISCONNECT" ) );
            }
            _ProcessNetworkEvent( NetworkEventType.DISCONNECT_SERVER );
        }

        private void _ConnectCallback( System.IAsyncResult asyncResult_ )
        {
            var syncState = asyncResult_.AsyncState as SyncState;
            if( syncState != null && syncState.socket != null )
            {
                try
                {
                    // EndConnect rethrows a failed connect here, such as a refused connection,
                    // which goes to the catch and Shutdown.
                    syncState.socket.EndConnect( asyncResult_ );
                    syncState.socket.BeginReceive(
                        syncState.bufferByteArray, 0, syncState.bufferByteArray.Length,
                        SocketFlags.None,
                        new AsyncCallback( _ReceiveCallback ), syncState
                        );
                }
                catch( Exception exception )
                {
                    _SystemLog( string.Format( "CONNECT_EXCEPTION \n {0}", exception.ToString() ) );
                    Shutdown();
                    return;
                }

                // Stored only after the receive loop is running; until then sends are dropped and
                // IsShutdown stays true.
                _socketClient = syncState.socket;
                _ProcessNetworkEvent( NetworkEventType.COMPLETE_CONNECT_SERVER );

                // The endpoint string is built only when something listens to the log.
                if( delegateOnSystemLog != null )
                {
                    var remoteEndPoint = _socketClient.RemoteEndPoint as IPEndPoint;
                    var endpointInfo = string.Empty;
                    if( remoteEndPoint != null )
                    {
                        endpointInfo = string.Format( "{0}:{1}", remoteEndPoint.Address, remoteEndPoint.Port );
                    }
                    _SystemLog( string.Format( "CONNECT_COMPLETE : {0}", endpointInfo ) );
                }
            }
            else
            {
                _SystemLog( string.Format( "Connected Socket is NULL. Please Retry Connect Server : {0}:{1}", serverIPAddress, connectPort ) );
                Shutdown();
            }
        }

        /// <summary>
        /// This callback may run on a thread other than the one that called ConnectServer, and
        /// delegateOnReceive runs on that same thread.
        /// </summary>
        private void _ReceiveCallback( System.IAsyncResult asyncResult_ )
        { 
            var syncState = asyncResult_.AsyncState as SyncState;
            if( syncState != null )
            {
                int receiveSize;
                try
                {
                    receiveSize = syncState.socket.EndReceive( asyncResult_ );
                }
                catch( Exception exception )
                {
                    _SystemLog( string.Format( "RECEIVE_EXCEPTION \n {0}", exception.ToString() ) );
                    Shutdown();
                    return;
                }
                // TCP is a stream, so one chunk may hold part of a message or several messages;
                // the bytes are passed on exactly as received. A size of 0 means the peer closed
                // the connection.
                if( receiveSize > 0 )
                {
                    // Passes a copy of just the receiveSize bytes, since the next receive refills
                    // the same buffer.
                    var receivedByteArray = new byte[receiveSize];
                    Array.Copy( syncState.bufferByteArray, receivedByteArray, receiveSize );
                    OnReceive( receivedByteArray );

                    // Re-armed only after OnReceive returns, so chunks reach the handler one at a
                    // time and in order.
                    syncState.socket.BeginReceive(
                        syncState.bufferByteArray, 0, syncState.bufferByteArray.Length,
                        SocketFlags.None, 
                        new AsyncCallback( _ReceiveCallback ), syncState
                        );
                }
                else
                {
                    Shutdown();
                }
            }
        }

        /// <summary>
        /// Sends the first size_ bytes of byteArray_ and does nothing while not connected; errors
        /// starting the send are only logged.
        /// </summary>
        public void SendToServer( byte[] byteArray_, int size_ )
        {
            try
            {
                if( _socketClient != null )
                {
                    _socketClient.BeginSend( byteArray_, 0, size_, SocketFlags.None, new AsyncCallback( _SendCallback ), _socketClient );
                }
            }
            catch( Exception exception )
            {
                Debug.LogException( exception );
            }
        }

        private void _SendCallback( System.IAsyncResult asyncResult_ )
        {
            var socket_ = asyncResult_.AsyncState as Socket;
            if( socket_ != null )
            {
                try
                {
                    int sendSize = socket_.EndSend( asyncResult_ );
                    // A send that completes with zero bytes is treated as a lost connection.
                    if( sendSize <= 0 )
                    {
                        Shutdown();
                    }
                }
                catch( Exception exception )
                {
                    Debug.LogException( exception );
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
        /// True before the first connect completes as well as after a disconnect.
        /// </summary>
        public bool IsShutdown()
        {
            return ( NetworkStateType.END == _connectState );
        }

        void _SystemLog( string log_ )
        {
            if( delegateOnSystemLog != null )
                delegateOnSystemLog( "[System]" + log_ );
        }

        /// <summary>
        /// Only the complete and disconnect events change the state; every event, including
        /// START_CONNECT_SERVER, is then forwarded to delegateOnNetworkEvent.
        /// </summary>
        void _ProcessNetworkEvent( NetworkEventType _eventType )
        {
            switch( _eventType )
            {
                case NetworkEventType.COMPLETE_CONNECT_SERVER:
                    _connectState = NetworkStateType.START;
                    break;
                case NetworkEventType.DISCONNECT_SERVER:
                    _connectState = NetworkStateType.END;
                    break;

            }

            if( delegateOnNetworkEvent != null )
            {
                delegateOnNetworkEvent( _eventType );
            }
        }
    }
}
