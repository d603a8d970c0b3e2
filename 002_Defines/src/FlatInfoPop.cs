/*
 * Shows an information popup for one flat item: title texts, the remaining days, the reward
 * description, background and icon. It is created through InstantiatePrefab with an STFlatInfo,
 * which reaches PreStart and then Setting. Setting resolves the item in SharedData.listItems, and
 * GetItemDetails turns the first and daily reward lists into text. The remaining days come from
 * the flat info's end date, which FlatEvent copies from the inventory, compared with the server
 * time.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlatInfoPop : T3Popup
{
    /// <summary>
    /// Cached single instance; after Back destroys it, Unity's == treats it as null and the next
    /// call loads a fresh one.
    /// </summary>
    public static GameObject _goPrefab;
    public T3DynamicFont _fontPopTitle;
    public T3DynamicFont _fontDateTitle;
    public T3DynamicFont _fontItemTitle;
    public T3DynamicFont _fontDateDesc;
    public T3DynamicFont _fontItemDesc;
    public exSprite _sprItemBack;
    public exSprite _sprItemIcon;
    public T3DynamicFont _fontItemName;

    public T3BaseButton _btnOK;
    public static FlatInfoPop _this = null;
    //--------------------------------------------------------------------------------------------
    // Static functions
    //--------------------------------------------------------------------------------------------
    public static void DeDestroy()
    {
        _this = null;
        _goPrefab = null;
    }

    public static void InstantiatePrefab(GameObject goParent, params object[] aParam)
    {
        if (null == _goPrefab)
        {
            _goPrefab = (GameObject)Instantiate(Resources.Load("Prefab/Flat/FlatItemInfoPop"));
        }

        // 붙일 곳 있으면 붙임.
        SetParent(_goPrefab, goParent);
        // Stored parameters arrive as aoParam in PreStart, where aoParam[0] is cast to
        // Defines.STFlatInfo.
        _goPrefab.GetComponent<FlatInfoPop>().SetPreStartParams(aParam);
    }

    //-------------------------------------------------------------------------------------------------
    // Initialize
    //-------------------------------------------------------------------------------------------------
    public override void Awake()
    {
        base.Awake();
           
        _this = this;
        SMainMenu._this.AddPopup(_this);
    }

    protected override void PreStart(object[] aoParam)
    {
        base.PreStart(aoParam);

        AMisc.SetTextDynamic(_fontPopTitle, StringData.GetStringFromGameText(8003));
        AMisc.SetTextDynamic(_fontDateTitle, StringData.GetStringFromGameText(8001));
        AMisc.SetTextDynamic(_fontItemTitle, StringData.GetStringFromGameText(8002));
        _btnOK.SetText("font", StringData.GetStringFromGameText(572));
        Defines.STFlatInfo flatinfo = (Defines.STFlatInfo)aoParam[0];
        Setting(flatinfo);
    }

    public override void Start()
    {
        base.Start();
    }

    private void Setting(Defines.STFlatInfo flatinfo)
    {
        Defines.STItems item = SharedData.listItems.Find(element => element._iItemID == flatinfo.iItemID);
        // On a missing item it logs and returns, so the date, description and images keep the
        // prefab's content.
        if (item == null)
        {
            Debug2.Log("itemID not found : " + flatinfo.iItemID);
            return;
        }
        else
        {
            Debug2.Log("itemID : " + item._iItemID);
            Debug2.Log("shopIDX : " + item._iShopIndex);
            Debug2.Log("itemType : " + item._iItemType);
        }

        // iItemEndDate is only filled by FlatEvent for items found in the inventory; otherwise it
        // keeps whatever the flat info already held.
        int itemRemainDate = GetItemRemainDate( flatinfo.iItemEndDate);
        string dateStr = string.Format("{0} DAY", itemRemainDate);
        AMisc.SetTextDynamic(_fontDateDesc, dateStr);

        string firstItemStr = GetItemDetails(flatinfo.listFirstItem);
        string dailyItemStr = GetItemDetails(flatinfo.listDailyItem);

        // Uses the item's first description, where the buy popup uses the second; {0} gets the
        // first rewards and {1} the daily rewards.
        string str = string.Format(item._strItemDescription, firstItemStr, dailyItemStr);
        AMisc.SetTextDynamic(_fontItemDesc, str);

        // Needs a live FlatEvent, with iIdx from 0 to 2 to match its three texture paths.
        AMisc.SetImage(_sprItemBack, FlatEvent._this._arrTexture[flatinfo.iIdx]);
        AMisc.SetTextDynamic(_fontItemName, item._strItemName);

        AMisc.SetImageByWeb(_sprItemIcon.gameObject, string.Format("item{0}",item._iResImageID),"item");
        AMisc.SetTextureTiling(_sprItemIcon, new Vector2(156, 180), 1f);
    }

    /// <summary>
    /// Same joining rules as the buy popup: "+" between entries, item name for type 1, label and
    /// "n0" amount for types 2 to 4, nothing for other types.
    /// </summary>
    string GetItemDetails(List<Defines.STFlatDetail> listItem)
    {
        string str_ = string.Empty;
        for (int i = 0; i < listItem.Count; i++)
        {
            if (i != 0)
                str_ += "+";
            Defines.STFlatDetail sub = listItem[i];
            switch (sub.iType)
            {
                case 1:
                    {
                        Defines.STItems item = SharedData.listItems.Find(element => element._iItemID == sub.iValue);

                        str_ += item._strItemName;
                        break;
                    }
                case 2:
                    {
                        string strGold = StringData.GetStringFromGameText(154);
                        str_ += string.Format("{0} {1:n0}", strGold, sub.iValue);
                        break;
                    }
                case 3:
                    {
                        string strDiamond = StringData.GetStringFromGameText(155);
                        str_ += string.Format("{0} {1:n0}", strDiamond, sub.iValue); 
                        break;
                    }
                case 4:
                    {
                        string strDream = StringData.GetStringFromGameText(541);
                        str_ += string.Format("{0} {1:n0}", strDream, sub.iValue); 
                        break;
                    }
            }

        }
        return str_;
    }

    /// <summary>
    /// Compares calendar days only: the end time's UTC year, month and day against the server
    /// time's Year, Month and Day, both at midnight, so TotalDays is a whole number. For example,
    /// an end on the 10th seen on the 7th gives 3; a past end gives a negative count.
    /// </summary>
    int GetItemRemainDate(int endDate) 
    {
        T3Time endTime = new T3Time(endDate);
        T3Time currentTime = new T3Time(SharedData.iServerTimeSec);
        System.DateTime endDate2 = new System.DateTime(endTime.YearUTC, endTime.MonthUTC, endTime.DayUTC);
        System.DateTime currentDate = new System.DateTime(currentTime.Year, currentTime.Month, currentTime.Day);
        System.TimeSpan span = endDate2 - currentDate;
        int resultDate = (int)span.TotalDays;    
        return resultDate; 
    }

    //-------------------------------------------------------------------------------------------------
    // 뒤로가기 버튼 입력 처리
    //-------------------------------------------------------------------------------------------------
    public override void Back()
    {
        DestroyImmediate(gameObject);
    }

}
