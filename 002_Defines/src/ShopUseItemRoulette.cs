/*
 * Runs a horizontal item roulette that always lands on a preset winning item, and counts down a
 * remaining-time display. InstantiatePrefab allows a single instance. PreStart receives the shop
 * list object to hide while open. Init stores the item IDs, the winning ID and the seconds left,
 * and a 0.1 second timer in Start then calls TweenIn, which builds the strip and scales the panel
 * in. Update speeds the strip up while spinning; after the stop touch it slows the strip until the
 * winner sits near x = 0. The reward effects then play, and a coroutine hides the roulette, resets
 * the timer and calls the buy-items callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Defines;

public class ShopUseItemRoulette : PopupScene
{
    /// <summary>
    /// The cached prefab and the live instance; DeDestroy clears both so a later InstantiatePrefab
    /// can run again.
    /// </summary>
    public static GameObject         _goPrefab;
    public static ShopUseItemRoulette    _this;

    /// <summary>
    /// Horizontal spacing between cells, used both for the first layout and when a cell wraps back
    /// to the right end.
    /// </summary>
    private float _fItemGap = 205f;
    /// <summary>
    /// Scales the per-frame step together with _fTimeTick; it drops to 2 once the winner is within
    /// 40 units of the centre.
    /// </summary>
    private float _fMoveSpeed = 20f;

    public GameObject _goTween;
    public GameObject _goItems;
    public exSprite _sprBorder;
    public T3DynamicFont _dfontMessage;
    public Camera _camRoulette;

    public T3SpriteButton _sprTouch;
    public exSprite _sprHide;
    public T3DynamicFont _dfontHide;
    public T3DynamicFont _dfontTime;

    private GameObject _goShopList = null;
    private bool _bBorderImg1 = true;
    /// <summary>
    /// Init sets this to the winner's position in the ID list, and MakeItemRoulette remaps it to
    /// its position in the built strip; -1 means there is no winner and the roulette is hidden.
    /// </summary>
    private int _iGetIndex = -1;
    private float _fOriScaleX = 1f;
    private float _fOriScaleY = 1f;

    private LoginNet.DelegateRunResponseBuyItems _delRunResponseBuyItems;
    private List<int> _listItemsID;
    private List<STItems> _listItemRoulette;
    private List<GameObject> _listPackageItem;

    private string _texRouletteBorder1;
    private string _texRouletteBorder2;

    public GameObject _goLeft;
    public GameObject _goRight;

    /// <summary>
    /// Index of the rightmost cell, so a wrapping cell can be placed one gap to its right.
    /// </summary>
    private int _iLastCount = 0;

    /// <summary>
    /// Works as a speed factor rather than a clock: it climbs to 2 while spinning, then falls while
    /// stopping and is held at 0.5.
    /// </summary>
    private float _fTimeTick = 0;
    private float _fImgTick = 0;
    private bool _bRouletteStart = false;
    private bool _bRouletteStop = false;
    private int _iGetID = 0;

    private float _fRemainTime;

    public static void DeDestroy()
    {
        _this = null;
        _goPrefab = null;
    }
    //----------------------------------------------------------------
    public static ShopUseItemRoulette InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        // Returns null when an instance already exists; _this is set in Awake.
        if (null != _this)
            return null;

        if (null == _goPrefab)
            _goPrefab = Resources.Load("Prefab/Shop/ShopUseItemRoulette") as GameObject;

        var scr = SMainMenu._this.AddSubScene(goParent, _goPrefab, aParam) as ShopUseItemRoulette;
        return scr;
    }
    //----------------------------------------------------------------
    protected override void PreStart(params object[] aoParam)
    {
        base.PreStart(aoParam);

        // The first parameter must be a GameObject, because the cast throws otherwise; a null
        // value just skips hiding the shop list.
        _goShopList = (GameObject)aoParam[0];
    }

    public override void Start()
    {
        base.Start();

        GameObject ro_camera = GameObject.Find("Roulette Camera");
        if (ro_camera != null)
        {
            Camera cam = ro_camera.GetComponent<Camera>();
            // Fits the orthographic size to the aspect ratio relative to 1080x640. For example, at
            // 1920x1080, x is 1.778, y is 1.6875, x2y is 0.949 and the size is about 337; at
            // 1080x640 it stays at 320.
            float x = Screen.width / 1080.0f;
            float y = Screen.height / 640.0f;
            float x2y = y / x;
            float cam_Size = 320.0f / x2y;
            cam.orthographicSize = cam_Size;
            ro_camera.GetComponent<ViewportScale>().Init(760, 500);

            // The x coordinate of the view's right edge, used to pin the left and right objects to
            // the two screen edges.
            Vector3 cam_y = cam.ViewportToWorldPoint(Vector3.one);
            float cam_x = cam_y.x;
            _goLeft.transform.position = new Vector3(-cam_x, _goLeft.transform.position.y, _goLeft.transform.position.z);
            _goRight.transform.position = new Vector3(cam_x, _goRight.transform.position.y, _goRight.transform.position.z);
        }
    
        if (null != _goShopList) {
            _goShopList.SetActive(false);
        }

        iTween.UpdateTime(gameObject, iTween.Hash("time", 0.1f, "oncompletetarget", gameObject,
            "oncomplete", "TweenIn", "oncompleteparams", base.gameObject.transform.parent.gameObject));



    }

    public override void Awake()
    {
        base.Awake();
        _this = this;
        _listItemRoulette = new List<STItems>();
        _listItemsID = new List<int>();
        _listPackageItem = new List<GameObject>();
    }

    public void Init(LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, List<int> listItems, int RemainTime, int iGetID)
    {
        SMainMenu._this._scrStatusBar.Down();

        _delRunResponseBuyItems = delRunResponseBuyItems;
        _listItemsID = listItems;
        _iGetID = iGetID;
        _fRemainTime = RemainTime;

        // If the winning ID appears more than once, the last match wins; if it never appears, the
        // index stays -1.
        for (int i = 0; i < _listItemsID.Count; i++)
        {
            if (_iGetID == _listItemsID[i])
                _iGetIndex = i;
        }

        if (_iGetIndex < 0)
        {
            HideRoulette();
        }
        else
        {
            _sprHide.gameObject.SetActive(false);
        }

        _texRouletteBorder1 = "shop_roulette_border_1";
        _texRouletteBorder2 = "shop_roulette_border_2";
        AMiscGame.SetGameText(_dfontMessage, 378);
    }

    public override void TweenIn(GameObject goParent)
    {
        // The order matters: MakeItemRoulette fills the item list and remaps the winner index that
        // MakeRoulette and Update rely on.
        MakeItemRoulette();
        MakeRoulette();

        // Remembers the designed scale so the panel can grow back to it from 0.2.
        _fOriScaleX = _goTween.transform.localScale.x;
        _fOriScaleY = _goTween.transform.localScale.y;
        _goTween.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        iTween.ScaleTo(_goTween, iTween.Hash("x", _fOriScaleX, "y", _fOriScaleY, "easeType", iTween.EaseType.easeOutBack, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true));

    }

    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);
        // Spinning starts by itself once the panel has scaled in, but only if a winner exists.
        if (_iGetIndex >= 0)
        {
            _bRouletteStart = true;
        }
    }

    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        // The bDestroy argument is ignored, and true is always passed to the completion handler.
        iTween.ScaleTo(_goTween, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeInBack, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true));
    }

    public override void OnTweenOutComplete(bool bDestroy)
    {
        if (null != _goShopList)
        {
            _goShopList.SetActive(true);
        }
        SShop._this.BackActionShopPopupBilling();
        SMainMenu._this._scrStatusBar.Up();
        base.OnTweenOutComplete(bDestroy);
    }

    private void MakeItemRoulette()
    {
        _listItemRoulette.Clear();
        int iGetIndex = -1;

        for (int i = 0; i < _listItemsID.Count; i++)
        {
            // IDs that are missing from SharedData.listItems are skipped and the winner index is
            // remapped. For example, with IDs [5, 9, 7], the winner at 2 and 9 missing, the strip
            // is [5, 7] and the winner index becomes 1.
            STItems stItem = SharedData.listItems.Find(element => element._iItemID == _listItemsID[i]);
            if (null != stItem)
            {
                if (i == _iGetIndex)
                    iGetIndex = _listItemRoulette.Count;
                _listItemRoulette.Add(stItem);
            }
        }

        _iGetIndex = iGetIndex;
        if (_iGetIndex < 0)
            HideRoulette();
    }

    /// <summary>
    /// Cells are laid out at x = -616 + i * 205, so cell 0 sits at -616 and cell 3 at -1.
    /// </summary>
    private void MakeRoulette()
    {
        for (int i = 0; i < _listItemRoulette.Count; i++)
        {
            GameObject goPackageItem = (GameObject)Instantiate(Resources.Load("Prefab/Shop/ShopUseItemRouletteItem"));
            goPackageItem.name = "ItemRoulette" + i;
            goPackageItem.transform.parent = _goItems.transform;
            goPackageItem.transform.localScale = Vector3.one;

            ShopUseItemRouletteItem scrPackageItem = goPackageItem.GetComponent<ShopUseItemRouletteItem>();
            scrPackageItem.SetItem(_listItemRoulette[i]);

            float _listX = i * _fItemGap;
            goPackageItem.transform.localPosition = new Vector3(-616 + _listX, 0, 0);

            _listPackageItem.Add(goPackageItem);
        }

        _iLastCount = _listPackageItem.Count - 1;
    }

    public override void Update()
    {
        UpdateRemainTime();
        // Nothing moves unless the roulette is spinning or stopping.
        if (_bRouletteStart || _bRouletteStop)
        {
            _fImgTick += Time.deltaTime;
            if (_bRouletteStart)
            {
                _fTimeTick += Time.deltaTime;
            }
            else
            {
                _fTimeTick -= Time.deltaTime;
            }

            if (_bRouletteStart)
            {
                if (_fTimeTick >= 2f) _fTimeTick = 2f;
            }
            else if (_bRouletteStop && _fTimeTick <= 0.5f)
            {
                _fTimeTick = 0.5f;

                {
                    Vector3 vec3Local = _listPackageItem[_iGetIndex].transform.localPosition;

                    // Within 40 units of the centre the step becomes 2 * 0.5 = 1 unit per frame,
                    // compared with 20 * 2 = 40 at full spin, so the 4-unit window below cannot be
                    // skipped.
                    if (vec3Local.x < 40f && vec3Local.x > -40f)
                    {
                        _fMoveSpeed = 2;
                    }
                    if (vec3Local.x < 2f && vec3Local.x > -2f)
                    {
                        // Zeroing the factor here means the loop below moves nothing on this
                        // frame, so the winner stays centred.
                        _fTimeTick = 0;
                        _bRouletteStop = false;
                        _bRouletteStart = false;
                        RewardRouletteItem();
                    }
                }

            }

            for (int i = 0; i < _listPackageItem.Count; i++)
            {
                // The step is speed times factor per frame; it is not scaled by deltaTime, so the
                // spin rate follows the frame rate.
                float fItemX = _listPackageItem[i].transform.localPosition.x - _fMoveSpeed * _fTimeTick;

                // A cell past -1000 wraps to one gap to the right of the current last cell and
                // becomes the new last cell.
                if (fItemX < -1000f)
                {
                    fItemX = _listPackageItem[_iLastCount].transform.localPosition.x + _fItemGap;
                    if (i == 0)
                    {
                        // When cell 0 wraps, the cell it is placed after is moved later in this
                        // same loop, so the step is subtracted here to keep the gap at 205.
                        fItemX -= _fMoveSpeed * _fTimeTick;
                    }
                    _iLastCount = i;
                }
                _listPackageItem[i].transform.localPosition = new Vector3(fItemX, _listPackageItem[i].transform.localPosition.y, _listPackageItem[i].transform.localPosition.z);

                // Swaps between the two border images each time TWEEN_TIME seconds have built up
                // while the roulette moves.
                if (_fImgTick >= TWEEN_TIME)
                {
                    _fImgTick -= TWEEN_TIME;
                    if (_bBorderImg1)
                    {
                        AMisc.SetImage(_sprBorder, _texRouletteBorder2, false);
                    }
                    else
                    {
                        AMisc.SetImage(_sprBorder, _texRouletteBorder1, false);
                    }
                    _bBorderImg1 = !_bBorderImg1;
                }
            }
        }

    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
            // The first touch starts a spin and the second starts the stop and disables the
            // button; touches made while stopping are ignored.
            case 7401:
                if (_bRouletteStart == false && _bRouletteStop == false)
                {
                    _fTimeTick = 0;
                    _bRouletteStart = true;
                    _bRouletteStop = false;
                }
                else if (_bRouletteStart && _bRouletteStop == false)
                {
                    _bRouletteStart = false;
                    _bRouletteStop = true;
                    _sprTouch.SetEnable(false);
                }
                break;
        }
    }

    private void RewardRouletteItem()
    {
        if (_iGetIndex >= 0 && _iGetIndex < _listPackageItem.Count)
        {
            // Moves the winning cell to z = -5 so it is drawn in front of its neighbours during
            // the effects.
            Vector3 vecZ = _listPackageItem[_iGetIndex].transform.localPosition;
            vecZ.z = -5;
            _listPackageItem[_iGetIndex].transform.localPosition = vecZ;
        }

        GameObject goEffect1 = EffectPlay("Effect/Prefab/Etc/Gacya_Back", -1f);
        // The front effect sits at z = -40, ahead of the back and middle effects at -1.
        GameObject goEffect2 = EffectPlay("Effect/Prefab/Etc/Gacya_Front", -40f);
        GameObject goEffect3 = EffectPlay("Effect/Prefab/Etc/Gacya_Middle", -1f);

        AMisc.PlayAni(goEffect1);
        AMisc.PlayAni(goEffect3);
        AMisc.PlayAni(goEffect2);

        StartCoroutine(EndRouletteEffect());
    }

    GameObject EffectPlay(string strPath, float fZ)
    {
        GameObject goParticle = (GameObject)Instantiate(Resources.Load(strPath));
        // Removes the "(Clone)" suffix that Unity adds to instantiated object names.
        goParticle.name = goParticle.name.Replace("(Clone)", string.Empty);

        Vector3 vec3Local = goParticle.transform.localPosition;
        vec3Local.z = fZ;

        T3BaseObject.SetParent(goParticle, _goItems, vec3Local);
        return goParticle;
    }

    public IEnumerator EndRouletteEffect()
    {
        // Waits 1.5 seconds so the reward effects can play before the roulette is hidden.
        yield return new WaitForSeconds(1.5f);

        HideRoulette();

        // Resets the countdown to 86400 seconds, which is 24 hours.
        _fRemainTime = 86400.0f;

        if (_delRunResponseBuyItems != null)
        {
            _delRunResponseBuyItems();
        }
    }

    void HideRoulette()
    {
        _sprHide.gameObject.SetActive(true);
        AMiscGame.SetGameText(_dfontHide, 379);
        _sprTouch.SetEnable(false);
    }

    /// <summary>
    /// For example, 3725.4 seconds truncates to 3725 seconds, which is 62 minutes and 5 seconds, so
    /// it shows "01 : 02 : 05". Hours are not wrapped at 24.
    /// </summary>
    void UpdateRemainTime()
    {
        // At zero or below the display shows zeros and the timer stops counting down.
        if (_fRemainTime <= 0.0f)
        {
            AMisc.SetTextDynamic(_dfontTime, "00 : 00 : 00");
            return;
        }

        _fRemainTime -= Time.deltaTime;

        int iTotalSec = (int)_fRemainTime;

        int iTotalMin = iTotalSec / 60;
        int iSec = iTotalSec % 60;

        int iMin = iTotalMin % 60;
        iTotalMin = iTotalMin / 60;
        int iHour = iTotalMin;

        AMisc.SetTextDynamic(_dfontTime, string.Format("{0:d2} : {1:d2} : {2:d2}", iHour, iMin, iSec));
    }
}
