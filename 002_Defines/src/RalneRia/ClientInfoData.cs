/*
 * Per-client state for the server: the accepted socket, a 4096-byte receive buffer, and an id
 * taken from a static counter that restarts at 0 on reaching int.MaxValue.
 */
using System.Net.Sockets;

namespace RalneRia
{
    class ClientInfoData
    {
        static int _instanceCount = 0;

        public int clinetID { get; private set; }
        public Socket socket { get; set; }
        public byte[] byteArray { get; private set; }

        public ClientInfoData()
        {
			byteArray											= new byte[ 4096 ];
            clinetID                                            = _instanceCount++;
			if( _instanceCount >= int.MaxValue ) 
			{
				_instanceCount									= 0;
			}
        }
    }
}
