/*
 * Shows the achievements screen for one game type: the team header, a completion bar, a paged grid
 * of achievement cells and a detail panel for the selected achievement. InstantiatePrefab adds the
 * single instance as a sub-scene. Awake sets the static _this, attaches the adapter and requests
 * mission progress. The screen is filled only when ResponseListMissionPreceed runs.
 * InitAchievement builds rows from the sheet and the SharedData bit arrays, merges the stored
 * progress, picks a selection and hands pages of seven rows to the adapter. The adapter fills
 * cells through SetCell and calls SelectAchievement from Complete. OnTouchUp and
 * ResponseRewardMission change the shared selection and the SharedData flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System.Text;
using System;
using System.Linq;
using SpotGamer;

public class HomeAchievements : PopupScene
{
    /// <summary>
    /// All rows for the game type shown now, rebuilt from scratch on each InitAchievement call.
    /// </summary>
    private List<STAchievementData> _listAchievementData;
    /// <summary>
    /// The row shown in the detail panel and used by the reward button and the reward response;
    /// null only when the current type has no rows.
    /// </summary>
    private STAchievementData _stAchievementDataSelect;

    /// <summary>
    /// _listAchievementData split into pages of at most seven rows; each inner list fills one
    /// shuttle view of seven cells.
    /// </summary>
    private List<List<STAchievementData>> _listAchievementDataSet;
    /// <summary>
    /// Server progress kept from ResponseListMissionPreceed, so switching tabs merges the same data
    /// again without a new request.
    /// </summary>
    private List<STMissionPreceed> _listMissPreceed;

    // ---------------------------------------------------------------------- //
    // class STAchievementData
    // ---------------------------------------------------------------------- //
    public class STAchievementData
    {
        /// <summary>
        /// Position in SharedData.abitAchievement and abitAchievementReward, taken from the sheet
        /// row.
        /// </summary>
        public int iIndex;
        public int iAchievementID;
        public Defines.STAchievementSheet stAchievementSheet;
        /// <summary>
        /// bProgress means completed and bReward means the reward was claimed; a row can be claimed
        /// only after it is completed.
        /// </summary>
        public bool bProgress;
        public bool bReward;
        /// <summary>
        /// Set by SetCell to "&lt;cell path&gt;/Select" and used with GameObject.Find to highlight
        /// the cell; OnTouchUp derives the Badge paths from it.
        /// </summary>
        public string strCellName;
        /// <summary>
        /// Stay 0 when no server entry matches the achievement ID.
        /// </summary>
        public int icurPreceed;
        public int igoalPreceed;
    }

    /// <summary>
    /// One server progress entry, matched to rows by achievement ID.
    /// </summary>
    public class STMissionPreceed
    {
        public int _iAchievementID;
        public int _icurPreceed;
        public int _igoalPreceed;
    }

    // ---------------------------------------------------------------------- //
    // static function & variable
    // ---------------------------------------------------------------------- //

    public static HomeAchievements _this;
    /// <summary>
    /// Cached after the first Resources.Load, so later openings skip loading.
    /// </summary>
    public static GameObject _goPrefab = null;

    // ---------------------------------------------------------------------- //
    // Inspector variable
    // ---------------------------------------------------------------------- //
    public T3DynamicFont _dfontTopTeamName;
    public exSprite _sprTopPerBar;
    public exSprite _sprEachBar;
    public T3DynamicFont _dfontEachPer;
    public T3DynamicFont _dfontTopPer;

    /// <summary>
    /// Three game-type tabs, indexed 0 AMALG, 1 PROLG, 2 ROOKIELG by InitBottomButton.
    /// </summary>
    public T3BaseButton[] _btnBottomGroup;
    /// <summary>
    /// Option buttons whose y is reset to -65 in TweenOut.
    /// </summary>
    public List<T3BaseButton> _listBottomOption;

    // 도움말
    public T3DynamicFont _dfontTitle;
    /// <summary>
    /// Title and description of the selected achievement in the detail panel.
    /// </summary>
    public T3DynamicFont _dfontDescription;

    public T3DynamicFont _dfontActionFont;
    public exSprite _sprRewardType;
    public T3DynamicFont _dfontRewardValue;
    /// <summary>
    /// Enabled only for a completed, unclaimed selection; tag 332 in OnTouchUp.
    /// </summary>
    public T3BaseButton _btnAction;
    public exSprite _sprComplete;

    /// <summary>
    /// Detail panel root, moved to y -160 when rows exist and to -500 when the list is empty.
    /// </summary>
    public GameObject _goAchievement;
    public T3DynamicFont _dfontNotification;

    /// <summary>
    /// Shown by ResponseRewardMission after a claim.
    /// </summary>
    public HomeAchievementRewardPopup _scrRewardPopup;

    // Inspector variable
    public T3ListViewShuttleVertical _listView;

    /// <summary>
    /// Holds the pages and drives cell filling for _listView.
    /// </summary>
    EfficientAdapter _adapter;

    //Static Member Function

    // ---------------------------------------------------------------------- //
    // static function & variable
    // ---------------------------------------------------------------------- //
    public static void DeDestroy()
    {
    }

    /// <summary>
    /// Instantiates the prefab.
    /// </summary>
    /// <returns>The prefab.</returns>
    /// <param name="goParent">Go parent(부모 겜오브젝트).</param>
    /// <param name="aParam">A parameter(페이지 인덱스, 파티엔트리)</param>
    public static HomeAchievements InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        // Returns null while _this is set, so a second call cannot open another copy.
        Debug.Log("HomeAchieveMent Prefab : " + HomeAchievements._goPrefab + " and  this : " + HomeAchievements._this);
        if (null != HomeAchievements._this)
            return null;
        if (HomeAchievements._goPrefab == null)
            HomeAchievements._goPrefab = Resources.Load("Prefab/Home/HomeAchievements") as UnityEngine.GameObject;

        HomeAchievements c = SMainMenu._this.AddSubScene(goParent, _goPrefab) as HomeAchievements;
        // The parameters reach PreStart below.
        c.SetPreStartParams(aParam);

        // 루트씬배경이미지 설정
        SRoot._this.SetBG("bg_green");

        return c;
    }

    // ---------------------------------------------------------------------- //
    // Override & system function
    // ---------------------------------------------------------------------- //
    protected override void PreStart(object[] aoParam)
    {
        // Forces unit scale before the tween-in animation starts from the parent.
        base.PreStart(aoParam);
        this.gameObject.transform.localScale = Vector3.one;

        TweenIn(gameObject.transform.parent.gameObject);
    }

    void TestOpenReview()
    {
        //팝업 내용 출력.
        T3Popup popup = T3Popup.InstantiatePrefab(_this.gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true);
        popup.SetText(string.Empty, StringData.dicNetworkMsg[34].GetDesc());
        popup.SetButtonTag(82465, 82466);
    }


    /// <summary>
    /// Inits the bottom button.
    /// </summary>
    /// <param name="type">Type.</param>
    void InitBottomButton(Defines.E_GAMESTYPE type)
    {
        // Labels the tabs with game texts 185, 186 and 187 in array order and unchecks them all,
        // then checks the tab for the type; a type other than the three leaves all unchecked.
        for (int i = 0; i < _btnBottomGroup.Length; i++)
        {
            T3BaseButton btn = _btnBottomGroup[i];
            AMiscGame.SetGameText(btn.GetComponentInChildren<T3DynamicFont>(), 185 + i);
            btn.SetChecked(false);
        }

        if (type == Defines.E_GAMESTYPE.AMALG)
        {
            _btnBottomGroup[0].SetChecked(true);
        }
        else if (type == Defines.E_GAMESTYPE.PROLG)
        {
            _btnBottomGroup[1].SetChecked(true);
        }
        else if (type == Defines.E_GAMESTYPE.ROOKIELG)
        {
            _btnBottomGroup[2].SetChecked(true);
        }
    }

    /// <summary>
    /// Shows the progress indicator, which is hidden again in OnTweenInComplete and in
    /// ResponseListMissionPreceed.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        AMisc.Progress(true, true);

        // Must be set before the request, since the response handler and the adapter reach the
        // screen through _this.
        _this = this;

        //서버에서 들어온 정보로 화면을 초기화 함.
        _adapter = new EfficientAdapter();

        _listView.SetAdapter(_adapter);

        // The list stays empty until ResponseListMissionPreceed runs.
        ddListMissionPreceedRequest();
    }

    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);
        AMisc.Progress(false, true);
        SMainMenu._this._scrStatusBar.Up();
    }

    public override void TweenIn(GameObject goParent)
    {
        base.TweenIn(goParent);

        // Lets the home screen react to this popup opening; skipped when no home screen exists.
        if (GlobalHome._this)
            GlobalHome._this.ClickHomeOption();
    }

    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        // Puts every bottom option back at y -65 before the screen leaves.
        for (int i = 0; i < _listBottomOption.Count; i++)
        {
            _listBottomOption[i].gameObject.transform.localPosition = new Vector3(_listBottomOption[i].gameObject.transform.localPosition.x,
                                                                               -65.0f,
                                                                               _listBottomOption[i].gameObject.transform.localPosition.z);
        }

        if (null != GlobalHome._this)
            GlobalHome._this.ComeBackHome();

        base.TweenOut(goParent, bDestroy);
    }

    void ddListMissionPreceedRequest()
    {
        // Asks the proxy cache for the mission progress list used by InitAchievement.
        _loginNet._kProxyCache.RequestListMissionPreceed(Defines.E_SERVICE.CACHE);
    }

    //function of Class
    public void InitAchievement(Defines.E_GAMESTYPE type)
    {
        InitBottomButton(type);

        //팀정보내부의 팀이름
        AMisc.SetTextDynamic(_dfontTopTeamName, (SharedData.stTeamInfo).strTeamName + StringData.GetStringFromGameText(T3Lua.GetString("SHOME_ACHIEVEMENT", 1)));

        _listAchievementData = new List<STAchievementData>();

        // Keeps only sheet rows of the chosen type, in sheet order.
        List<Defines.STAchievementSheet> listAchievementSheet = (from row in HomeSheet.Instance.listAchievementSheet where type == row.eGameType select row).ToList();

        if (listAchievementSheet != null)
        {
            for (int i = 0; i < listAchievementSheet.Count; ++i)
            {
                STAchievementData stAchievementData = new STAchievementData();
                stAchievementData.iIndex = listAchievementSheet[i].iIndex;
                stAchievementData.iAchievementID = listAchievementSheet[i].iAchievementID;
                stAchievementData.stAchievementSheet = listAchievementSheet[i];
                // Completion and claim flags are read from the shared bit arrays at the row's
                // sheet index.
                stAchievementData.bProgress = SharedData.abitAchievement[stAchievementData.iIndex];
                stAchievementData.bReward = SharedData.abitAchievementReward[stAchievementData.iIndex];

                _listAchievementData.Add(stAchievementData);
            }
        }

		// Nested scan matching progress to rows by achievement ID; if two entries share an ID the
		// later one wins.
		if (_listMissPreceed != null) 
		{
			foreach (STMissionPreceed item in _listMissPreceed) 
			{
				foreach (STAchievementData data in _listAchievementData) 
				{
					if (item._iAchievementID == data.iAchievementID) 
					{
						data.icurPreceed = item._icurPreceed;
						data.igoalPreceed = item._igoalPreceed;
					}
				}
			}
		}

        //퍼센트 바...
        int iTotalCount = _listAchievementData.Count();

        int iCompleteCount = _listAchievementData.Where(delegate(STAchievementData _row) { return _row.bProgress; }).Count();

        int iPer = 0;
        if (iTotalCount != 0)
        {
            // Integer percent that truncates: 3 of 7 complete gives 300 / 7 = 42. An empty type
            // gives 0.
            iPer = iCompleteCount * 100 / iTotalCount;
        }
        // The percentage is handed to SetClip with the bar's 198 by 33 size, and the label reads
        // e.g. "3 of 7 (42%)".
        AMisc.SetClip(_sprTopPerBar, new Vector2(198f, 33f), new Vector2((float)iPer, 100f));
        AMisc.SetTextDynamic(_dfontTopPer, string.Format("{0} of {1} ({2}%)", iCompleteCount, iTotalCount, iPer));

        // The first option is checked and made untouchable, so it cannot be pressed again.
        _listBottomOption[0].SetChecked(true);
        _listBottomOption[0].SetCollide(false);

        if (0 < _listAchievementData.Count)
        {
            // Defaults to the first row, then prefers the first completed but unclaimed row. With
            // rows A (done, claimed), B (not done) and C (done, unclaimed), C is selected.
            _stAchievementDataSelect = _listAchievementData[0];

            for (int i = 0; i < _listAchievementData.Count; ++i)
            {
                if (true == SharedData.abitAchievement[_listAchievementData[i].iIndex] && false == SharedData.abitAchievementReward[_listAchievementData[i].iIndex])
                {
                    _stAchievementDataSelect = _listAchievementData[i];
                    break;
                }
            }

            _goAchievement.transform.localPosition = new Vector3(_goAchievement.transform.localPosition.x, -160.0f, _goAchievement.transform.localPosition.z);
            AMisc.SetTextDynamic(_dfontNotification, string.Empty);
        }
        else
        {
            // An empty type clears the selection, parks the panel off view and shows the
            // empty-list notice instead.
            _stAchievementDataSelect = null;

            _goAchievement.transform.localPosition = new Vector3(_goAchievement.transform.localPosition.x, -500.0f, _goAchievement.transform.localPosition.z);
            AMisc.SetTextDynamic(_dfontNotification, StringData.GetStringFromGameText(T3Lua.GetString("SHOME_ACHIEVEMENT", 2)));
        }

               

        //7개씩 리스트로...
        _listAchievementDataSet = new List<List<STAchievementData>>();

        // i advances inside the inner loop. With 16 rows the pages hold 7, 7 and 2.
        for (int i = 0; i < _listAchievementData.Count; )
        {
            List<STAchievementData> listAchievementDataTrial = new List<STAchievementData>();

            int iCount = _listAchievementData.Count - i;
            if (7 <= iCount)
                iCount = 7;

            for (int j = 0; j < iCount; ++j)
            {
                listAchievementDataTrial.Add(_listAchievementData[i++]);
            }

            _listAchievementDataSet.Add(listAchievementDataTrial);
        }

        // The detail panel is drawn later from the adapter's Complete callback, not here.
        _adapter.SetData(_listAchievementDataSet);
        _adapter.notifyDataSetChanged(true);
    }



    /// <summary>
    /// Fills the detail panel from _stAchievementDataSelect and highlights its cell. Does nothing
    /// when there is no selection.
    /// </summary>
    void SelectAchievement()
    {
        if (_stAchievementDataSelect != null)
        {
            AMisc.SetTextDynamic(_dfontTitle, _stAchievementDataSelect.stAchievementSheet.stAchievementStringSheet.strAchievementTitle);
            AMisc.SetTextDynamic(_dfontDescription, _stAchievementDataSelect.stAchievementSheet.stAchievementStringSheet.strAchievementDescription);

            // Types 0 and 1 show their currency image and the value with thousand separators, e.g.
            // 12500 as "12,500". Type 2 shows the item name from SharedData.listItems, or blank
            // when the item is not found. Other values leave the previous reward display.
            switch (_stAchievementDataSelect.stAchievementSheet.iCurrencyType)
            {
                case 0:
                    AMisc.SetImage(_sprRewardType, StringData.FpBottomImgPath);
                    AMisc.SetTextDynamic(_dfontRewardValue, _stAchievementDataSelect.stAchievementSheet.iCurrencyValue.ToString("n0"));
                    break;
                case 1:
                    AMisc.SetImage(_sprRewardType, StringData.DpBottomImgPath);
                    AMisc.SetTextDynamic(_dfontRewardValue, _stAchievementDataSelect.stAchievementSheet.iCurrencyValue.ToString("n0"));
                    break;
                case 2:
                    AMisc.SetImage(_sprRewardType, "Images/GlobalCommon/home_top_msg");
					Defines.STItems items = SharedData.listItems.Find((Defines.STItems element) => { return element._iItemID == _stAchievementDataSelect.stAchievementSheet.iItemID; });
                    if (items != null)
                    {
                        AMisc.SetTextDynamic(_dfontRewardValue, items._strItemName);
                    }
                    else
                    {
                        AMisc.SetTextDynamic(_dfontRewardValue, string.Empty);
                    }
                    break;
            }

            // Three button states: not completed shows the disabled progress button with grey text
            // 560; completed but unclaimed is the only enabled state, with text 561; claimed shows
            // the disabled OK button with text 464.
            if (false == _stAchievementDataSelect.bProgress)
            {
                AMisc.SetImage(_sprComplete, AMiscGame._texTrans);
                _btnAction.SetImage("Images/GlobalMission/mission_btn_progress", string.Empty, string.Empty);
                _btnAction.SetCollide(false);
                AMisc.SetTextDynamic(_dfontActionFont, AMiscGame.GetGameText(560), AMisc.GetColor(38.0f, 38.0f, 38.0f, 255.0f));
                _dfontActionFont._EffectStyle = T3DynamicFont.Effect.Outline;
                _dfontActionFont._EffectColor = AMisc.GetColor(127.0f, 127.0f, 127.0f, 255.0f);
                _dfontActionFont.Commit();
            }
            else if (false == _stAchievementDataSelect.bReward)
            {
                AMisc.SetImage(_sprComplete, "home_lang_achivement_complete");
                _btnAction.SetImage("Images/GlobalMission/mission_btn_reward", string.Empty, string.Empty);
                _btnAction.SetCollide(true);
                AMisc.SetTextDynamic(_dfontActionFont, AMiscGame.GetGameText(561), Color.white);
                _dfontActionFont._EffectStyle = T3DynamicFont.Effect.Outline;
                _dfontActionFont._EffectColor = AMisc.GetColor(202.0f, 143.0f, 13.0f, 255.0f);
                _dfontActionFont.Commit();
            }
            else
            {
                AMisc.SetImage(_sprComplete, "home_lang_achivement_complete");
                _btnAction.SetImage("Images/GlobalMission/mission_btn_ok", string.Empty, string.Empty);
                _btnAction.SetCollide(false);
                AMisc.SetTextDynamic(_dfontActionFont, AMiscGame.GetGameText(464), Color.white);
                _dfontActionFont._EffectStyle = T3DynamicFont.Effect.Outline;
                _dfontActionFont._EffectColor = AMisc.GetColor(202.0f, 143.0f, 13.0f, 255.0f);
                _dfontActionFont.Commit();
            }

            // Highlights the selected cell through its Select child, using the path stored by
            // SetCell.
            exSprite sprSelect = GameObject.Find(_stAchievementDataSelect.strCellName).GetComponent<exSprite>();
            if (null != sprSelect)
            {
                AMisc.SetImage(sprSelect, "home_box_select");
            }

            {
                // Progress is clamped to the goal: 12 of 10 shows "10 / 10 (100%)", and 3 of 8
                // shows 300 / 8 = 37%.
                int iTotal = _stAchievementDataSelect.igoalPreceed;
                int iCurrent = _stAchievementDataSelect.icurPreceed;

                //현재 기록이 목표를 넘어서면...
                if (iCurrent > iTotal)
                {
                    iCurrent = iTotal;
                }

                int iPer = 0;
                if (iCurrent != 0)
                {
                    iPer = iCurrent * 100 / iTotal;
                }

                AMisc.SetClip(_sprEachBar, new Vector2(278f, 33f), new Vector2((float)iPer, 100f));
                AMisc.SetTextDynamic(_dfontEachPer, string.Format("{0} / {1} ({2}%)", iCurrent, iTotal, iPer));
            }
        }
    }


    /// <summary>
    /// Dispatches by button tag: cell press, reward claim, the three game-type tabs and the two
    /// review popup buttons.
    /// </summary>
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
            // Clears the old highlight, takes the row that SetCell stored on the button and
            // redraws the panel.
            case 331:
                AMisc.SetImage(GameObject.Find(_stAchievementDataSelect.strCellName), "transparenceHome");
                _stAchievementDataSelect = (STAchievementData)button._obj;

                SelectAchievement();
                break;
            case 332:
                // Sends the claim with the row's sheet index and achievement ID. The button is
                // disabled right away, so a second press cannot send another claim before the
                // response.
                GlobalHome._this.Request(2, new object[] { _stAchievementDataSelect.iIndex, _stAchievementDataSelect.iAchievementID });

                button.SetImage("transparenceHome", "transparenceHome", string.Empty);
                button.SetCollide(false);

                // Clears the cell's NEW badge and its text by turning the stored ".../Select" path
                // into the Badge paths.
                string strBadget = _stAchievementDataSelect.strCellName.Replace("/Select", "/Badge");
                AMisc.SetImage(GameObject.Find(strBadget), "transparenceHome");

				string strdfont = _stAchievementDataSelect.strCellName.Replace("/Select", "/Badge/dfont");
				AMisc.SetTextDynamic(GameObject.Find(strdfont), string.Empty);
                break;
            case 77241: InitAchievement(Defines.E_GAMESTYPE.AMALG); break;
            case 77242: InitAchievement(Defines.E_GAMESTYPE.PROLG); break;
            case 77243: InitAchievement(Defines.E_GAMESTYPE.ROOKIELG); break;
            // These tags come from the popup made in TestOpenReview: the first opens the store
            // page and closes this screen, the second only closes it.
            case 82465: Application.OpenURL("https://play.google.com/store/apps/details?id=com.jalritix.fcmmglobal"); SMainMenu._this.BackScene(true, false); break;
            case 82466: SMainMenu._this.BackScene(true, false); break;
        }
    }

    /// <summary>
    /// Stores the progress list and opens the tab of the first sheet row, across all types, that is
    /// completed but unclaimed. For example, if only a ROOKIELG row waits for a claim, that tab
    /// opens. Otherwise the team's own game type opens.
    /// </summary>
    public void ResponseListMissionPreceed(List<STMissionPreceed> list)
    {
        AMisc.Progress(false, true);
        _listMissPreceed = list;

        for (int i = 0; i < HomeSheet.Instance.listAchievementSheet.Count; ++i)
        {
            if (true == SharedData.abitAchievement[HomeSheet.Instance.listAchievementSheet[i].iIndex] && 
                false == SharedData.abitAchievementReward[HomeSheet.Instance.listAchievementSheet[i].iIndex])
            {
                InitAchievement(HomeSheet.Instance.listAchievementSheet[i].eGameType);
                return;
            }
        }

        InitAchievement(SharedData.stTeamInfo.eGameType);
    }

    /// <summary>
    /// Marks the selected row claimed and writes both flags back to SharedData, so later rebuilds
    /// and tab switches keep the state. iIndex 3 passes true to the popup and any other value
    /// false. The popup is shown by moving it to y 0.
    /// </summary>
    public void ResponseRewardMission(int iIndex, int nTotalFund, int nTotalDPoint)
    {
        if (_stAchievementDataSelect != null)
        {
            _stAchievementDataSelect.bReward = true;

            SharedData.abitAchievement[_stAchievementDataSelect.iIndex] = _stAchievementDataSelect.bProgress;
            SharedData.abitAchievementReward[_stAchievementDataSelect.iIndex] = _stAchievementDataSelect.bReward;

            SelectAchievement();

            if (3 == iIndex)
            {
                _scrRewardPopup.SetReward(_stAchievementDataSelect.stAchievementSheet, true );
            }
            else
            {
                _scrRewardPopup.SetReward(_stAchievementDataSelect.stAchievementSheet, false);
            }
            _scrRewardPopup.transform.localPosition = new Vector3(_scrRewardPopup.transform.localPosition.x, 0.0f, _scrRewardPopup.transform.localPosition.z);
        }

		//재정의될 정보.
		SharedData.stTeamInfo.iFPoint = nTotalFund;
		SharedData.stTeamInfo.iDPoint = nTotalDPoint;
    }

    //서버에서 리스폰스 왔을댸 리스트 정보와 칼라를 설정함.
    public void SetCell(string strName, STAchievementData stAchievementData)
    {
        T3SpriteButton scrButton = GameObject.Find(strName).GetComponent<T3SpriteButton>();

        if (stAchievementData != null)
        {
            // Stored on the row so selection and claim code can find this cell's children later.
            stAchievementData.strCellName = string.Format("{0}/Select", strName);

            // Clears a highlight left from earlier content in this cell, while the selected row
            // keeps the look set by SelectAchievement.
            if (_stAchievementDataSelect != stAchievementData)
            {
                AMisc.SetImage(GameObject.Find(stAchievementData.strCellName), "transparenceHome");
            }

            // OnTouchUp reads this object back for tag 331.
            scrButton._obj = stAchievementData;
            scrButton.SetImage("home_box_nor", "home_box_pre", string.Empty, string.Empty);
            scrButton.SetCollide(true);

            // The icon is the same in both states. Only a completed, unclaimed row gets the NEW
            // badge; a claimed row keeps the completion mark without a badge.
            if (false == stAchievementData.bProgress)
            {
                AMisc.SetImageByWeb(GameObject.Find(strName + "/Icon"), string.Format("ach{0}_n", stAchievementData.stAchievementSheet.iAchievementIcon), "achievement");
                AMisc.SetImage(GameObject.Find(strName + "/Complete"), "transparenceHome");
            }
            else
            {
                AMisc.SetImageByWeb(GameObject.Find(strName + "/Icon"), string.Format("ach{0}_n", stAchievementData.stAchievementSheet.iAchievementIcon), "achievement");

                if (false == stAchievementData.bReward)
                {
                    AMisc.SetImage(GameObject.Find(strName + "/Complete"), "home_box_complete");
                    AMisc.SetImage(GameObject.Find(strName + "/Badge"), "home_badge");
                    AMisc.SetTextDynamic(GameObject.Find(strName + "/Badge/dfont"), "NEW");
                }
                else
                {
                    AMisc.SetImage(GameObject.Find(strName + "/Complete"), "home_box_complete");
                    AMisc.SetImage(GameObject.Find(strName + "/Badge"), "transparenceHome");
                    AMisc.SetTextDynamic(GameObject.Find(strName + "/Badge/dfont"), string.Empty);
                }
            }
        }
        else
        {
            scrButton.SetImage("transparenceHome", "transparenceHome", string.Empty, string.Empty);
            scrButton.SetCollide(false);
        }

    }

    // Object Adapter
    public class EfficientAdapter : T3BaseShuttleAdapter
    {
        private List<List<STAchievementData>> _listData;


        /// <summary>
        /// Clears the list given to SetData, which is the same list object as the screen's page
        /// set.
        /// </summary>
        public void OnDestroy()
        {
            _listData.Clear();
        }

        public void SetData(List<List<STAchievementData>> listData)
        {
            _listData = listData;
        }

        public List<List<STAchievementData>> GetData()
        {
            return _listData;
        }

        public override int getCount()
        {
            // Number of pages, not of achievements.
            return _listData.Count;
        }

        public override int getShuttleCount()
        {
            return 7;
        }

        public override int getShuttleSeekJump()
        {
            return 1;
        }

        public override int getShuttleWidth()
        {
            return 130;
        }

        /// <summary>
        /// Loads the prototype once through the ref parameter, then returns a fresh copy named by
        /// its shuttle index.
        /// </summary>
        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {
            if (null == goProto)
            {
                goProto = Resources.Load("prefab/Home/HomeAchievement") as GameObject;
            }
            GameObject go = Instantiate(goProto) as GameObject;
            go.name = "homeachievement" + iShuttleIdx;
            return go;
        }

        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // Fills the shuttle's seven cells from the page at iPosition.
            SetCell(spriteParent, _listData[iPosition], iShuttleIdx);

            yield return null;
        }

        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            SetCellNull(spriteParent);

            yield return null;
        }


        /// <summary>
        /// Runs SelectAchievement after the view finishes filling, so the selected cell exists when
        /// it is highlighted.
        /// </summary>
        public override void Complete()
        {
            HomeAchievements._this.SelectAchievement();
        }




        /// <summary>
        /// Cells are named btnAchievement1 to btnAchievement7 under the shuttle. A page of 2 rows
        /// fills cells 1 and 2, and cells 3 to 7 are blanked with null.
        /// </summary>
        void SetCell(exSpriteBase spriteCell, List<STAchievementData> listData, int iShuttleIdx)
        {

            string strCellName = spriteCell.name;
            int iCount = 1;

            for (int i = 0; i < listData.Count; ++i)
            {
                HomeAchievements._this.SetCell(string.Format("{0}/btnAchievement{1}", strCellName, iCount++), listData[i]);
            }

            for (; iCount <= 7; ++iCount)
            {
                HomeAchievements._this.SetCell(string.Format("{0}/btnAchievement{1}", strCellName, iCount), null);
            }

        }
        void SetCellNull(exSpriteBase spriteCell) {
        }
    }
}
