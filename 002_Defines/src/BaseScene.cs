/*
 * Common base for scene components. Awake strips the clone suffix from the object name and
 * registers the scene with the T3ButtonManager on the shared "SRoot" object; OnDestroy unregisters
 * it unless the application is quitting. Start first runs PreStart with any parameters stored
 * earlier by SetPreStartParams. If the scene's name is a key in SharedData.dicScenes, Start then
 * sends a cache-service scene check with the mapped priority through the shared LoginNet. The
 * tween methods move the parent and the scene by a fixed offset at once and call their completion
 * handlers directly, so touch lock is set and cleared in the same call.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseScene : T3BaseTouchListener
{
    //Scene

    protected const int         SCENE_MOVE_POS_X            = 1300;
    public const float          TWEEN_TIME      = 0.3f;
    public const float          TWEEN_DELAY     = 0.25f;
    /// <summary>
    /// Shared by all scenes; it must be assigned before Start runs on any scene whose name appears
    /// in SharedData.dicScenes, since Start dereferences it there.
    /// </summary>
    public static LoginNet      _loginNet = null;

    private static T3Toast      _toast  = null;

    /// <summary>
    /// Filled by SetPreStartParams and read once by Start through PreStart, so parameters must be
    /// set after instantiation and before Start; if never set it stays null.
    /// </summary>
    protected object[]          _aoParam    = null;

    public static GameObject    _goRoot     = null;
    /// <summary>
    /// Set by OnApplicationQuit so that OnDestroy skips unregistering while the application shuts
    /// down.
    /// </summary>
    public static bool          _bAppQuit   = false;

    [HideInInspector]
    public bool                 _bLockTouch = false;
    [HideInInspector]
    public int                  _iRequestState;
    public object[]             _aParam;
    protected List<object>      _listParam  = new List<object>();	// pass parameter list.

    //----------------------------------------------------------------
    #region mono function
    public virtual void OnPreDestroy(GameObject goParent)
    {
        if(null != goParent)
        {
            TweenOut(goParent);
        }
    }

    public virtual void OnDestroy()
    {
        if(true == _bAppQuit)
            return;

        if(null != _goRoot)
        {
            T3ButtonManager buttonManager = _goRoot.GetComponent<SRoot>().GetComponent<T3ButtonManager>();
            buttonManager.RemoveSceneListener(this);
        }
    }

    public virtual void OnApplicationQuit()
    {
        _bAppQuit = true;
        return;
    }

    public virtual void OnBecameInvisible()
    {
    }

    public virtual void OnBecameVisible()
    {
    }

    public virtual void OnApplicationFocus(bool bPause)
    {
    }

    public virtual void OnApplicationPause(bool bPause)
    {
    }

    public override void Awake()
    {
        // Removes the instantiation suffix so the name matches SharedData.dicScenes keys, e.g.
        // "Lobby(Clone)" becomes "Lobby".
        name = name.Replace("(Clone)", string.Empty);
        // The first scene to wake looks the root up by name and later scenes reuse it; an "SRoot"
        // object carrying a T3ButtonManager must exist.
        if (null == _goRoot)
            _goRoot = GameObject.Find("SRoot");

        T3ButtonManager buttonManager = _goRoot.GetComponent<T3ButtonManager>();
        buttonManager.AddSceneListener(this);
    }

    public virtual void SetPreStartParams(params object[] aParam)
    {
        _aoParam = aParam;
    }

    protected virtual void PreStart(object[] aoParam)
    {
    }

    public override void Start()
    {
        PreStart(_aoParam);

        if (SharedData.dicScenes != null && SharedData.dicScenes.ContainsKey(name))
        {
            // The priority stored for this scene name is forwarded unchanged to the cache-service
            // check.
            int iPriority = SharedData.dicScenes[name];
            _loginNet._kProxyCache.RequestCheckScene(Defines.E_SERVICE.CACHE, iPriority);
        }
    }

    public virtual void BackStart()
    {
        // Returning to a scene reinstalls it as the LoginNet's current scene before touch is
        // unlocked.
        if (_loginNet != null)
            _loginNet.SetScene(this);

        _bLockTouch = false;
    }
    
    // Update is called once per frame
    public virtual void Update()
    {
    }

    #endregion
    //----------------------------------------------------------------
    #region calling function
    public virtual void Request(int iRequestState, params object[] aParam)
    {
        _aParam = aParam;
        // The base only records the last request for overrides to read; it sends nothing itself.
        _iRequestState = iRequestState;
    }
    #endregion

    //----------------------------------------------------------------
    #region other function
    public string GetName()
    {
        return name;
    }

    public static void Toast(string strTemp, float fSec = 3)
    {
        // Found by object name on first use and cached in the static field, so an object named
        // "Toast" with a T3Toast must be present.
        if (null == _toast)
            _toast = GameObject.Find("Toast").GetComponent<T3Toast>();
        _toast.Message(strTemp, fSec);
        _toast.Show();
    }

    public static void ToastHide()
    {
        if (null == _toast)
            _toast = GameObject.Find("Toast").GetComponent<T3Toast>();
        _toast.Hide();
    }
    #endregion

    //----------------------------------------------------------------
    #region tween function
    public virtual void TweenIn(GameObject goParent)
    {
        // Instant shift: a parent at x 0 moves to -1300 while this scene is placed at x 1300;
        // touch is locked and then unlocked by OnTweenInComplete within the same call.
        goParent.transform.localPosition = new Vector3(goParent.transform.localPosition.x - SCENE_MOVE_POS_X, goParent.transform.localPosition.y, goParent.transform.localPosition.z);
        gameObject.transform.localPosition = new Vector3(SCENE_MOVE_POS_X, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
        _bLockTouch = true;

        OnTweenInComplete(true);
        return;
    }

    public virtual void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        // Moves the parent right by the same 1300 that TweenIn subtracted, then schedules a
        // zero-length iTween on the parent whose completion calls OnTweenInComplete(false) there.
        goParent.transform.localPosition = new Vector3(goParent.transform.localPosition.x + SCENE_MOVE_POS_X, goParent.transform.localPosition.y, goParent.transform.localPosition.z);

        iTween.UpdateTime(goParent, iTween.Hash("time", 0, "delay", 0, 
            "oncompletetarget", goParent, "oncomplete", "OnTweenInComplete", "oncompleteparams", false));

        OnTweenOutComplete(bDestroy);
        return;
    }

    public virtual void OnTweenInComplete(bool bChild)
    {
        _bLockTouch = false;
        return;
    }

    public virtual void OnTweenOutComplete(bool bDestroy)
    {
        // Destroys at once when asked, otherwise only deactivates the object and keeps it.
        if (true == bDestroy)
            GameObject.DestroyImmediate(gameObject);
        else
            gameObject.SetActive(false);
        _bLockTouch = false;
        return;
    }
    #endregion
}
