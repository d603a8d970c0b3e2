/*
 * Runs the flat-item event screen. Init sets the title and fills one FlatItem slot for each entry
 * in SharedData._listFlatInfo, marking as bought those found in the inventory. It copies each
 * bought item's end date into the shared flat info, where FlatInfoPop later reads it. It also
 * holds the background textures that both popups pick by STFlatInfo.iIdx, and it opens those
 * popups for a chosen entry.
 */
using UnityEngine;

public class FlatEvent : MonoBehaviour 
{
    public static FlatEvent _this;
    public T3DynamicFont _fontTitle;
    /// <summary>
    /// Indexed by STFlatInfo.iIdx in FlatBuyPop and FlatInfoPop, so valid indices are 0 to 2.
    /// </summary>
    public string[] _arrTexture = new string[3] { "Images/Flat/flat_item_gb", "Images/Flat/flat_item_fp", "Images/Flat/flat_item_dp"};

    public static void DeDestroy()
    {
        _this = null;
    }

	// Use this for initialization
	void Awake () 
    {
        // Static access lets the popups reach _arrTexture.
        _this = this;
	}
	void Start()
    {
	}
    public void Init()
    {
        AMisc.SetTextDynamic(_fontTitle, StringData.GetStringFromGameText(8000));     
        FlatItemSetting();
    }

    private void FlatItemSetting()
    {
        for(int i=0; i < SharedData._listFlatInfo.Count; ++i)
        {
            //이벤트용 아이템 정보 찾기
            Defines.STInven Iteminven = SharedData.listInven.Find(element => element.iItemID == SharedData._listFlatInfo[i].iItemID);
            Defines.STItems item = SharedData.listItems.Find(element => element._iItemID == SharedData._listFlatInfo[i].iItemID);
            // Entry i is shown in child "Items/item{i+1}", e.g. entry 0 goes in "Items/item1"; the
            // hierarchy needs at least as many slots as list entries.
            GameObject go = transform.Find("Items/item"+(i+1)).gameObject;
            FlatItem flatItem = go.GetComponent<FlatItem>();
                
            if (Iteminven != null)
            {
                // Writes the inventory end date back into the shared flat info so the info popup
                // can count the remaining days.
                SharedData._listFlatInfo[i].iItemEndDate = Iteminven.iItemUseEndDate;
                flatItem.Set(true,item._iResImageID, Iteminven.iItemUseEndDate);
            }
            else
            {
                flatItem.Set(false,item._iResImageID, 0);
            }
        }
    }

    public void ShowInfoPopup(int idx)
    {
        // idx must be a valid index into _listFlatInfo; only an empty list is handled, by logging.
        if (SharedData._listFlatInfo.Count > 0)
        {
            FlatInfoPop.InstantiatePrefab(GlobalHome._this.gameObject, SharedData._listFlatInfo[idx]);
        }
        else
        {
            Debug2.Log("SharedData._listFlatInfo count : " + SharedData._listFlatInfo.Count);
        }

    }

    public void ShowBuyPoppup(int idx)
    {
        if (SharedData._listFlatInfo.Count > 0)
        {
            FlatBuyPop.InstantiatePrefab(GlobalHome._this.gameObject, SharedData._listFlatInfo[idx]);
        }
        else
        {
            Debug2.Log("SharedData._listFlatInfo count : " + SharedData._listFlatInfo.Count);
        }
    }

}
