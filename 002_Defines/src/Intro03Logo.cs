/*
 * Shows the intro logo and, after about 2.8 seconds, either moves the intro to the effect state or
 * first opens a language picker when StringData._bShowLanguagePopup is set. Visible instantiates
 * the prefab and arms the static timer, Start registers the instance in _this and sets the logo
 * image, and Update waits for the timer. The picker fills a two-column list through the nested
 * adapter, which reads and writes the selection fields on _this, so _this must be set before any
 * rows are built. Confirming saves the language and reloads strings; after a shrink tween, the
 * object is destroyed and the state advances.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Intro03Logo : PopupScene {
    public exSprite _sprLogo;
    /// <summary>
    /// The timer and flag are static, so every instance shares them; Update does nothing until
    /// Visible resets the timer and sets the flag.
    /// </summary>
    static float _fTime;
    
    static bool _bUpdate;

    public GameObject _goLanguagePopup;
    public GameObject _goLanguagePopupPopup;
    public T3DynamicFont _fontTitle;
    public T3DynamicFont _fontDesc;
    public T3Button _buttonOK;

    public T3ListViewShuttleVertical _listView;
    EfficientAdapter _adapter;

    /// <summary>
    /// The language the popup marks as chosen. SetCell checks the cell whose type equals it, and a
    /// tap in OnTouchUp changes it.
    /// </summary>
    public Defines.LanguageType _selectType;
    /// <summary>
    /// The cell currently drawn as checked. SetCell sets it while rows are built and a tap replaces
    /// it, so the previous cell can be unchecked.
    /// </summary>
    public LanguagePopCell _selectCell;

    public static Intro03Logo _this = null;
    public override void OnDestroy() {
        base.OnDestroy();
        _this = null;
    }        
    
    public static void Visible(SIntro intro) {
        GameObject goPrefabIntroLogo = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Title/Logo"));
        T3BaseObject.SetParent(goPrefabIntroLogo, intro.gameObject);
        _fTime = 0;       
        _bUpdate = true;
    }

    public override void Start() {
        _this = this;
        AMisc.SetImage(_sprLogo, "Images/intro/logo2", false);
    }

    public override void Update() {
        if (_bUpdate) {
            _fTime += Time.deltaTime;
            if (2.8f < _fTime) {
                _fTime = 0;
                // Clearing the flag keeps Update from entering this branch again while the popup
                // is open.
                _bUpdate = false;

                if (StringData._bShowLanguagePopup) {
                    SetLanguagePopup(true);
                    InitPopup();
                }
                else {
                    GameObject.Destroy(gameObject);
                    SIntro._this.SetState(SIntro.E_STATE.S05_EFFECT);
                }
            }
        }
    }

    void InitPopup() {
        AMisc.SetTextDynamic(_fontTitle, StringData.dicNetworkMsg[51].GetDesc());
        AMisc.SetTextDynamic(_fontDesc, StringData.dicNetworkMsg[52].GetDesc());
        _buttonOK.SetText("font", "Confirm");

        // SetPopup, called below, replaces this with the stored current language.
        _selectType = Defines.LanguageType.ENG;

        // The adapter and the list view reference each other: the view asks the adapter for rows,
        // and the adapter keeps the view.
        _adapter = new EfficientAdapter();
        _listView.SetAdapter(_adapter);
        _adapter.SetScrollView(_listView);

        SetPopup();
    }

    public void SetPopup() {
        _selectType = SharedData.GetCurrLanguage();
        _selectCell = null;

        List<Defines.LanguageType> list = new List<Defines.LanguageType>();

        // Types 0 to 6 are listed in enum order, seven entries, which the adapter shows as four
        // rows.
        for (int i = 0; i < 7; i += 1) {
            list.Add((Defines.LanguageType)i);
        }

        SetList(list);
    }

    void SetList(List<Defines.LanguageType> list) {
        _adapter.SetData(list);
        _adapter.notifyDataSetChanged(true);
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
        // Touches are ignored while a loading indicator runs.
        if (T3Loading.IsRun())
            return;

        switch (button.iTag) {

            case 20013://언어 선택
                {
                    // Unchecks the previous cell before checking the tapped one, so only one cell
                    // shows the check.
                    _selectCell.Checked(false);
                    LanguagePopCell cell = button.gameObject.GetComponent<LanguagePopCell>();
                    _selectType = cell._eType;
                    _selectCell = cell;
                    _selectCell.Checked(true);
                    return;
                }

            case 20014://확인
                {
                    // The shrink tween starts first, and the language is saved and strings
                    // reloaded in this same call. The object is destroyed later, when the tween's
                    // completion callback runs.
                    SetLanguagePopup(false);
                    SharedData.SetCurrLanguage(_selectType);
                    StringData.ClearInstall();
                    StringData.LoadInstall();
                    return;
                }
        }
    }

    void SetLanguagePopup(bool bEnable) {
        if (bEnable) {
            _goLanguagePopup.SetActive(true);
            // Brings the popup to y 0; SetLanguagePopupOut parks it back at y 800.
            _goLanguagePopup.transform.localPosition = new Vector3(_goLanguagePopup.transform.localPosition.x, 0, _goLanguagePopup.transform.localPosition.z);
        }
        else {
            // Shrinks the inner panel to a tenth of its size over 0.2 seconds, then iTween calls
            // SetLanguagePopupOut on this object by name.
            iTween.ScaleTo(_goLanguagePopupPopup, iTween.Hash("x", 0.1f, "y", 0.1f, "easeType", iTween.EaseType.easeInOutQuart, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "SetLanguagePopupOut"));
        }
    }

    void SetLanguagePopupIn() {
    }

    void SetLanguagePopupOut() {
        _goLanguagePopup.transform.localPosition = new Vector3(_goLanguagePopup.transform.localPosition.x, 800, _goLanguagePopup.transform.localPosition.z);
        // Restores scale 1 so the panel is full size if it is shown again.
        _goLanguagePopupPopup.transform.localScale = new Vector3(1, 1, 1);
        _goLanguagePopup.SetActive(false);

        // Destroying the object and advancing the state happen here, after the tween has finished.
        GameObject.Destroy(gameObject);
        SIntro._this.SetState(SIntro.E_STATE.S05_EFFECT);
    }


    #region EfficientAdapter
    /// <summary>
    /// Lays out languages two per row: row p holds list entries 2p and 2p+1.
    /// </summary>
    public class EfficientAdapter : T3BaseShuttleAdapter {
        List<Defines.LanguageType> _listData;

        public void SetData(List<Defines.LanguageType> listData) {
            _listData = listData;
            // Empties the list of tracked row objects without destroying them.
            _listGo.Clear();
        }
        public List<Defines.LanguageType> GetData() {
            return _listData;
        }

        List<GameObject> _listGo = new List<GameObject>();
        public List<GameObject> GetListGo() {
            return _listGo;
        }

        public override int getCount() {
            // Two languages per row, rounded up: 7 entries give ceil(3.5) = 4 rows.
            return (int)Mathf.Ceil(_listData.Count * 0.5f);
        }

        public override int getShuttleCount() {
            return 5;
        }
        public override int getShuttleSeekJump() {
            return 1;
        }
        public override int getShuttleWidth() {
            return 45;
        }

        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx) {
            // The prototype is loaded once and handed back through ref, so later calls reuse it.
            if (null == goProto) {
                goProto = (GameObject)Resources.Load("prefab/Setting/LaunguageLine");
            }
            GameObject go = GameObject.Instantiate(goProto) as GameObject;
            // Each created row is named "pi" plus its shuttle index and recorded in _listGo.
            go.name = "pi" + iShuttleIdx;

            _listGo.Add(go);
            return go;
        }

        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition) {
            SetCell(spriteParent, iPosition, iShuttleIdx);
            yield return null;
        }

        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition) {
            SetCellNull(spriteParent);
            yield return null;
        }

        private void SetCell(exSpriteBase spriteCell, int iPosition, int iShuttleIdx) {
            // Finds the scene object whose name matches the cell sprite's name, then its LeftBtn
            // and RightBtn children, each carrying a LanguagePopCell.
            GameObject goParent = GameObject.Find(spriteCell.name);
            GameObject goLeftButton = goParent.transform.Find("LeftBtn").gameObject;
            GameObject goRightButton = goParent.transform.Find("RightBtn").gameObject;

            LanguagePopCell cellLeft = goLeftButton.GetComponent<LanguagePopCell>();
            LanguagePopCell cellRight = goRightButton.GetComponent<LanguagePopCell>();

            Defines.LanguageType eLeft, eRight;
            // Example: row 3 gives left index 6 and right index 7. With seven languages the right
            // index is out of range, so that button is cleared with SetNull.
            int iLeftIdx = iPosition * 2;
            int iRightIdx = iPosition * 2 + 1;
            
            if (iLeftIdx < _listData.Count) {//left
                eLeft = _listData[iLeftIdx];
                cellLeft.Init(eLeft);

                // The cell matching the current selection is checked and stored on _this, so a
                // later tap can uncheck it.
                if (eLeft == Intro03Logo._this._selectType) {
                    cellLeft.Checked(true);
                    Intro03Logo._this._selectCell = cellLeft;
                }
                else {
                    cellLeft.Checked(false);
                }
            }
            else {
                cellLeft.SetNull();
            }

            if (iRightIdx < _listData.Count) {//right                
                eRight = _listData[iRightIdx];
                cellRight.Init(eRight);

                if (eRight == Intro03Logo._this._selectType) {
                    cellRight.Checked(true);
                    Intro03Logo._this._selectCell = cellRight;
                }
                else {
                    cellRight.Checked(false);
                }
            }
            else {
                cellRight.SetNull();
            }
        }

        private void SetCellNull(exSpriteBase spriteCell) {
        }
    }
    #endregion
}
