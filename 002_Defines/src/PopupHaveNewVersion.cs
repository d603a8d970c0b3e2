/*
 * Tells the player a newer app version exists, and Patchs shows it when the server build is
 * higher. Both buttons carry tag 3112, so any press opens the store, and the handler leaves the
 * popup open.
 */
using UnityEngine;
public class PopupHaveNewVersion : T3Popup
{
    public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType)
    {
        T3Popup popup = T3Popup.InstantiatePrefab(goParent, eType, "PopupHaveNewVersion", true);

        // Set Text..
        string strHeader = StringData.dicNetworkMsg[21].GetDesc();
        string strMsg    = StringData.dicNetworkMsg[22].GetDesc();
        popup.SetText( strHeader, strMsg);
        popup.SetButtonTag(3112, 3112);
        return popup;
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        int iTag = button.iTag;

        switch (iTag)
        {
            case 3112:
                AMiscGame.GotoStore();
                break;
        }
    }
}
