/*
 * Shows one flat-item slot, either bought or not. When bought, it hides the dark overlay and shows
 * the remaining whole days until the end date. When not bought, it shows the overlay and hides the
 * day label. In both cases it loads the same web icon with the same tiling.
 */
using UnityEngine;

public class FlatItem : MonoBehaviour 
{
    public GameObject _goBlack;
    public GameObject _goDay;
    public exSprite _sprIcon;
    public T3DynamicFont _fontDay;

    /// <summary>
    /// isBuy comes from whether FlatEvent found the item in the inventory; itemEndDate is only read
    /// when isBuy is true.
    /// </summary>
    public void Set(bool isBuy,int itemResID, int itemEndDate)
    {
        if (isBuy)
        {
            _goBlack.SetActive(false);
            AMisc.SetImageByWeb(_sprIcon.gameObject, string.Format("item{0}", itemResID), "item");
            AMisc.SetTextureTiling(_sprIcon, new Vector2(70f, 52f), 0.4f);
            _goDay.SetActive(true);
            int itemRemainday = GetItemRemainDate(itemEndDate);
            AMisc.SetTextDynamic(_fontDay, string.Format("{0} DAY", itemRemainday));
        }
        else
        {
            _goBlack.SetActive(true);
            AMisc.SetImageByWeb(_sprIcon.gameObject, string.Format("item{0}", itemResID), "item");
            AMisc.SetTextureTiling(_sprIcon, new Vector2(70f, 52f), 0.4f);
            _goDay.SetActive(false);
        }      
    }

    /// <summary>
    /// Day count from calendar dates: the end's UTC date minus the server time's date, e.g. the
    /// 10th against the 7th gives "3 DAY".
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
}
