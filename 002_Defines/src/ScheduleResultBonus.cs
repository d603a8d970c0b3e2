/*
 * Shows the rewards after a match. Counters for FP, DP and their two buff amounts count up from
 * zero, reward items fill icon slots, and the status bar rises with the base counters. PreStart
 * stores the targets and step sizes with counting off, TweenIn scales the popup in, and
 * OnTweenInComplete turns counting on. Update then advances every running counter every 0.05
 * seconds and redraws it through Number, which lays out digit sprites. Closing shrinks the popup,
 * restores the real totals on the status bar and, after a loss or draw, asks ScheduleResult to
 * show its advice.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScheduleResultBonus : PopupScene
{
    public GameObject   _goPopup;
    public GameObject   _goFP;
    public exSprite _sprFPIcon;
    public List<exSprite> _listFPNumber;
    public exSprite     _sprFPDot;
    public GameObject   _goFPBuff;
    public exSprite _sprFPBuffIcon;
    public List<exSprite> _listFPBuffNumber;
    public exSprite     _sprFPBuffDot;
    public GameObject   _goDP;
    public exSprite _sprDPIcon;
    public List<exSprite> _listDPNumber;
    public exSprite _sprDPDot;
    public GameObject   _goDPBuff;
    public exSprite _sprDPBuffIcon;
    public List<exSprite> _listDPBuffNumber;
    public exSprite     _sprDPBuffDot;
    public List<ScheduleResultBonusItem> _listItemIcon;

    public T3DynamicFont _dfontButtonFont;
    public exSprite     _sprGirl;

    /// <summary>
    /// Time gathered toward the next 0.05-second counting step.
    /// </summary>
    private float       _fTimeTick;

    /// <summary>
    /// _iFP and _iDP are the values shown, the Max fields are their targets, and the Plus fields
    /// are the step added on each tick.
    /// </summary>
    private int         _iFP = 0;
    private int         _iDP = 0;
    private int         _iFPMax = 0;
    private int         _iDPMax = 0;
    private int         _iFPPlus;
    private int         _iDPPlus;
    private bool _bFPNumberUp;
    private bool _bDPNumberUp;
    /// <summary>
    /// Stays true until the first counting step has set that counter's icon and zero digit.
    /// </summary>
    private bool _bFPNumberIcon;
    private bool _bDPNumberIcon;
    private List<Defines.STItems> _listItems = null;

    private int         _iFPBuff = 0;
    private int         _iDPBuff = 0;
    private int         _iFPBuffMax = 0;
    private int         _iDPBuffMax = 0;
    private int         _iFPBuffPlus;
    private int         _iDPBuffPlus;
    private bool _bFPBuffNumberUp;
    private bool _bDPBuffNumberUp;
    private bool _bFPBuffNumberIcon;
    private bool _bDPBuffNumberIcon;
    private Defines.E_MATCH_RESULT      _eMatchResult;

    public static void InstantiatePrefab(GameObject goParent, int iFP, int iDP, int iFPTotal, int iDPTotal, List<Defines.STItems> listItems, int iFundBuff, int iDPointBuff, Defines.E_MATCH_RESULT eResult)
    {
        // PreStart reads the parameters by position: 0 is FP, 1 is DP, 4 is the item list, 5 and 6
        // are the buffs and 7 is the match result.
        BaseScene scene = SMainMenu._this.AddSubScene(goParent, "Prefab/Schedule/ScheduleResultBonus", new object[] { iFP, iDP, iFPTotal, iDPTotal, listItems, iFundBuff, iDPointBuff, eResult });
        scene.TweenIn(goParent);
    }

    public override void Awake()
    {
        base.Awake();

        AMiscGame.SetGameText(_dfontButtonFont, 572);
    }

    public override void TweenIn(GameObject goParent)
    {
        _goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 80f, _goPopup.transform.localPosition.z);
        _goPopup.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        // Pops the popup from 0.2 to full scale in half a second, then calls OnTweenInComplete
        // with true, which starts the counters.
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack, "time", 0.5f, "oncompletetarget", base.gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true));
        base.gameObject.transform.localScale = Vector3.one;
        _bLockTouch = true;
    }

    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);

        // Counting starts only now, after the popup is fully shown.
        _bFPNumberUp = true;
        _bFPBuffNumberUp = true;
        _bDPNumberUp = true;
        _bDPBuffNumberUp = true;
        _bFPNumberIcon = true;
        _bFPBuffNumberIcon = true;
        _bDPNumberIcon = true;
        _bDPBuffNumberIcon = true;

        // The tick is primed at the step length, so the first count happens on the next Update.
        _fTimeTick = 0.05f;
        // The status bar shows the totals minus what is still to be counted: 1500 FP with a target
        // of 100 and 40 already shown gives 1440.
        SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint - (_iFPMax - _iFP), SharedData.stTeamInfo.iDPoint - (_iDPMax - _iDP), SharedData.stTeamInfo.iSocialPoint);
    }

    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        // Shrinks the popup in 0.2 seconds and passes bDestroy on to OnTweenOutComplete.
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeInBack, "time", 0.2f, "oncompletetarget", base.gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", bDestroy));
    }

    public override void OnTweenOutComplete(bool bDestroy)
    {
        // Shows the full totals, which also covers a popup closed before counting ends.
        SMainMenu._this._scrStatusBar.Down();
        SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint, SharedData.stTeamInfo.iDPoint, SharedData.stTeamInfo.iSocialPoint);
        base.OnTweenOutComplete(bDestroy);
        // The advice appears only after a loss or draw, and only while the result scene still
        // exists.
        switch (_eMatchResult)
        {
            case Defines.E_MATCH_RESULT.LOSE:
            case Defines.E_MATCH_RESULT.DRAW:
                if (ScheduleResult._this != null)
                {
                    ScheduleResult._this.ShowAdvice();
                }
                break;
        }
    }

    protected override void PreStart(object[] aoParam)
    {
        // Exactly eight parameters are expected. Any other count sets every counter to zero with a
        // step of 1 and empties every item slot.
        if (aoParam.Length == 8)
        {
            base.PreStart(aoParam);

            _iFP = 0;
            _iDP = 0;
            _iFPMax = (int)aoParam[0];
            _iDPMax = (int)aoParam[1];
            // Each step is a seventeenth of the target, raised to at least 1. A target of 100
            // gives steps of 5 and 20 ticks; a target of 10 gives 0, raised to 1, so it takes 10
            // ticks.
            _iFPPlus = _iFPMax / 17;
            if (_iFPPlus <= 0)
            {
                _iFPPlus = 1;
            }
            _iDPPlus = _iDPMax / 17;
            if (_iDPPlus <= 0)
            {
                _iDPPlus = 1;
            }
            _bFPNumberUp = false;
            _bDPNumberUp = false;
            _listItems = (List<Defines.STItems>)aoParam[4];
            _eMatchResult = (Defines.E_MATCH_RESULT)((int)aoParam[7]);

            // The item list must be no longer than _listItemIcon, and every slot past the last
            // item is cleared with null.
            for (int i = 0; i < _listItems.Count; i++)
            {
                _listItemIcon[i].SetItem(_listItems[i]);
            }
            for (int i = _listItems.Count; i < _listItemIcon.Count; i++)
            {
                _listItemIcon[i].SetItem(null);
            }

            _bFPBuffNumberUp = false;
            _bDPBuffNumberUp = false;
            _iFPBuff = 0;
            _iDPBuff = 0;
            _iFPBuffMax = (int)aoParam[5];
            _iDPBuffMax = (int)aoParam[6];
            _iFPBuffPlus = _iFPBuffMax / 17;
            if (_iFPBuffPlus <= 0)
            {
                _iFPBuffPlus = 1;
            }
            _iDPBuffPlus = _iDPBuffMax / 17;
            if (_iDPBuffPlus <= 0)
            {
                _iDPBuffPlus = 1;
            }
        }
        else
        {
            _iFP = 0;
            _iDP = 0;
            _iFPMax = 0;
            _iDPMax = 0;
            _iFPPlus = 1;
            _iDPPlus = 1;
            _bFPNumberUp = false;
            _bDPNumberUp = false;
            _listItems = null;
            for (int i = 0; i < _listItemIcon.Count; i++)
            {
                _listItemIcon[i].SetItem(null);
            }
            _bFPBuffNumberUp = false;
            _bDPBuffNumberUp = false;
            _iFPBuff = 0;
            _iDPBuff = 0;
            _iFPBuffMax = 0;
            _iDPBuffMax = 0;
            _iFPBuffPlus = 1;
            _iDPBuffPlus = 1;
        }
        // Draws both base counters at zero before counting starts; the buff counters are first
        // drawn on the first tick.
        Number(_iFP, -410, _goFP, _sprFPIcon, _listFPNumber, _sprFPDot);
        Number(_iDP, -70, _goDP, _sprDPIcon, _listDPNumber, _sprDPDot);
    }

    public override void Update()
    {
        // Ticks run only while at least one counter is still counting.
        if (_bFPNumberUp || _bDPNumberUp || _bFPBuffNumberUp || _bDPBuffNumberUp)
        {
            _fTimeTick += Time.deltaTime;
            if (0.05f <= _fTimeTick)
            {
                // Subtracting the step instead of zeroing the time carries leftover time forward,
                // but at most one step happens per frame.
                _fTimeTick -= 0.05f;
                if (_bFPNumberUp)
                {
                    if (_iFP < _iFPMax)
                    {
                        // A step can overshoot the target; the next check clamps the value and
                        // stops this counter. A target of 0 stops at once at 0.
                        _iFP += _iFPPlus;
                    }
                    if (_iFP >= _iFPMax)
                    {
                        _iFP = _iFPMax;
                        _bFPNumberUp = false;
                    }
                    Number(_iFP, -410, _goFP, _sprFPIcon, _listFPNumber, _sprFPDot);
                    // On the first step only, this sets the FP icon image and puts the zero sprite
                    // into the lowest digit slot; Number leaves every slot blank for a value of 0.
                    if (_bFPNumberIcon)
                    {
                        AMisc.SetImage(_sprFPIcon, StringData.FpTopImgPath, false);
                        AMisc.SetImage(_listFPNumber[0], string.Format("Images/Card/card_level00"));
                        _bFPNumberIcon = false;
                    }
                }
                if (_bFPBuffNumberUp)
                {
                    if (_iFPBuff < _iFPBuffMax)
                    {
                        _iFPBuff += _iFPBuffPlus;
                    }
                    if (_iFPBuff >= _iFPBuffMax)
                    {
                        _iFPBuff = _iFPBuffMax;
                        _bFPBuffNumberUp = false;
                    }
                    Number(_iFPBuff, -280, _goFPBuff, _sprFPBuffIcon, _listFPBuffNumber, _sprFPBuffDot);
                    if (_bFPBuffNumberIcon)
                    {
                        AMisc.SetImage(_sprFPBuffIcon, StringData.FpTopImgPath, false);
                        AMisc.SetImage(_listFPBuffNumber[0], string.Format("Images/Card/card_level00"));
                        _bFPBuffNumberIcon = false;
                    }
                }
                if (_bDPNumberUp)
                {
                    if (_iDP < _iDPMax)
                    {
                        _iDP += _iDPPlus;
                    }
                    if (_iDP >= _iDPMax)
                    {
                        _iDP = _iDPMax;
                        _bDPNumberUp = false;
                    }
                    Number(_iDP, -70, _goDP, _sprDPIcon, _listDPNumber, _sprDPDot);
                    if (_bDPNumberIcon)
                    {
                        AMisc.SetImage(_sprDPIcon, StringData.DpTopImgPath, false);
                        AMisc.SetImage(_listDPNumber[0], string.Format("Images/Card/card_level00"));
                        _bDPNumberIcon = false;
                    }
                }
                if (_bDPBuffNumberUp)
                {
                    if (_iDPBuff < _iDPBuffMax)
                    {
                        _iDPBuff += _iDPBuffPlus;
                    }
                    if (_iDPBuff >= _iDPBuffMax)
                    {
                        _iDPBuff = _iDPBuffMax;
                        _bDPBuffNumberUp = false;
                    }
                    Number(_iDPBuff, 60, _goDPBuff, _sprDPBuffIcon, _listDPBuffNumber, _sprDPBuffDot);
                    if (_bDPBuffNumberIcon)
                    {
                        AMisc.SetImage(_sprDPBuffIcon, StringData.DpTopImgPath, false);
                        AMisc.SetImage(_listDPBuffNumber[0], string.Format("Images/Card/card_level00"));
                        _bDPBuffNumberIcon = false;
                    }
                }
                // Only the base counters move the status bar; the buff counts don't change it.
                SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint, SharedData.stTeamInfo.iFPoint - (_iFPMax - _iFP), SharedData.stTeamInfo.iDPoint - (_iDPMax - _iDP), SharedData.stTeamInfo.iSocialPoint);
            }
        }
    }

    /// <summary>
    /// Draws iNumber as digit sprites, with the least significant digit in listNumber[0] and a dot
    /// sprite from 1000 up. It then moves the icon to the highest drawn digit and places the group
    /// at iBasePositionX minus half the icon's x. Example 1234: slots 0 to 3 get 4, 3, 2 and 1, the
    /// dot shows, and slots 4 and 5 are blanked.
    /// </summary>
    private void Number (int iNumber, int iBasePositionX, GameObject _goNumber, exSprite _sprNumberIcon, List<exSprite> listNumber, exSprite NumberDot)
    {
        if (1000 <= iNumber)
        {
            AMisc.SetImage(NumberDot, "Images/Card/card_leveldot");
        }
        else
        {
            AMisc.SetImage(NumberDot, AMiscGame._texTrans);
        }
        int iDigit = 0;
        // Stops after seven digits. listNumber needs at least six slots for the blanking loop
        // below, and seven for a seven-digit value.
        while (0 < iNumber)
        {
            AMisc.SetImage(listNumber[iDigit], string.Format("Images/Card/card_level0{0}", iNumber % 10));
            iNumber /= 10;
            iDigit++;
            if (6 < iDigit)
            {
                break;
            }
        }

        int iPositionNum = iDigit - 1;
        // For 0 no digit was drawn, so the icon takes slot 0's position.
        if (0 >= iPositionNum)
        {
            iPositionNum = 0;
        }
        _sprNumberIcon.transform.localPosition = new Vector3(listNumber[iPositionNum].transform.localPosition.x, _sprNumberIcon.transform.localPosition.y, _sprNumberIcon.transform.localPosition.z);
        _goNumber.transform.localPosition = new Vector3(iBasePositionX - _sprNumberIcon.transform.localPosition.x / 2f, _goNumber.transform.localPosition.y, _goNumber.transform.localPosition.z);

        for (; iDigit < 6; iDigit++)
        {
            AMisc.SetImage(listNumber[iDigit], AMiscGame._texTrans);
        }
    }
}
