/*
 * Attaches a Patchs component to the intro object. When it calls back, string loading is flagged
 * to start, in-app billing is initialised for the market, the callback is removed, and the intro
 * moves to login.
 */
using UnityEngine;

#region Intro40Patch
public class Intro40Patch {
    public static void Visible() {
        Debug2.Log(string.Format("[Patch #1][Intro40Patch.Visible]"));

        Patchs p = SIntro._this.gameObject.AddComponent<Patchs>();
        p.SetDelegate(PatchComplete);
    }
    
    private static void PatchComplete() {
        Debug2.Log(string.Format("[Patch #14][PatchComplete]"));

        StringData._bProcessLoading = true;
        StringData._bStartLoading = true;

        //IAB init
        InappBilling.Instance.Init((LoginNet.E_OS)LoginNet.GetMarket());

        Patchs._this.RemoveDelegate();
        SIntro._this.SetState(SIntro.E_STATE.S50_LOGIN);
    }
}
#endregion
