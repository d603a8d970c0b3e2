/*
 * Fills a row of channel buttons and number labels from Chatting.STChannelList. Slots whose
 * channel value is negative are disabled, and the button for the channel Chatting reports as
 * current is checked.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatChannelList : MonoBehaviour
{
    public List<T3BaseButton>   listChannel;
    public List<T3DynamicFont>  listNum;

    public void SetChannelList(Chatting.STChannelList Data)
    {
        for (int i = 0; i < listNum.Count; i++)
        {
            // Slots beyond the data keep their previous state; data [3, -1] with current channel 3
            // gives a checked "3", a disabled blank slot, and untouched remaining slots.
            if (Data.listChannel.Count <= i)
                continue;

            if (Data.listChannel[i] < 0)
            {
                listChannel[i].SetEnable(false);
                AMisc.SetTextDynamic(listNum[i], string.Empty);
            }
            else
            {
                listChannel[i].SetChecked(false);
                listChannel[i].SetEnable(true);

                // The channel number is stored on the button for touch handlers to read.
                listChannel[i]._obj = Data.listChannel[i];

                AMisc.SetTextDynamic(listNum[i], Data.listChannel[i].ToString());

                if (Chatting._this != null && Chatting._this._iNowChannel == Data.listChannel[i])
                {
                    listChannel[i].SetChecked(true);
                }
            }
        }
    }
}
