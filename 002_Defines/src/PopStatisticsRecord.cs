/*
 * Shows a popup of versus-record statistics. InstantiatePrefab loads and caches the prefab, saves
 * the parent's z, adds the popup as a sub-scene and passes its parameters on; Awake then sets
 * Instance. PreStart gathers the value labels, fills titles, team names and totals from
 * SharedData, and starts a scale-up tween. The OK button goes back a scene, and TweenOut turns the
 * parent's colliders back on and destroys the popup; DeDestroy clears the static state.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopStatisticsRecord : PopupScene
{
    /// <summary>
    /// Each value is used as a position in fontLabel, so this order must match the order of the
    /// T3DynamicFont children under "FontValue".
    /// </summary>
    public enum FONT_TEXT
    {
        MYTEAM,
        ENEMY_NAME,
        TOTAL,
        WIN,
        DRAW,
        LOSE,
        RATIO_WIN,
        GET_SCORE,
        LOSE_SCORE,
        USEF_SHOOT,
        PASS_SUC,
        AVR_TRAPPING,
    };
    public static PopStatisticsRecord Instance = null;
    private T3DynamicFont[] fontLabel;

    private static GameObject goPrefab = null;
    private static float parentDepth = 0;

    public PopStatisticsRecord() { }

    new public static void DeDestroy()
    {
        Instance = null;
        goPrefab = null;
        parentDepth = 0;
    }

    /// <summary>
    /// Does nothing until FindChildUIController has filled fontLabel.
    /// </summary>
    public void SetLabelText(FONT_TEXT index, int number)
    {
        if (fontLabel != null)
        {
            fontLabel[(int)index].text = number.ToString();
            fontLabel[(int)index].Commit();
        }
    }

    public void SetLabelText(FONT_TEXT index, string label)
    {
        if (fontLabel != null)
        {
            fontLabel[(int)index].text = label;
            fontLabel[(int)index].Commit();
        }
    }

    public static PopStatisticsRecord InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        Debug2.Log(">>>> PopStatisticsRecord.InstantiatePrefab >> ");

        // While Instance is set, no second popup is made and null is returned.
        if (null != Instance)
        {
            return null;
        }

        if (goPrefab == null)
        {
            goPrefab = Resources.Load("prefab/Match/StatisticsRecord") as GameObject;
        }

        // Saved so PreStart can place the popup one unit in front of the parent (parentDepth - 1).
        parentDepth = goParent.transform.position.z;

        PopStatisticsRecord script = (PopStatisticsRecord)SMainMenu._this.AddSubScene(goParent, goPrefab, null);
        script.SetPreStartParams(aParam);

        return script;
    }

    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        goParent.GetComponent<MP2>().ColliderOnOff(true);

        Destroy(gameObject);
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
            // Every tag, including unknown ones, takes the OK path.
            default:
            case T3Button2.COMMON_OK_BUTTON_TAG:
                SMainMenu._this.BackScene(false, false);
                AMisc.Progress(false, true);                
                break;
        }
    }

    public override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    protected override void PreStart(object[] aoParam)
    {
        base.PreStart(aoParam);

        transform.Find("spr_Background").GetComponent<Collider>().enabled = true;
        FindChildUIController();
        SetLabelTitleText();
        // Runs before the z is set at the end of PreStart, so that depth is not reset to zero.
        transform.localPosition = Vector3.zero;
        SetLabelText(FONT_TEXT.ENEMY_NAME, SharedData.stVersusRecordInfo.OtherTeamName);
        SetLabelText(FONT_TEXT.MYTEAM, SharedData.stTeamInfo.strTeamName);

        // Only keys present in TotalInfo are written; other value labels keep their prefab text.
        foreach (KeyValuePair<FONT_TEXT, int> pair in SharedData.stVersusRecordInfo.TotalInfo)
        {
            SetLabelText(pair.Key, pair.Value);
        }
        
        StartCoroutine(TweenScale());
        transform.LocalPositionZ(parentDepth - 1);
    }

    void FindChildUIController()
    {
        fontLabel = transform.Find("FontValue").GetComponentsInChildren<T3DynamicFont>();
    }

    void SetLabelTitleText()
    {
        GameObject goTitle = transform.Find("dfont_Info").gameObject;
        

        if (goTitle != null && StringData.dicGameText.ContainsKey(7001))
        {
            goTitle.SetTextDynamic(StringData.dicGameText[7001].GetDesc());            
        }

        T3DynamicFont[] title = transform.Find("FontTitle").GetComponentsInChildren<T3DynamicFont>();

        // Title labels take text ids from 7002 upward in child order, so the third child gets
        // 7004.
        for (int i = 0; i < title.Length; i++)
        {
            AMiscGame.SetGameText(title[i], 7002 + i);
        }
    }

    System.Collections.IEnumerator TweenScale()
    {
        float time = 0.5f;
        transform.localScale = Vector3.zero;

        // A factor of 0.5 halves the gap each frame (0.5, 0.75, 0.875, 0.9375, 0.96875), so the
        // loop ends after five frames and the scale then snaps to one.
        while (transform.localScale.x < 0.95f)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, time);
            yield return null;
        }

        transform.localScale = Vector3.one;
    }
}
