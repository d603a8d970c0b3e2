/*
 * Fills one row of a player list. It shows a position icon chosen by the position abbreviation,
 * the name coloured by substitution state (green in, yellow out, white otherwise), goals and
 * assists blank when zero, and health always as a number.
 */
using UnityEngine;

public class CellCompPlayer : MonoBehaviour
{
    public exSprite srpPos;
    public T3DynamicFont fontName;
    public T3DynamicFont fontGoal;
    public T3DynamicFont fontAssist;
    public T3DynamicFont fontHealth;

    public void Set(PlayerManager stData)
    { 
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("Images/Match/match_pos_");
        sb.Append(stData.stPlayer.GetPosAbName());
        // The resource path is "Images/Match/match_pos_" followed by the abbreviation returned by
        // GetPosAbName.
        AMisc.SetImage(srpPos, sb.ToString(), true);

        Color colorName;

        switch (stData.eChangeIn)
        {
            case PlayerManager.INOUT.IN:
                colorName = Color.green;
                break;
            case PlayerManager.INOUT.OUT:
                colorName = Color.yellow;
                break;
            default:
                colorName = Color.white;
                break;
        }

        AMisc.SetTextDynamic(fontName, stData.stPlayer.GetPlayerName(), colorName);
        AMisc.SetTextDynamic(fontGoal, GetNumber(stData.iGoal));
        AMisc.SetTextDynamic(fontAssist, GetNumber(stData.iAssist));
        AMisc.SetTextDynamic(fontHealth, stData.iHealth.ToString());
    }

    /// <summary>
    /// Zero is shown as blank so that only non-zero goal and assist counts appear.
    /// </summary>
    private string GetNumber(int iValue)
    {
        if (iValue == 0)
            return string.Empty;
            
        return iValue.ToString();
    }

}
