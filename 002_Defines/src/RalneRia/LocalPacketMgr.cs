/*
 * Holds two lists of raw packet bytes, one for the application and one for the editor, in a single
 * instance created on first access to Instance. Add and clear on the application list lock on the
 * list object itself, while the editor list methods take no lock.
 */
using System.Collections.Generic;

namespace RalneRia
{
    class LocalPacketMgr
    {
        static LocalPacketMgr _instance = null;
        public int testNumber = 0;

        List< byte[] > _applicationByteArrayList = new List< byte[] >();
        List< byte[] > _editorByteArrayList = new List< byte[] >();

        /// <summary>
        /// Returns the live list, not a copy; code that reads it alongside AddApplicationPacket can
        /// lock the same list object.
        /// </summary>
        public List< byte[] > applicationByteArrayList
        {
            get { return _applicationByteArrayList; }
        }

        public List< byte[] > editorByteArrayList
        {
            get { return _editorByteArrayList; }
        }

        public static LocalPacketMgr Instance
        {
            get
            {
                if ( _instance != null ) {
                    return _instance;
                }
                return _instance = new LocalPacketMgr();
            }
        }

        public void AddApplicationPacket( byte[] packetByteArray_ )
        {
            lock( _applicationByteArrayList )
            {
                _applicationByteArrayList.Add( packetByteArray_ );
            }
        }

        public void ClearApplicationPacket()
        {
            lock ( _applicationByteArrayList )
            {
                _applicationByteArrayList.Clear();
            }
        }


        public void AddEditorPacket( byte[] packetByteArray_ )
        {
			_editorByteArrayList.Add( packetByteArray_ );
        }

        public void ClearEditorPacket()
        {
			_editorByteArrayList.Clear();
        }
    }
}
