#region IMPORT
using System;
using UnityEngine;
using SpotGamer;
#endregion

#region CLASS Intro10Clausal
/// <summary>
/// Terms-acceptance step. Acceptance is stored in PlayerPrefs under "CLAUSAL", so the request is
/// only sent while that value is 0.
/// </summary>
public class Intro10Clausal {
    private static SIntro _intro;
    ~Intro10Clausal() {
        _intro = null;
    }

    public static void Visible(SIntro intro) {
        _intro = intro;

        WebManager.Instance.Init();

        int agreement = PlayerPrefs.GetInt("CLAUSAL", 0);
        if (agreement == 0) {
            AMisc.Progress(true, true);
            // The result comes back asynchronously through the OnResponseAgreeMent callbacks,
            // which need _intro to still be set.
            WebManager.Instance.Agreement();
        }
        else {
            intro.SetState(SIntro.E_STATE.S20_CHECKSERVER);
        }
    }

    //약관동의 요청 성공
    public static void OnResponseAgreeMentSuccess(SPGResult message) {
        // The flag is saved before the state changes, so the terms are not asked for again on the
        // next launch.
        PlayerPrefs.SetInt("CLAUSAL", 1);
        _intro.SetState(SIntro.E_STATE.S20_CHECKSERVER);
        Close();
    }

    //약관동의 실패
    public static void OnResponseAgreeMentFail(SPGResult message) {
        // On failure the progress indicator is closed, the error shown, and no state is set, so
        // the intro stays on this step.
        string buf = message.Result + " " + message.ExtraValue;
        BaseScene.Toast("Agreement " + buf, 3.0f);
        Close();
    }

    private static void Close() {
        AMisc.Progress(false, true);
    }
}
#endregion
