/*
 * Plain records for a chat channel and for one chat filter entry stored as raw bytes.
 */
using UnityEngine;

namespace Defines
{
    /// <summary> 채팅 채널 </summary>
    public class STChat_Channel
    {
        public int iID;
        public int iType;
        public int iNum;
        public string strName;
    }

    /// <summary> 채팅 벌점 목록 </summary>
    public class STFilteringText
    {
        public int iIndex;
        public byte[] abyFilter;

        public int GetIndex()
        {
            return iIndex;
        }

        public string GetFilter()
        {
            // Decodes the stored bytes as UTF-8 on every call; the result is not cached.
            return System.Text.Encoding.UTF8.GetString(abyFilter);
        }
    }

}
