/*
 * Renders one chat row: the text is the ID prefix plus message, or only the message when the ID is
 * empty, and the leading mark and text position depend on the message type.
 */
using UnityEngine;

public class ChatMsgList : MonoBehaviour
{
    public exSprite         sprMark;
    public T3DynamicFont    fontMsg;

    public void SetChatMsg(int type, string id, string msg)
    {
        if (id == string.Empty)
        {
            fontMsg.text = msg;
        }
        else
        {
            fontMsg.text = id + msg;
        }
        fontMsg.Commit();

        // Type 0 has no mark and text at x -510; type 1 uses the system mark and any other type
        // the "me" mark, both with text at x -500.
        if (type == 0)
        {
            sprMark.enabled = false;
            fontMsg.transform.localPosition = new Vector3(-510, fontMsg.transform.localPosition.y, fontMsg.transform.localPosition.z);
        }
        else if (type == 1)
        {
            sprMark.enabled = true;
            AMisc.SetImage(sprMark, "Images/Chatting/chatting_system", false);
            fontMsg.transform.localPosition = new Vector3(-500, fontMsg.transform.localPosition.y, fontMsg.transform.localPosition.z);
        }
        else
        {
            sprMark.enabled = true;
            AMisc.SetImage(sprMark, "Images/Chatting/chatting_me", false);
            fontMsg.transform.localPosition = new Vector3(-500, fontMsg.transform.localPosition.y, fontMsg.transform.localPosition.z);
        }
    }
}
