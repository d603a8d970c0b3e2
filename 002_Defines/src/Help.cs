/*
 * Opens a help popup for whichever main-menu screen is active, loads a help asset bundle from
 * local storage, and fills the popup's background image and text boxes from it. InstantiatePrefab
 * picks the prefab and page kind from the active screen, creates the popup and starts
 * InstallAssetBundleHelp. That coroutine waits for the bundle and then calls ShowWindowHelp, which
 * fills the content and scales the popup in. The page kind, the popup instance and the open flag
 * are static, so one popup is open at a time and the page choice carries across these steps.
 * Player and squad help have a second page reached through the next and back buttons, and closing
 * runs Invisible and OnComplete, whose destruction triggers OnDestroy to release the bundle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Help : PopupScene
{
	// VIEW 정보
	public exSprite _bg;
    /// <summary>
    /// Holds the first page's content; it is hidden while a second player or squad page is shown.
    /// </summary>
    public GameObject _goTweenObjects;
    public T3SpriteButton _btn1;
    public T3SpriteButton _btn2;
    public enum HELP_ADVICE
    {
        NONE =-1, REGULAR= 0, SYSTEM_CUP, RANKING, TOUR, SQUAD_ONE, SQUAD_TWO, PLAYER_ONE, PLAYER_TWO, DAILY_RANK, FA_CUP
    }

    /// <summary>
    /// Set when a popup starts opening and cleared only in OnDestroy, so another open request is
    /// ignored until the current popup is destroyed.
    /// </summary>
    public static bool _bRun ;
    /// <summary>
    /// Unity's overloaded null comparison treats this as null once the popup is destroyed, which
    /// lets InstantiatePrefab open a new one.
    /// </summary>
    public static Help _this;

    /// <summary>
    /// Chooses the text fill, bundle texture and paging buttons in ShowWindowHelp; being static, it
    /// also tracks page one versus page two of the player and squad help.
    /// </summary>
    private static HELP_ADVICE adIndex = HELP_ADVICE.REGULAR;
    public T3DynamicFont _dfont1;
    public T3DynamicFont _dfont2;
    private static string strHelp = string.Empty;
    private static string strHelp2 = string.Empty;
    private static string loadPrefabname = string.Empty;
    private static string loadname = string.Empty;

    private Texture2D _texHelp = null;
    private GameObject _goParent = null;

    private bool usedSecond = false;

    private GameObject SecondPlayerPage;
    private GameObject SecondSquadPage;
    private string CountryCODE = string.Empty; 

    /// <summary>
    /// Text boxes of the current popup in GetComponentsInChildren order, captured at creation and
    /// cleared in OnComplete; every fill method except the regular one writes into it.
    /// </summary>
    private static InfoTextBox[] textArray = null;
    /// <summary>
    /// Assigned on the prefab itself and read only by the regular-season fill.
    /// </summary>
    public InfoTextBox[] listTextbox = null;

    public static void InstantiatePrefab(GameObject goParent)
    {
        // The two guards block re-entry: _this while a popup exists, _bRun from open until
        // OnDestroy.
        if (null != _this)
            return;

        if (_bRun)
            return;

        _bRun = true;
        
        // The first active screen in this order wins; if none is active, loadPrefabname and
        // adIndex keep the values left by the previous call.
        if (SRegular._this != null) { loadPrefabname = "HelpReagular";      adIndex = HELP_ADVICE.REGULAR; }
        else if (SCup._this != null) { loadPrefabname = "HelpSystemCup";      adIndex = HELP_ADVICE.SYSTEM_CUP; }
        else if (STour._this != null) { loadPrefabname = "HelpDailyTour";       adIndex = HELP_ADVICE.TOUR; }
        else if (SSquad._this != null) { loadPrefabname = "HelpSquad01";         adIndex = HELP_ADVICE.SQUAD_ONE; }
        else if (SCard._this != null) { loadPrefabname = "HelpPlayer01";         adIndex = HELP_ADVICE.PLAYER_ONE; }
        else if (SRank._this != null) { loadPrefabname = "HelpWeeklyRank"; adIndex = HELP_ADVICE.RANKING; }
        
        Help prefab = (Help)SMainMenu._this.AddSubScene(goParent, "Prefab/Help/" + loadPrefabname );
        _this = prefab;
        // Captured right after creation so the fill methods, which run later once the bundle
        // loads, see this popup's text boxes.
        textArray = _this.transform.GetComponentsInChildren<InfoTextBox>();
        prefab._goParent = goParent;

        // BackActionLock stays installed during the open animation; TweenIn clears it.
        SMainMenu._this.SetBackAction(_this.BackActionLock);
        
        // The coroutine is hosted on SRoot, so its progress does not depend on the popup's own
        // GameObject.
        SRoot._this.StartCoroutine(InstallAssetBundleHelp());
    }

    public static IEnumerator InstallAssetBundleHelp()
    {
        // The loaded WWW is kept in SharedData and reused if already present; OnDestroy disposes
        // it and resets it to null, so each fresh open loads again.
        if (null == SharedData.wwwAssetHelp)
        {
            string strLang = "help";

            // Reads a local file in persistent storage named help.<platform>.unity3d, the platform
            // part coming from AMisc.GetPlatformName.
            SharedData.wwwAssetHelp = new WWW(string.Format("file:///{0}/{1}.{2}.unity3d", Application.persistentDataPath, strLang, AMisc.GetPlatformName()));

            // Polls once per frame until the request finishes, whether it succeeded or failed.
            while (!SharedData.wwwAssetHelp.isDone)
                yield return null;
        }

        // Called even when the load has failed; ShowWindowHelp skips the texture and text setup if
        // the WWW or its bundle is null.
        _this.ShowWindowHelp();

        yield return null;
    }

    public static bool IsRun()
    {
        return _bRun;
    }

    void SetHelpIndex()
    {
    }
    /// <summary>
    /// Runs when OnComplete destroys the popup; Unload(true) also destroys objects loaded from the
    /// bundle, including the background texture, before unused assets are released.
    /// </summary>
    public override void OnDestroy()
    {
        _bRun = false;

        if (null != SharedData.wwwAssetHelp)
        {
            if (null != SharedData.wwwAssetHelp.assetBundle)
                SharedData.wwwAssetHelp.assetBundle.Unload(true);

            SharedData.wwwAssetHelp.Dispose();
            SharedData.wwwAssetHelp = null;
        }

        Resources.UnloadUnusedAssets();

        base.OnDestroy();
    }

    public override void Start()
    {
        base.Start();

        // Paging buttons start disabled and blank; ShowWindowHelp enables and labels them only for
        // player and squad pages.
        _btn1.SetEnable(false);
        _btn2.SetEnable(false);
        _btn1.SetText("font", string.Empty);
        _btn2.SetText("font", string.Empty);
         
    }

    void ShowWindowHelp()
    {
        if (null != SharedData.wwwAssetHelp && null != SharedData.wwwAssetHelp.assetBundle)
        {
            // Each case fills the text boxes from tutorial strings and names the texture asset to
            // load; any other value leaves loadname as last set.
            switch (adIndex)
            {
                case HELP_ADVICE.RANKING:
                        setTextRankInfo();
                        loadname = "RANKING";
                        break;
                case HELP_ADVICE.REGULAR:
                        setTextReagularInfo();
                        loadname = "REGULAR";
                        break;
                case HELP_ADVICE.PLAYER_ONE:
                        setTextPlayerOneInfo();
                        loadname = "PLAYER_ONE";
                        break;
                case HELP_ADVICE.TOUR:
                        SetTextTourInfo();
                        loadname = "TOUR";
                        break;

                case HELP_ADVICE.SQUAD_ONE:
                        setTextSquadOneInfo();
                        loadname = "SQUAD_ONE";
                        break;

                case HELP_ADVICE.SYSTEM_CUP:
                        setTextSystemInfo();
                        loadname = "SYSTEM_CUP";
                        break;

            }

            // A missing texture leaves the background image unchanged.
            _texHelp = (Texture2D)SharedData.wwwAssetHelp.assetBundle.Load(loadname);
            if (null != _texHelp)
                AMisc.SetImage(_bg, _texHelp);

            // Both paging kinds label the left button with text 1502; the right gets 1503 for
            // player pages and 1504 for squad pages, and a missing key leaves that label
            // unchanged.
            switch (adIndex)
            {
                case HELP_ADVICE.PLAYER_ONE:
                case HELP_ADVICE.PLAYER_TWO: _btn1.SetEnable(true); _btn2.SetEnable(true);
                    if (StringData.dicGameText.ContainsKey(1502))
                    {
                        string str1 = StringData.dicGameText[1502].GetDesc();            
                        _btn1.SetText("font", str1);
                    }

                    if (StringData.dicGameText.ContainsKey(1503))
                    {
                        string str2 = StringData.dicGameText[1503].GetDesc();
                        _btn2.SetText("font", str2);
                    }

                    break;
                case HELP_ADVICE.SQUAD_ONE:
                case HELP_ADVICE.SQUAD_TWO: _btn1.SetEnable(true); _btn2.SetEnable(true);
                    if (StringData.dicGameText.ContainsKey(1502))
                    {
                        string str1 = StringData.dicGameText[1502].GetDesc(); 
                        _btn1.SetText("font", str1);
                    }

                    if (StringData.dicGameText.ContainsKey(1504))
                    {
                        string str1 = StringData.dicGameText[1504].GetDesc();
                        _btn2.SetText("font", str1);
                    }
                    break;
                default:
                    _btn1.SetEnable(false);
                    _btn2.SetEnable(false);
                    break;
            }
        }

        if (null != transform)
        {
            // The loading indicator stays on through the scale-in; TweenIn, called by iTween on
            // completion with this GameObject, turns it off.
            T3Loading.SetRun(true);
            // Scale starts at zero on x and y with z kept at 1, and iTween grows x and y to 1 over
            // TWEEN_TIME.
            transform.localScale = new Vector3(0f, 0f, 1f);

            iTween.ScaleTo(
            gameObject,
            iTween.Hash(
                "x", 1f, "y", 1f,
                "easeType", iTween.EaseType.easeInOutQuart,
                "time", TWEEN_TIME,
                "oncompletetarget", gameObject,
                "oncomplete", "TweenIn",
                "oncompleteparams", gameObject
                )
            );
        }
    }

    /// <summary>
    /// Lerp with t of 0.5 halves the gap to full size each frame: x goes 0.5, 0.75, 0.875, 0.9375,
    /// 0.96875, so the loop ends after five frames and then snaps to exactly one.
    /// </summary>
    IEnumerator TweenScaleIn()
    {
        float time = 0.5f;

        transform.position = Vector3.zero;
        transform.localScale = Vector3.zero;
        AMisc.Progress(true);
        while (transform.localScale.x < 0.95f)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, time);
            yield return null;
        }

        transform.localScale = Vector3.one;

        TweenScaleComplate();
    }   

    /// <summary>
    /// Boxes 0 through 5 get keys 300063 to 300068, the loop breaking once i reaches 5; box 6 then
    /// gets 300043, so this page needs at least seven text boxes.
    /// </summary>
    void setTextRankInfo()
    {
        int _index = 300063;

        for (int i = 0; i < textArray.Length; i++)
        {
            textArray[i].SetText(StringData.dicTutorial[_index].GetDesc());
            _index++;
            if(i>=5){
                break;
            }
        }

        textArray[6].SetText(StringData.dicTutorial[300043].GetDesc());
    }

    /// <summary>
    /// Boxes 0 to 7 take keys 300039 to 300046; from box 8 the key restarts at 300051, so box 9
    /// gets 300052.
    /// </summary>
    void setTextReagularInfo()
    {
        int _index = 300039;
              
        for (int i = 0; i < listTextbox.Length; i++)
        {
            InfoTextBox _button = listTextbox[i];

            if (i == 8)
            {
                _index = 300051;
            }
            _button.SetText(StringData.dicTutorial[_index].GetDesc());
            _index++;
        }
    }

    /// <summary>
    /// Keys run from 300023 upward in the order of textArray.
    /// </summary>
    void setTextSquadOneInfo()
    {
        int _index = 300023;
        foreach (InfoTextBox _button in textArray)
        {
            _button.SetText(StringData.dicTutorial[_index].GetDesc());
            _index++;
        }
    }

    /// <summary>
    /// Keys run from 300001 upward in the order of textArray.
    /// </summary>
    void setTextPlayerOneInfo()
    {
        int index = 300001;
        foreach (InfoTextBox button in textArray)
        {
            button.SetText(StringData.dicTutorial[index].GetDesc());
            index++;
        }
    }

    /// <summary>
    /// Each key is 300000 plus the number in the box's GameObject name, so a box named 12 gets
    /// 300012; index is reset after every box, and a non-numeric name makes int.Parse throw.
    /// </summary>
    void setTextSystemInfo()
    {
        int index = 300000;
        foreach (InfoTextBox button in textArray)
        {
            int _index = int.Parse(button.gameObject.name);
            index += _index;
            button.SetText(StringData.dicTutorial[index].GetDesc());
            index = 300000;
        }
    }

    /// <summary>
    /// Keys run from 300078 upward in the order of textArray.
    /// </summary>
    void SetTextTourInfo()
    {
        int _index = 300078;
        foreach (InfoTextBox _button in textArray)
        {
            _button.SetText(StringData.dicTutorial[_index].GetDesc());
            _index++;
        }
    }

    /// <summary>
    /// Mirrors TweenScaleIn: x halves each frame from 1 down to 0.03125, ending after five frames,
    /// then snaps to zero.
    /// </summary>
    IEnumerator TweenScaleOut()
    {
        float time = 0.5f;

        while (transform.localScale.x > 0.05f)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, time);
            yield return null;
        }

        transform.localScale = Vector3.zero;
        TweenScaleComplate();
    }

    void TweenScaleComplate()
    {
        AMisc.Progress(false);
    }

    /// <summary>
    /// Called by iTween when the scale-in finishes; releases the back-action lock and the loading
    /// indicator set while opening.
    /// </summary>
    public override void TweenIn(GameObject goParent)
    {
        SMainMenu._this.SetBackAction(null);
        T3Loading.SetRun(false);
    }


    /// <summary>
    /// Closing skips any tween and goes straight through Invisible.
    /// </summary>
    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        Invisible(null);
    }

    public bool BackActionLock()
    {
        return false;
    }

    /// <summary>
    /// Closing happens only when _bg is set: the background is collapsed and OnComplete runs at
    /// once, with no animation in between.
    /// </summary>
    public void Invisible(GameObject goTweenTarget = null)
    {
        if (null == goTweenTarget)
            goTweenTarget = this.gameObject;

        if (null != _bg)
        {
            T3Loading.SetRun(true);
            _bg.transform.localScale = new Vector3(0f, 0f, _bg.transform.localScale.z);

            OnComplete();
        }
    }

    /// <summary>
    /// DestroyImmediate runs OnDestroy at once, which resets _bRun and unloads the bundle;
    /// textArray is cleared so the next popup captures its own boxes.
    /// </summary>
    protected virtual void OnComplete()
    {
        T3Loading.SetRun(false);
        textArray = null;
        DestroyImmediate(this.gameObject);
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        base.OnTouchUp(button, iTouchIdx, vec2Hit);
       
        // Tag 1435 goes back and 1436 goes forward; each acts only on the matching page and flips
        // adIndex between page one and two, so a back press on page one or a forward press on page
        // two does nothing.
        switch (button.iTag)
        {
            case 1435: // back btn
                switch (adIndex)
                {
                    case HELP_ADVICE.PLAYER_TWO:
                        adIndex = HELP_ADVICE.PLAYER_ONE;
                        ShowPlayerNextPage(true);                        
                        break;

                    case HELP_ADVICE.SQUAD_TWO:
                        adIndex = HELP_ADVICE.SQUAD_ONE;
                        ShowSquadNextPage(true);
                        break;
                }
                break;
            case 1436: // next btn
                switch (adIndex)
                {
                    case HELP_ADVICE.PLAYER_ONE: 
                        adIndex = HELP_ADVICE.PLAYER_TWO;
                        ShowPlayerNextPage(false);
                        break;

                    case HELP_ADVICE.SQUAD_ONE: 
                        adIndex = HELP_ADVICE.SQUAD_TWO;
                        ShowSquadNextPage(false);
                        break;
                }               
                break;            
        }
    }

    /// <summary>
    /// isFirst true returns to page one. The second page is created from Prefab/Help/HelpPlayer02
    /// on the first forward press, placed at the popup's local origin, and afterwards only toggled
    /// against _goTweenObjects; a back press before it exists changes nothing.
    /// </summary>
    private void ShowPlayerNextPage(bool isFirst)
    {
        if (SecondPlayerPage)
        {
            if (isFirst)
            {
                SecondPlayerPage.SetActive(false);
                _goTweenObjects.SetActive(true);
            }
            else
            {
                SecondPlayerPage.SetActive(true);
                _goTweenObjects.SetActive(false);
            }
        }
        else
        {
            if (isFirst == false)
            {
                _goTweenObjects.SetActive(false);

                GameObject nextHelpPlayerPage = Resources.Load("Prefab/Help/HelpPlayer02") as GameObject;
                SecondPlayerPage = Instantiate(nextHelpPlayerPage) as GameObject;
                SecondPlayerPage.transform.parent = this.transform;
                SecondPlayerPage.transform.localPosition = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Works like ShowPlayerNextPage, using Prefab/Help/HelpSquad02 and its own cached page.
    /// </summary>
    private void ShowSquadNextPage(bool isFirst)
    {
        if (SecondSquadPage)
        {
            if (isFirst)
            {
                SecondSquadPage.SetActive(false);
                _goTweenObjects.SetActive(true);
            }
            else
            {
                SecondSquadPage.SetActive(true);
                _goTweenObjects.SetActive(false);
            }
        }
        else
        {
            if (isFirst == false)
            {
                _goTweenObjects.SetActive(false);

                GameObject nextSquadPage = Resources.Load("Prefab/Help/HelpSquad02") as GameObject;
                SecondSquadPage = Instantiate(nextSquadPage) as GameObject;
                SecondSquadPage.transform.parent = this.transform;
                SecondSquadPage.transform.localPosition = Vector3.zero;
            }
        }
    }
}
