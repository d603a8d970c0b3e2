/*
 * Reads nCount channel entries (ID, type and number bytes, then a length-prefixed name) and
 * notifies Chatting.
 */
using UnityEngine;

public partial class LoginNet : BaseNet
{
	public override bool ResponseChannelList(int nCount, int nLenChannelList, byte[] pchChannelList)
	{

		_cIn.SetBuffer(pchChannelList);
		CIn cIn = _cIn;
		
		// The loop count comes from nCount, not from the buffer length, and entries are appended
		// to the existing shared list.
		for (int i = 0; i < nCount; i++) 
		{
			Defines.STChat_Channel s = new Defines.STChat_Channel();
			s.iID = (ushort)cIn.ReadByte();
			s.iType	= (ushort)cIn.ReadByte();
			s.iNum 	= (ushort)cIn.ReadByte();
			s.strName =  cIn.ReadString(cIn.ReadInt());
						
			SharedData.listChatChannel.Add (s);
		}
		
		if (Chatting._this != null)
			Chatting._this.ResponseChannelList ();
		
		return true;
	}
}
