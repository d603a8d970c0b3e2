/*
 * Shows a paged image tutorial as a popup over the main menu, one instance at a time.
 * InstantiatePrefab adds it as a sub-scene and passes the tutorial index to PreStart. PreStart
 * loads page 1's image and queues a second-page step in showNextTutorial. Each EXIT tap slides the
 * popup to the left. When the slide ends, the popup runs the queued step (load the next image,
 * then scale back in). On the last page it instead runs request_Reward, leaves the scene and
 * restores the saved back action, and with nothing queued it unloads the tutorial asset bundle.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class GlobalTutorial : PopupScene {
    
    public enum TUTORIAL_INDEX
    {
        MAINHOME = 1,
        LEAGUE,
        WORLD,
        PLAYER,
        SQUAD,
        NONE

    };
    // Tags of the home tutorial popup, handled in GlobalHome.OnTouchUp (5525 starts, 5526 skips).
    public enum TUTORIAL_EVENT
    {
        CLICK_START_TUTORIAL = 5525,
        CLICK_SKIP_TUTORIAL = 5526,
    }
    /// <summary>
    /// Shared by all instances; DeDestroy clears it, so the next InstantiatePrefab loads it again.
    /// </summary>
    public static  GameObject prefab = null;
    /// <summary>
    /// Set in Awake; while it is non-null, InstantiatePrefab refuses to create another popup.
    /// </summary>
    public static  GlobalTutorial _this = null;

    
    GameObject ballonBox;
    GameObject darkCollider;


    /// <summary>
    /// Which tutorial is showing; it is also the number in the middle of each image key in
    /// CheckLanguage. RequestNetworkSend sets it back to NONE.
    /// </summary>
    TUTORIAL_INDEX current_stat = TUTORIAL_INDEX.NONE;

    private delegate void requestReward(TUTORIAL_INDEX index);
    private delegate void nextPage();

    string tempText;

    List<GameObject> teacherBoxList;
    /// <summary>
    /// Non-null only on the last page; TweenLeftMoveOut treats it as the signal to run the reward
    /// step and leave the scene.
    /// </summary>
    requestReward request_Reward;
    nextPage showFirstTutorial;
    /// <summary>
    /// Steps run in order when the current page finishes sliding out: CheckLanguage, then a
    /// ShowSecond... method, which sets this field to null so the chain runs once.
    /// </summary>
    nextPage showNextTutorial;

    bool isPos;
    /// <summary>
    /// Page number for the image key; PreStart resets it to 0 and CheckLanguage increments it
    /// before use, so the first image is page 1.
    /// </summary>
    int page;


    /// <summary>
    /// The menu's back action, saved while the tutorial is open and put back after the reward step.
    /// </summary>
    static SMainMenu.BackAction mainBackAction;
   

    /// <summary>
    /// Clears both static references so a later InstantiatePrefab can create a new popup and
    /// reloads the prefab.
    /// </summary>
    public static void DeDestroy()
    {
        _this = null;
        prefab = null;
    }
    
    public static GlobalTutorial InstantiatePrefab( GameObject goParent, params object[] aParam  ) {
        Debug2.Log(">>>> GlobalTutorial.InstantiatePrefab >> ");
       
        // Only one tutorial at a time: this returns null, without touching the back action, while
        // one exists.
        if( null != _this ) {
           
            return null;
        }
        
        if( prefab == null ) {
            prefab = Resources.Load( "prefab/Tutorial/NewTutorial" ) as GameObject;
        }

        
        GlobalTutorial _scene = SMainMenu._this.AddSubScene(    
                                                    goParent,
                                                    prefab,
                                                    null
                                                    ) as GlobalTutorial;

        // Saves and then clears the menu's back action while the tutorial is open;
        // TweenLeftMoveOut restores the saved one after the last page.
        mainBackAction = SMainMenu._this.GetBackAction();
        SMainMenu._this.SetBackAction(null);
        // Starts invisible; TweenScaleIn grows it once PreStart has run.
        _scene.transform.localScale = Vector3.zero;
        _scene.SetPreStartParams( aParam );

        return _scene;
    }


    public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit ) {
       
        // Only the EXIT button is handled; it ends the current page by sliding the popup off to
        // the left.
        switch( (GUIVoda.Touch_IDs)button.iTag ) {
            case GUIVoda.Touch_IDs.EXIT:
                StartCoroutine( TweenLeftMoveOut( ) );
               
                break;
        }
    }
    /// <summary>
    /// Destroys the popup at once, with no tween, whatever goParent and bDestroy are.
    /// </summary>
    public override void TweenOut( GameObject goParent, bool bDestroy = true ) {

        Object.DestroyImmediate( gameObject );
    }



    #region Home
    
    public void ShowHomeTutorial()
    {

        // Queues page 2: after the next slide-out, the image for page 2 loads and then
        // ShowSecondHomeTutorial runs.
        showNextTutorial = new nextPage(CheckLanguage);
        showNextTutorial += new nextPage(ShowSecondHomeTutorial);

    }
    /// <summary>
    /// Sets up the final page: it clears the chain so nothing follows, arms the reward step and
    /// scales the popup back in, which also returns it to the centre after the slide-out.
    /// </summary>
    void ShowSecondHomeTutorial()
    {
        showNextTutorial = null;
        request_Reward = new requestReward(RequestNetworkSend);

        StartCoroutine(TweenScaleIn());
    }
    #endregion Home
    #region League
    public void ShowLeagueTutorial()
    {
        showNextTutorial = new nextPage(CheckLanguage);
        showNextTutorial += new nextPage(ShowSecondLeagueTutorial);

    }
    void ShowSecondLeagueTutorial()
    {
        showNextTutorial = null;
        request_Reward = new requestReward(RequestNetworkSend);
        StartCoroutine(TweenScaleIn());
    }
    #endregion League
    #region World
    public void ShowWorldTutorial()
    {

        // += appends to whatever the field already holds; on a fresh popup the field starts null,
        // so this builds the same two steps as the home version.
        showNextTutorial += new nextPage(CheckLanguage);
        showNextTutorial += new nextPage(ShowSecondWorldTutorial);

    }
    void ShowSecondWorldTutorial()
    {
        showNextTutorial = null;
        request_Reward = new requestReward(RequestNetworkSend);
        StartCoroutine(TweenScaleIn());

    }
    #endregion World
    #region Player
    public void ShowPlayerTutorial()
    {

        showNextTutorial += new nextPage(CheckLanguage);
        showNextTutorial += new nextPage(ShowSecondPlayerTutorial);

    }
    void ShowSecondPlayerTutorial()
    {
        showNextTutorial = null;
        request_Reward = new requestReward(RequestNetworkSend);
        StartCoroutine(TweenScaleIn());

    }
    #endregion Player
    #region Squad
    public void ShowSquadTutorial()
    {

        showNextTutorial += new nextPage(CheckLanguage);
        showNextTutorial += new nextPage(ShowSecondSquadTutorial);

    }
    void ShowSecondSquadTutorial()
    {
        showNextTutorial = null;
        request_Reward = new requestReward(RequestNetworkSend);
        StartCoroutine(TweenScaleIn());

    }
    #endregion

    /// <summary>
    /// Registers this object as the single instance that InstantiatePrefab checks for.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        _this = this;
        teacherBoxList = new List<GameObject>();

        isPos = true;
    }
    protected override void PreStart( object[] aoParam )
    {
        base.PreStart( aoParam );
        


        // A dark overlay under the popup. TweenComplete hides it when a tween ends.
        darkCollider = Instantiate(Resources.Load("Prefab/Tutorial/DarkCollider"), Vector3.zero, Quaternion.identity) as GameObject;
        darkCollider.transform.parent = this.transform;

        page = 0;

        // aoParam[0] must be a boxed int, because unboxing any other type throws
        // InvalidCastException; for example, 3 gives WORLD.
        current_stat = (TUTORIAL_INDEX)(int)aoParam[ 0 ];


        // Loads page 1's image before the switch queues page 2.
        CheckLanguage();

        // NONE or an unknown index queues nothing, so the first EXIT goes straight to unloading
        // the bundle.
        switch (current_stat)
        {
            case TUTORIAL_INDEX.MAINHOME:
                ShowHomeTutorial();
                break;
            case TUTORIAL_INDEX.LEAGUE:
                ShowLeagueTutorial();
                break;
            case TUTORIAL_INDEX.WORLD:
                ShowWorldTutorial();
                break;
            case TUTORIAL_INDEX.PLAYER:
                ShowPlayerTutorial();
                break;
            case TUTORIAL_INDEX.SQUAD:
                ShowSquadTutorial();
                break;
        }

        StartCoroutine(TweenScaleIn());

    }


    void FindChildUIController()
    {

       
        
    }
    void infoTextSetting(int tableIndex, Vector3 infoPos  )
    {
        if (!ballonBox)
        {
            ballonBox = Resources.Load("Prefab/Tutorial/TextSet") as GameObject;
        }

        if (StringData.dicTutorial.ContainsKey(tableIndex ))
        {
            tempText = StringData.dicTutorial[tableIndex].GetDesc();
        }

        GameObject tempObject = (GameObject)Instantiate(ballonBox) as GameObject;
        tempObject.name = "TextSet" + tableIndex;
        tempObject.GetComponent<InfoTextBox>().SetText(tempText);
        tempObject.transform.parent = this.transform;
        tempObject.transform.localScale = Vector3.one;
        tempObject.transform.localPosition = infoPos;

        teacherBoxList.Add(tempObject);
        

    }

    /// <summary>
    /// Each frame moves the scale halfway to one: 0.5, 0.75, 0.875, 0.9375, 0.96875. It stops after
    /// five frames and snaps to exactly one. Resetting the position here also undoes an earlier
    /// slide-out.
    /// </summary>
    IEnumerator TweenScaleIn()
    {
        
        float time = 0.5f;
        transform.position = Vector3.zero;
        transform.localScale = Vector3.zero;

        while( transform.localScale.x < 0.95f)
        {
            
            transform.localScale = Vector3.Lerp(this.transform.localScale, Vector3.one, time);
            yield return null;
        }

        // Pairs with the AMisc.Progress(true, ...) call that TweenLeftMoveOut makes before running
        // the next page.
        AMisc.Progress( false, true, -1 );
        this.transform.localScale = Vector3.one;
        this.transform.position = Vector3.zero;
        TweenComplete();
    }
    IEnumerator TweenScaleOut()
    {
       
        float time = 0.5f;
        while (this.transform.localScale.x > 0.05f)
        {

            this.transform.localScale = Vector3.Lerp(this.transform.localScale, Vector3.zero, time);
            yield return null;
        }

        this.transform.localScale = Vector3.zero;
        TweenComplete();

        foreach (GameObject box in teacherBoxList)
        {
            Destroy(box);
        }

        teacherBoxList.Clear();


        if( request_Reward != null)
        {
            request_Reward(current_stat);
            SMainMenu._this.BackScene(false, false);
        }

        if (showNextTutorial != null)
            showNextTutorial();

    }

    /// <summary>
    /// The lerp factor grows by 0.1 each frame, and the position snaps to the target once it is
    /// within 100 units. Starting from x = 0, the position goes -150, -420, -744, -1046.4, -1273.2,
    /// -1409.28 and then snaps to -1500, so the slide takes six frames.
    /// </summary>
    IEnumerator TweenLeftMoveOut()
    {

        float time = 0.1f;
        Vector3 moveToPos = new Vector3(-1500, 0, 0);

        while (this.transform.position.x > moveToPos.x)
        {

            this.transform.position = Vector3.Lerp(this.transform.position, moveToPos, time);
            time += 0.1f;

            if (this.transform.position.x - moveToPos.x < 100)
                this.transform.position = moveToPos;

            yield return null;
        }

        TweenComplete();


        foreach (GameObject box in teacherBoxList)
        {
            Destroy(box);
        }

        teacherBoxList.Clear();


        // Last page only: records the finish, leaves the scene and restores the back action saved
        // in InstantiatePrefab.
        if (request_Reward != null)
        {
            request_Reward(current_stat);
            SMainMenu._this.BackScene(false, false);
            SMainMenu._this.SetBackAction(mainBackAction);
        }

        // Otherwise a page is queued: show progress, load the next image and scale back in; with
        // nothing queued, the tutorial bundle is unloaded.
        if( showNextTutorial != null )
        {

            AMisc.Progress( true, true, -1 );
            showNextTutorial();

        }
        else
           AMiscGame.UnloadTutorialBundle( ); 
    }
    /// <summary>
    /// Hides the dark overlay once a tween has finished; it stays hidden for later pages.
    /// </summary>
    void TweenComplete()
    {
        if (darkCollider)
        {
            darkCollider.SetActive(false);
        }
    }

    /// <summary>
    /// Only logs which tutorial finished, and for MAINHOME also turns the home screen's colliders
    /// back on. Clearing request_Reward and resetting current_stat to NONE make the reward step run
    /// once.
    /// </summary>
    void RequestNetworkSend(TUTORIAL_INDEX index)
    {
        switch (index)
        {
            case TUTORIAL_INDEX.MAINHOME:
                Debug2.Log("Request Network Home reward ");
                GlobalHome._this.HomeColliderOn();

                break;
            case TUTORIAL_INDEX.LEAGUE:
                Debug2.Log("Request Network League reward ");

                break;
            case TUTORIAL_INDEX.PLAYER:
                Debug2.Log("Request Network Player reward ");

                break;
            case TUTORIAL_INDEX.WORLD:
                Debug2.Log("Request Network World reward ");

                break;
            case TUTORIAL_INDEX.SQUAD:
                Debug2.Log("Request Network Squad reward ");

                break;
        }

        request_Reward = null;

        current_stat = TUTORIAL_INDEX.NONE;

       
    }

    /// <summary>
    /// Loads the next page's image from the tutorial asset bundle onto this object's sprite. The
    /// key is the language string, the tutorial index, a dash and the page; for example, LEAGUE
    /// page 2 gives the language string followed by "2-2".
    /// </summary>
    void CheckLanguage()
    {
        page++;
        exSprite image = GetComponent<exSprite>();
        
        string temp = SharedData.GetCurrLanguage () + ((int)current_stat).ToString() + "-" + page;
        Texture2D one = SharedData.wwwTutorialImage.assetBundle.Load( temp ) as Texture2D;

        image.renderer.material.mainTexture = one;

        image.Commit( );
    }
   
    
}
