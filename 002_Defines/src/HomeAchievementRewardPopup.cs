/*
 * Shows an achievement reward popup. SetReward registers the popup with the main menu and fills
 * the title, description and reward, which is a currency amount or an item name. It then moves the
 * popup on screen and scales it in. Back scales it out, and the tween's completion callback moves
 * the reward panel off screen at y = 800. If SetReward's second argument was true, the callback
 * also opens a follow-up message popup on the achievements screen.
 */
using UnityEngine;

public class HomeAchievementRewardPopup : T3Popup
{
    public GameObject _goPopup;
    public T3DynamicFont _dfontTitle;
    public T3DynamicFont _dfontDescription;
    public T3DynamicFont _dfontRewardValue;
    public exSprite _sprReward;
    public T3DynamicFont _dfontOK;

    public GameObject _goRewardPopup;
    public GameObject _goReward;

    /// <summary>
    /// Copied from SetReward's second argument and read when the close tween ends.
    /// </summary>
    bool reviewWindow;

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
            // OK
            case 8181:
                Close();
                break;
        }
    }

    private void Close()
    {
        SMainMenu._this.BackScene(true,false);
    }

    public override void Back()
    {
        // iTween calls "PopupTweenEnd" by name on this GameObject when the tween finishes, so
        // renaming that method breaks the close sequence.
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeInBack, "time", 0.2f, "oncompletetarget", gameObject,"oncomplete", "PopupTweenEnd"));

    }

    void PopupTweenEnd()
    {       
        _goRewardPopup.transform.localPosition = new Vector3(_goRewardPopup.transform.localPosition.x, 800, _goRewardPopup.transform.localPosition.z);

        if (reviewWindow)
        {
            // The follow-up popup is a child of the achievements screen, with its two buttons
            // tagged 82465 and 82466.
            T3Popup popupObject = T3Popup.InstantiatePrefab(HomeAchievements._this.gameObject, T3Popup.E_TYPE.OK_CLOSE, "T3Popup", true);
            popupObject.SetText(string.Empty, StringData.dicPopupMsg[400008].GetDesc());
            popupObject.SetButtonTag(82465, 82466);
        }

    }

    public void SetReward(Defines.STAchievementSheet stAchievementSheet, bool review = false)
    {
        Debug2.Log(">>>> HomeAchievementRewardPopup.SetReward >> ");

        reviewWindow = review;
        // Registration happens on each SetReward rather than in Awake, so each showing is added to
        // the main menu's popup list.
        SMainMenu._this.AddPopup(this);       
        AMisc.SetTextDynamic(_dfontTitle, stAchievementSheet.stAchievementStringSheet.strAchievementTitle);
        AMisc.SetTextDynamic(_dfontDescription, stAchievementSheet.stAchievementStringSheet.strAchievementDescription);
        AMiscGame.SetGameText(_dfontOK, 572);

        // Resets the sprite to x = 0 and the value to x = 30 before the switch, so an earlier item
        // reward's shifted positions do not carry over.
        _sprReward.transform.localPosition = new Vector3(0f, _sprReward.transform.localPosition.y, _sprReward.transform.localPosition.z);
        _dfontRewardValue.transform.localPosition = new Vector3(30f, _dfontRewardValue.transform.localPosition.y, _dfontRewardValue.transform.localPosition.z);

        // Type 0 and type 1 show a bottom-currency image with the amount in "n0" format, e.g. 1500
        // becomes "1,500". Type 2 shows an item name instead. Other values leave the image and
        // text from the last showing.
        switch (stAchievementSheet.iCurrencyType)
        {
            case 0:
                _goReward.SetActive(true);
                AMisc.SetImage(_sprReward, StringData.FpBottomImgPath);
                AMisc.SetTextDynamic(_dfontRewardValue, stAchievementSheet.iCurrencyValue.ToString("n0"));
                break;
            case 1:
                _goReward.SetActive(true);
                AMisc.SetImage(_sprReward, StringData.DpBottomImgPath );
                AMisc.SetTextDynamic(_dfontRewardValue, stAchievementSheet.iCurrencyValue.ToString("n0"));        
                break;
            case 2:
                {
                    // An item reward hides _goReward, shows the item's name, or empty text if the
                    // id is unknown, and moves the sprite to x = -100 and the text to x = -70.
                    _goReward.SetActive(false);
                    AMisc.SetImage(_sprReward, "Images/Home/home_top_msg");
                    Defines.STItems item = SharedData.listItems.Find(element => element._iItemID == stAchievementSheet.iItemID);
                    if (item != null)
                    {
                        AMisc.SetTextDynamic(_dfontRewardValue, item._strItemName);
                    }
                    else
                    {
                        AMisc.SetTextDynamic(_dfontRewardValue, string.Empty);
                    }

                    _sprReward.transform.localPosition = new Vector3(-100f, _sprReward.transform.localPosition.y, _sprReward.transform.localPosition.z);
                    _dfontRewardValue.transform.localPosition = new Vector3(-70f, _dfontRewardValue.transform.localPosition.y, _dfontRewardValue.transform.localPosition.z);
                    break;
                }               
        }

        _goRewardPopup.transform.localPosition = new Vector3(_goRewardPopup.transform.localPosition.x, 0f, _goRewardPopup.transform.localPosition.z);

        _goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 0f, _goPopup.transform.localPosition.z);
        // Starts at 0.2 scale and grows to full size over 0.4 s with an overshoot ease, the
        // reverse of Back's shrink to 0.2.
        _goPopup.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack, "time", 0.4f));
    }

}
