/*
 * Shows a language picker as a vertically scrolling list whose rows each hold two LanguagePopCell
 * buttons, filled by the nested EfficientAdapter from a list of language types. SetPopup reads the
 * current language into _selectType and builds the list. As rows scroll in, SetCell checks the
 * cell that matches _selectType and stores it in _selectCell. Touching a cell moves the check mark
 * and _selectType to it. Confirming saves a changed language and restarts from the intro, while
 * cancel goes back a scene; the adapter reaches the popup only through the static _this that Awake
 * sets.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class LanguagePopCell : MonoBehaviour
{
    public T3SpriteButton _button;
    public T3DynamicFont _font;
    public GameObject _goSelect;

    [HideInInspector]
    public Defines.LanguageType _eType;

    /// <summary>
    /// Binds the cell to a language and shows that language's name from SharedData. It turns the
    /// collider back on because SetCell may have blanked this same cell with SetNull earlier.
    /// </summary>
    public void Init(Defines.LanguageType type)
    {
        _eType = type;

        _button.SetCollide(true);

        string strSetData = SharedData.GetLanguageName(type);
        AMisc.SetTextDynamic(_font, strSetData);
    }

    /// <summary>
    /// Blanks an unused slot, such as the right cell of the last row when the language count is
    /// odd. It shows a transparent image, removes the collider so the slot can't be picked, hides
    /// the check mark and clears the text.
    /// </summary>
    public void SetNull()
    {
        _button.SetImage("Images/Common/transparence", string.Empty, string.Empty, string.Empty);
        _button.SetCollide(false);
        _goSelect.SetActive(false);
        AMisc.SetTextDynamic(_font, string.Empty);
    }

    public void Checked(bool check)
    {
        _goSelect.SetActive(check);
    }
}

public class LanguagePopup : T3Popup
{
    /// <summary>
    /// Holds the instance made by InstantiatePrefab. Being static, later calls reuse it instead of
    /// loading the prefab again, until DeDestroy clears it.
    /// </summary>
    public static GameObject _goPrefab = null;

    public T3DynamicFont _fontTitle;
    public T3DynamicFont _fontDesc;
    public T3Button _buttonOK;
    public T3Button _buttonCancel;
    public T3ListViewShuttleVertical _listView;

    private EfficientAdapter _adapter;

    [HideInInspector]
    public Defines.LanguageType _selectType;
    [HideInInspector]
    public LanguagePopCell _selectCell;

    /// <summary>
    /// Set in Awake. EfficientAdapter.SetCell reads _selectType and writes _selectCell through this
    /// reference.
    /// </summary>
    public static LanguagePopup _this = null;
    public static void DeDestroy()
    {
        _this = null;
        _goPrefab = null;
    }

    /// <summary>
    /// Loads and instantiates the prefab only on the first call, then attaches the stored instance
    /// under goParent on every call.
    /// </summary>
    public static void InstantiatePrefab (GameObject goParent)
    {
        if (_goPrefab == null)
        {
            _goPrefab = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Setting/LanguagePopup"));
        }

        T3BaseObject.SetParent(_goPrefab, goParent);
    }

    /// <summary>
    /// The adapter is created here so it exists before Start hands it to the list view.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        _this = this;
        SMainMenu._this.AddPopup(_this);
        _adapter = new EfficientAdapter();
    }

    protected override void PreStart(object[] aoParam)
    {
        base.PreStart(aoParam);

        AMisc.SetTextDynamic(_fontTitle, StringData.dicNetworkMsg[51].GetDesc());
        AMisc.SetTextDynamic(_fontDesc, StringData.dicNetworkMsg[52].GetDesc());
        _buttonOK.SetText("font", StringData.dicNetworkMsg[47].GetDesc());
        _buttonCancel.SetText("font", StringData.dicNetworkMsg[48].GetDesc());
    }

    public override void Start()
    {
        base.Start();

        // The list view and adapter are linked both ways before SetPopup pushes data into the
        // adapter and calls notifyDataSetChanged.
        _listView.SetAdapter(_adapter);
        _adapter.SetScrollView(_listView);
        SetPopup();
    }

    /// <summary>
    /// Destroys the popup object at once rather than at the end of the frame.
    /// </summary>
    public override void Back()
    {
        DestroyImmediate(gameObject);
    }

    public void SetPopup()
    {
        _selectType = SharedData.GetCurrLanguage();
        // _selectCell stays empty until SetCell draws the row that holds the current language.
        _selectCell = null;

        List<Defines.LanguageType> list = new List<Defines.LanguageType>();

        // Lists the language types with underlying values 0 through 6, in that order.
        for (int i = 0; i < 7; i++)
        {
            list.Add((Defines.LanguageType)i);
        }

        SetList(list);
    }

    private void SetList(List<Defines.LanguageType> list)
    {
        _adapter.SetData(list);
        _adapter.notifyDataSetChanged(true);
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        if (T3Loading.IsRun())
        {
            return;
        }

        // Tag 20013 comes from a cell button, 20014 confirms and 20015 cancels; every touch is
        // ignored while loading runs.
        switch (button.iTag)
        {
            case 20013:
                // Unchecks the previous cell before checking the touched one, so only one check
                // mark shows at a time.
                _selectCell.Checked(false);

                LanguagePopCell cell = button.gameObject.GetComponent<LanguagePopCell>();
                _selectType = cell._eType;
                _selectCell = cell;
                _selectCell.Checked(true);

                break;
            case 20014:
                // Confirming the language that is already current does nothing, and the popup
                // stays open.
                if (_selectType == SharedData.GetCurrLanguage())
                {
                    return;
                }
                SharedData.SetCurrLanguage(_selectType);
                SIntro.GoIntro();
                break;
            case 20015:
                SMainMenu._this.BackScene();
                break;
        }
    }

    /// <summary>
    /// Feeds two language types into each list row: the row at position p shows indices 2p and 2p+1
    /// in its left and right cells.
    /// </summary>
    public class EfficientAdapter : T3BaseShuttleAdapter
    {
        private List<Defines.LanguageType> _listData;
        private List<GameObject> _listGo = new List<GameObject>();

        public void SetData(List<Defines.LanguageType> listData)
        {
            // Keeps a reference to the caller's list rather than a copy, and forgets the row
            // objects recorded earlier.
            _listData = listData;
            _listGo.Clear();
        }

        public List<Defines.LanguageType> GetData()
        {
            return _listData;
        }

        public List<GameObject> GetListGo()
        {
            return _listGo;
        }

        public override int getCount()
        {
            // The row count rounds up: 7 languages give Ceil(3.5) = 4 rows, and the last row has
            // only a left cell.
            return (int)Mathf.Ceil((float)_listData.Count * 0.5f);
        }

        public override int getShuttleCount()
        {
            return 5;
        }

        public override int getShuttleSeekJump()
        {
            return 1;
        }

        public override int getShuttleWidth()
        {
            return 45;
        }

        /// <summary>
        /// Loads the row prefab only while goProto is null; the ref parameter hands the prototype
        /// back, so later calls instantiate from it. Each row is named "pi" plus its index and
        /// recorded in _listGo.
        /// </summary>
        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
            {
                goProto = (GameObject)Resources.Load("prefab/Setting/LaunguageLine");
            }
            GameObject goShuttle = UnityEngine.Object.Instantiate(goProto) as GameObject;
            goShuttle.name = "pi" + iShuttleIdx;
            _listGo.Add(goShuttle);
            return goShuttle;
        }

        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // Fills the row as it enters view; the coroutine then waits one frame.
            SetCell(spriteParent, iPosition, iShuttleIdx);
            yield return null;
        }

        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            SetCellNull(spriteParent);
            yield return null;
        }

        private void SetCell(exSpriteBase spriteCell, int iPosition, int iShuttleIdx)
        {
            // Finds the row in the scene by the sprite's name, so that name must resolve to the
            // object holding the LeftBtn and RightBtn children.
            GameObject goParent = GameObject.Find(spriteCell.name);
            GameObject goLeft = goParent.transform.Find("LeftBtn").gameObject;
            GameObject goRight = goParent.transform.Find("RightBtn").gameObject;
            LanguagePopCell cellLeft = goLeft.GetComponent<LanguagePopCell>();
            LanguagePopCell cellRight = goRight.GetComponent<LanguagePopCell>();

            Defines.LanguageType _eCellLeftType;
            Defines.LanguageType _eCellRightType;

            int iLeftIndex = iPosition * 2;
            int iRightIndex = iPosition * 2 + 1;
            // Example: at position 3 with 7 languages, left index 6 is shown, and right index 7 is
            // past the end, so the right cell is blanked.
            if (iLeftIndex < _listData.Count)
            {
                _eCellLeftType = _listData[iLeftIndex];
                cellLeft.Init(_eCellLeftType);

                // The cell that shows the selected language is recorded as _selectCell, so a later
                // cell touch can uncheck it.
                if (_eCellLeftType == LanguagePopup._this._selectType)
                {
                    cellLeft.Checked(true);
                    LanguagePopup._this._selectCell = cellLeft;
                }
                else
                {
                    cellLeft.Checked(false);
                }
            }
            else
            {
                cellLeft.SetNull();
            }

            if (iRightIndex < _listData.Count)
            {
                _eCellRightType = _listData[iRightIndex];
                cellRight.Init(_eCellRightType);

                if (_eCellRightType == LanguagePopup._this._selectType)
                {
                    cellRight.Checked(true);
                    LanguagePopup._this._selectCell = cellRight;
                }
                else
                {
                    cellRight.Checked(false);
                }
            }
            else
            {
                cellRight.SetNull();
            }
        }

        private void SetCellNull(exSpriteBase spriteCell)
        {
        }
    }
}
