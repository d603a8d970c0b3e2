/*
 * Shows a character portrait beside an advice text that arrives as the only scene parameter, and
 * sizes a frame around the text. It is added as a sub-scene placed far below view; PreStart then
 * calls TweenIn, which moves it straight into place with no animation. TweenOut likewise finishes
 * immediately and leaves destruction to OnTweenOutComplete.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScheduleResultAdvice : PopupScene
{
    public GameObject   _goAdvice;
    public T3DynamicFont _dfontAdvice;
    public exSprite     _sprGirl;

    public static ScheduleResultAdvice       _this = null;

    private Defines.STLeagueMatch _stMatch;
    private Defines.E_GAMESTYPE _eGameType;
    private List<Defines.STLeagueMatch.STMatchPlayer> _listMyPlayer;
    private Defines.STLeagueMatch.STLeagueMatchResult _stMyResult;

    public static void InstantiatePrefab(GameObject goParent, string strAdvice)
    {
        BaseScene scene = SMainMenu._this.AddSubScene(goParent, "Prefab/Schedule/ScheduleResultAdvice", new object[] { strAdvice });
        // The sub-scene starts 1200 units down; TweenIn later sets its y to -35.
        scene.gameObject.transform.localPosition = new Vector3(0f, -1200f, -100f);
    }

    public override void Awake()
    {
        base.Awake();

        ScheduleResultAdvice._this = this;
    }

    protected override void PreStart(object[] aoParam)
    {
        base.PreStart(aoParam);
        AMisc.SetImage(_sprGirl, (Texture2D)SharedData.wwwAssetGirl.assetBundle.Load("man_1"), false);   // 캐릭터 이미지 설정
        _dfontAdvice.text = (string)aoParam[0];
        _dfontAdvice.Commit();
        exSpriteBorder spriteBorder = GameObject.Find("sprBox").GetComponent<exSpriteBorder>();         // 네모 이미지 길이 설정
        // The frame grows with the text, so a 300-wide line gives a 370-wide frame; sprBox is
        // found by name across the whole scene.
        spriteBorder.width = 70 + _dfontAdvice.GetLineWidth();
        spriteBorder.height = 100 + _dfontAdvice.GetLineHeight();
        _dfontAdvice.transform.localPosition = new Vector3(30f, 0f, _dfontAdvice.transform.localPosition.z);
        TweenIn(base.gameObject.transform.parent.gameObject);
    }

    public override void TweenIn(GameObject goParent)
    {
        base.transform.localPosition = new Vector3(base.transform.localPosition.x, -35f, base.transform.localPosition.z);
        OnTweenInComplete(true);
        base.gameObject.transform.localScale = Vector3.one;
        _bLockTouch = true;
    }

    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        base.transform.localPosition = new Vector3(base.transform.localPosition.x, -35f, base.transform.localPosition.z);
        OnTweenOutComplete(bDestroy);
    }
}
