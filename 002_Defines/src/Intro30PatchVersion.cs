/*
 * Only logs that this step was reached; it sets no next state.
 */
#region IMPORT
using UnityEngine;
#endregion

#region CLASS Intro30PatchVersion
public class Intro30PatchVersion {
    public static void Visible(SIntro intro) {
        Debug2.Log("Intro30PatchVersion");
    }
}
#endregion
