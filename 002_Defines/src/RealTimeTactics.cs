/*
 * Drives the in-match tactics panel: a slide-in menu of attack and defence buttons, requests to
 * change the team's tactic, and feedback when the change comes back. Tactic enum values sit in two
 * blocks starting at 401 and 411, and the methods turn them into 0-based button and formation
 * indexes by subtracting the block base. A request copies the side's formation and player list,
 * sets the new option, encodes both, and either sends them or checks them locally. ResponseTactics
 * then checks the new button, starts a blinking effect that runs until ApplyTactics clears
 * _bApplying, and blinds the other buttons until the cool time ends. The static _this points at
 * the instance set in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RealTimeTactics : MonoBehaviour
{
    //===============================================================================================
    //
    // Define Redcode
    //
    //===============================================================================================
    public enum E_TACTICS_NUM
    {
        /// <summary>
        /// Attack options run from 401 to 406 and defence options from 411 to 416. Subtracting 401
        /// or 411 gives the 0-based index used for buttons and formation options.
        /// </summary>
        ATTACK_ALL = 401,
        ATTACK_SIDE,
        ATTACK_CENTER,
        ATTACK_MIDAIR,
        ATTACK_HANG,
        ATTACK_COUNTER,

        DEFENCE_ALL = 411,
        DEFENCE_PRESS,
        DEFENCE_AREA,
        DEFENCE_PERSONAL,
        DEFENCE_CENTRAL,
        DEFENCE_CHOKE,
    }

    //===============================================================================================
    //
    // Variables
    //
    //===============================================================================================
    public GameObject _goTactics;
    public GameObject _goArrow;

    public T3DynamicFont _fontTitle;
    public T3DynamicFont _fontAtk;
    public T3DynamicFont _fontDef;
    public T3SpriteButton[] _arBtnAtk;
    public T3SpriteButton[] _arBtnDef;

    public exSprite _sprBtnEffect;

    /// <summary>
    /// These are the local x positions of _goTactics when the menu is shown or hidden.
    /// </summary>
    public int MOVE_IN_POS_X = -430;
    public int MOVE_OUT_POS_X = -604;

    /// <summary>
    /// These fields hold the raw enum value (e.g. 403), not the 0-based index. The value -1 means
    /// nothing is set yet, so the first Set call always proceeds.
    /// </summary>
    int _iAtkIndex = -1;
    int _iDefIndex = -1;

    bool _bMenuUp = false;

    /// <summary>
    /// While this is true, WaitTacticsApply keeps blinking. ApplyTactics sets it to false, which
    /// ends the loop.
    /// </summary>
    public bool _bApplying = false;

    float _fApplyTime = 0.0f;
    float _fTmpTime = 0.0f;

    #region instance
    public static RealTimeTactics _this = null;
    /// <summary>
    /// Clears the static reference; the next instance's Awake sets it again.
    /// </summary>
    public void DeDestroy()
    {
        _this = null;
    }

    void Awake()
    {
        _this = this;
    }
    #endregion instance


    void Start()
    {
        AMiscGame.SetGameText(_fontAtk, 19);
        AMiscGame.SetGameText(_fontDef, 22);
    }

    /// <summary>
    /// _bMenuUp flips at call time rather than when the tween finishes.
    /// </summary>
    public void Move()
    {
        if (_bMenuUp)
        {
            _bMenuUp = false;
            MoveOut();
        }
        else
        {
            _bMenuUp = true;
            MoveIn();
        }
    }

    public void MoveIn()
    {
        float time = 0.30f;
        float delay = 0.00f;

        // Slides to MOVE_IN_POS_X over 0.3 s in local space. On completion, OnTweenInComplete
        // flips the arrow.
        iTween.MoveTo(_goTactics, iTween.Hash(
            "x", MOVE_IN_POS_X,
            "islocal", true,
            "easeType", iTween.EaseType.easeInQuart,
            "time", time,
            "delay", delay,
            "oncompletetarget", gameObject,
            "oncomplete", "OnTweenInComplete",
            "oncompleteparams", true
        ));
    }
    public void MoveOut()
    {
        float time = 0.30f;
        float delay = 0.00f;

        iTween.MoveTo(_goTactics, iTween.Hash(
            "x", MOVE_OUT_POS_X,
            "islocal", true,
            "easeType", iTween.EaseType.easeInQuart,
            "time", time,
            "delay", delay,
            "oncompletetarget", gameObject,
            "oncomplete", "OnTweenOutComplete",
            "oncompleteparams", true
        ));
    }

    /// <summary>
    /// A y scale of -1 mirrors the arrow vertically while the menu is open; OnTweenOutComplete
    /// restores it.
    /// </summary>
    public void OnTweenInComplete()
    {
        _goArrow.transform.localScale = new Vector3(1, -1, 1);
    }

    public void OnTweenOutComplete()
    {
        _goArrow.transform.localScale = new Vector3(1, 1, 1);
    }

    /// <summary>
    /// Checks exactly one button in the group the value belongs to and unchecks the rest of that
    /// group; the other group is left as it was. For example, ATTACK_CENTER (403) gives index 2,
    /// which is checked in _arBtnAtk. Values outside both blocks change nothing.
    /// </summary>
    public void ButtonSetting(E_TACTICS_NUM e_tactics)
    {
        int index = -1;
        switch (e_tactics)
        {
            case E_TACTICS_NUM.ATTACK_ALL:
            case E_TACTICS_NUM.ATTACK_SIDE:
            case E_TACTICS_NUM.ATTACK_CENTER:
            case E_TACTICS_NUM.ATTACK_MIDAIR:
            case E_TACTICS_NUM.ATTACK_HANG:
            case E_TACTICS_NUM.ATTACK_COUNTER:
                {
                    index = (int)e_tactics - (int)E_TACTICS_NUM.ATTACK_ALL;
                    for (int i = 0; i < _arBtnAtk.Length; i++)
                    {
                        if (i == index)
                        {
                            _arBtnAtk[i].SetChecked(true);
                        }
                        else
                        {
                            _arBtnAtk[i].SetChecked(false);
                        }
                    }
                }
                break;

            case E_TACTICS_NUM.DEFENCE_ALL:
            case E_TACTICS_NUM.DEFENCE_PRESS:
            case E_TACTICS_NUM.DEFENCE_AREA:
            case E_TACTICS_NUM.DEFENCE_PERSONAL:
            case E_TACTICS_NUM.DEFENCE_CENTRAL:
            case E_TACTICS_NUM.DEFENCE_CHOKE:
                {
                    index = (int)e_tactics - (int)E_TACTICS_NUM.DEFENCE_ALL;
                    for (int i = 0; i < _arBtnDef.Length; i++)
                    {
                        if (i == index)
                        {
                            _arBtnDef[i].SetChecked(true);
                        }
                        else
                        {
                            _arBtnDef[i].SetChecked(false);
                        }
                    }
                }
                break;

        }
    }

    /// <summary>
    /// iAtk and iDef are 0-based, and adding the block bases gives enum values. For example, iAtk 1
    /// becomes 402, ATTACK_SIDE.
    /// </summary>
    public void InitTactics(int iAtk, int iDef)
    {
        SetAtkTactics((E_TACTICS_NUM)(iAtk + (int)E_TACTICS_NUM.ATTACK_ALL));
        SetDefTactics((E_TACTICS_NUM)(iDef + (int)E_TACTICS_NUM.DEFENCE_ALL));
    }

    public void SetDefTactics(E_TACTICS_NUM e_tactics)
    {
        // Skips the button refresh when the same value is set again.
        if (_iDefIndex == (int)e_tactics)
            return;
        _iDefIndex = (int)e_tactics;
        ButtonSetting(e_tactics);

    }

    public void SetAtkTactics(E_TACTICS_NUM e_tactics)
    {
        if (_iAtkIndex == (int)e_tactics)
            return;
        _iAtkIndex = (int)e_tactics;
        ButtonSetting(e_tactics);
    }

    /// <summary>
    /// Blinks _sprBtnEffect over the button at iindex on side 1 (attack) or side 2 (defence). Alpha
    /// rises by 0.03 per fixed step until it reaches 1 (about 34 steps), holds for 0.2 s, falls
    /// back to 0, and repeats. The loop ends when _bApplying becomes false, and the sprite is then
    /// hidden.
    /// </summary>
    IEnumerator WaitTacticsApply(int iside, int iindex)
    {
        T3BaseButton button = null;

        if(iside == 1)
        {
            button = _arBtnAtk[iindex];
        }
        else if(iside == 2)
        {
            button = _arBtnDef[iindex];
        }

        _sprBtnEffect.gameObject.SetActive(true);
        // Keeps the effect's own z, so only x and y follow the button.
        _sprBtnEffect.transform.localPosition = new Vector3(button.transform.localPosition.x, button.transform.localPosition.y, _sprBtnEffect.transform.localPosition.z);
        bool bUp = true;
        float fAlpha = 0.0f;
        float fVal = 0.03f;
        Color color = _sprBtnEffect.color;

        _bApplying = true;
        _fApplyTime = Time.realtimeSinceStartup;
        _fTmpTime = _fApplyTime;

        while (_bApplying)
        {
            if (bUp)
            {
                if (fAlpha >= 1.0f)
                {
                    fAlpha = 1.0f;
                    bUp = false;
                    yield return new WaitForSeconds(0.2f);
                }
                else if (fAlpha < 1.0f)
                {
                    fAlpha += fVal;
                }
            }
            else
            {

                if (fAlpha <= 0.0f)
                {
                    fAlpha = 0.0f;
                    bUp = true;
                }
                else if (fAlpha > 0.0f)
                {
                    fAlpha -= fVal;
                }

            }


            color.a = fAlpha;
            _sprBtnEffect.color = color;
            yield return new WaitForFixedUpdate();
        }

        _sprBtnEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the team's current formation with the new attack or defence option and sends it
    /// together with the player ID list. Values outside the two enum blocks return without sending.
    /// </summary>
    public void RequestChangeTactics(E_TACTICS_NUM eTeamTactics)
    {
        int iServerID = SMatch._stMatchInfo.iServerID;
        int iGameID = SMatch._stMatchInfo.iGameID;
        int iScheduleID = SMatch._stMatchInfo.iScheduleID;
        int iClientTime = (int)(Time.realtimeSinceStartup * 1000f);
        int iClientFrame = FcmCallback.GetCurrentFrameCount();
        int iSize = 0;
        byte[] pFormation = null;
        bool bAtk = false;
        bool bDontSendReq = false;

        switch (eTeamTactics)
        {
            case E_TACTICS_NUM.ATTACK_ALL:
            case E_TACTICS_NUM.ATTACK_SIDE:
            case E_TACTICS_NUM.ATTACK_CENTER:
            case E_TACTICS_NUM.ATTACK_MIDAIR:
            case E_TACTICS_NUM.ATTACK_HANG:
            case E_TACTICS_NUM.ATTACK_COUNTER:
                {
                    bAtk = true;
                }
                break;

            case E_TACTICS_NUM.DEFENCE_ALL:
            case E_TACTICS_NUM.DEFENCE_PRESS:
            case E_TACTICS_NUM.DEFENCE_AREA:
            case E_TACTICS_NUM.DEFENCE_PERSONAL:
            case E_TACTICS_NUM.DEFENCE_CENTRAL:
            case E_TACTICS_NUM.DEFENCE_CHOKE:
                {
                    bAtk = false;
                }
                break;

            default:
                {
                    bDontSendReq = true;
                }
                break;
        }

        if (bDontSendReq)
            return;

        int iTactics = GetIndexFromTacticsNum(eTeamTactics);
        if (iTactics == -1) return; // ERROR_CODE

        vsmMatchFormation.FmtFormation sFmt = null;
        List<Defines.STPlayer> aPlayer = null;

        // The home side uses lineup 1 and the left formation and player list; the away side uses
        // lineup 2 and the right ones.
        Defines.E_LINEUP eLineup = (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME) ? SMatch._stMatchInfo.eLineUp1 : SMatch._stMatchInfo.eLineUp2;

        if (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
        {
            // 홈팀 할 경우
            sFmt = AMiscGame.FmtFormationCopy(SMatch._this._stFmtL);
            aPlayer = new List<Defines.STPlayer>(AMiscGame.MakeCloneSTPlayer(SMatch._this._aPlayerL));
        }
        else
        {
            // 어웨이 팀 할 경우
            sFmt = AMiscGame.FmtFormationCopy(SMatch._this._stFmtR);
            aPlayer = new List<Defines.STPlayer>(AMiscGame.MakeCloneSTPlayer(SMatch._this._aPlayerR));
        }

        // Sorting by formation index under the current lineup fixes the order in which player IDs
        // are written into kPlayerOut.
        aPlayer.Sort((Defines.STPlayer a, Defines.STPlayer b) => { return a.GetTeamFormationIdx(eLineup).CompareTo(b.GetTeamFormationIdx(eLineup)); });

        if (bAtk)
        {
            // Only the option for the changed side is replaced; the other side's option keeps
            // whatever the formation copy held.
            sFmt.iAtkSimpleStrategyOption = iTactics;
        }
        else
        {
            sFmt.iDefSimpleStrategyOption = iTactics;
        }

        pFormation = AMiscGame.FmtEncodeFormation(sFmt, false);

        iSize = pFormation.Length;

        // Writes each player ID as a 64-bit value in sorted order. The resulting bytes and their
        // length are passed alongside the encoded formation.
        COut kPlayerOut = new COut();
        for (int i = 0; i < aPlayer.Count; i++)
        {
            ulong uiPlayerID = aPlayer[i].ui64PlayerID;
            kPlayerOut.AddUint64(uiPlayerID);
        }

        BaseScene._loginNet._kProxyMatch.RequestChangeTactics(
            Defines.E_SERVICE.MATCH
            , iServerID
            , SMatch._stMatchInfo.iGameID
            , SMatch._stMatchInfo.iScheduleID
            , iClientTime
            , iClientFrame
            , iSize
            , pFormation
            , kPlayerOut.ToArray().Length
            , kPlayerOut.ToArray()
        );

    }

    // 실시간 Tactics 변경 요청
    public bool CheckChangeRealTimeTactics(E_TACTICS_NUM eTeamTactics)
    {
        // Builds the same formation bytes and sorted ID list as RequestChangeTactics, but instead
        // of sending them, passes them with this client's side to FcmCallback.CheckTactics. A
        // result of 0 returns true. Any other result is logged and returns false, as do values
        // outside both blocks.
        bool bRtnVal = false;
        int iServerID = SMatch._stMatchInfo.iServerID;
        int iGameID = SMatch._stMatchInfo.iGameID;
        int iScheduleID = SMatch._stMatchInfo.iScheduleID;
        int iClientTime = (int)(Time.realtimeSinceStartup * 1000f);
        int iClientFrame = FcmCallback.GetCurrentFrameCount();
        int iSize = 0;
        byte[] pFormation = null;
        bool bAtk = false;
        bool bDontSendReq = false;

        switch (eTeamTactics)
        {
            case E_TACTICS_NUM.ATTACK_ALL:
            case E_TACTICS_NUM.ATTACK_SIDE:
            case E_TACTICS_NUM.ATTACK_CENTER:
            case E_TACTICS_NUM.ATTACK_MIDAIR:
            case E_TACTICS_NUM.ATTACK_HANG:
            case E_TACTICS_NUM.ATTACK_COUNTER:
                {
                    bAtk = true;
                }
                break;

            case E_TACTICS_NUM.DEFENCE_ALL:
            case E_TACTICS_NUM.DEFENCE_PRESS:
            case E_TACTICS_NUM.DEFENCE_AREA:
            case E_TACTICS_NUM.DEFENCE_PERSONAL:
            case E_TACTICS_NUM.DEFENCE_CENTRAL:
            case E_TACTICS_NUM.DEFENCE_CHOKE:
                {
                    bAtk = false;
                }
                break;

            default:
                {
                    bDontSendReq = true;
                }
                break;
        }

        if (bDontSendReq)
            return false;

        int iTactics = GetIndexFromTacticsNum(eTeamTactics);
        if (iTactics == -1) return false; // ERROR_CODE

        vsmMatchFormation.FmtFormation sFmt = null;
        List<Defines.STPlayer> aPlayer = null;

        Defines.E_LINEUP eLineup = (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME) ? SMatch._stMatchInfo.eLineUp1 : SMatch._stMatchInfo.eLineUp2;

        if (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
        {
            // 홈팀 할 경우
            sFmt = AMiscGame.FmtFormationCopy(SMatch._this._stFmtL);
            aPlayer = new List<Defines.STPlayer>(AMiscGame.MakeCloneSTPlayer(SMatch._this._aPlayerL));
        }
        else
        {
            // 어웨이 팀 할 경우
            sFmt = AMiscGame.FmtFormationCopy(SMatch._this._stFmtR);
            aPlayer = new List<Defines.STPlayer>(AMiscGame.MakeCloneSTPlayer(SMatch._this._aPlayerR));
        }

        aPlayer.Sort((Defines.STPlayer a, Defines.STPlayer b) => { return a.GetTeamFormationIdx(eLineup).CompareTo(b.GetTeamFormationIdx(eLineup)); });

        if (bAtk)
        {
            sFmt.iAtkSimpleStrategyOption = iTactics;
        }
        else
        {
            sFmt.iDefSimpleStrategyOption = iTactics;
        }

        pFormation = AMiscGame.FmtEncodeFormation(sFmt, false);

        iSize = pFormation.Length;

        COut kPlayerOut = new COut();
        for (int i = 0; i < aPlayer.Count; i++)
        {
            ulong uiPlayerID = aPlayer[i].ui64PlayerID;
            kPlayerOut.AddUint64(uiPlayerID);
        }

        // The side is narrowed to a byte for the check call.
        int iSide = SMatch._this.GetMySide();
        int iResult = FcmCallback.CheckTactics((byte)iSide, pFormation, kPlayerOut.ToArray());

        if (iResult == 0)

        {
            bRtnVal = true;
        }
        else
        {
            Debug2.Log(string.Format("[SMatch::RequestChangeTactics][CheckTactics is failed:{0}]", iResult));
        }

        return bRtnVal;
    }

    /// <summary>
    /// Maps an enum value to its 0-based option within its block; for example, DEFENCE_AREA (413)
    /// gives 2. Anything else gives -1, which both request methods treat as a reason to stop.
    /// </summary>
    int GetIndexFromTacticsNum(E_TACTICS_NUM eTeamTactics)
    {
        int iRtnIdx = -1;

        int iAtkBaseIndex = (int)E_TACTICS_NUM.ATTACK_ALL;
        int iDefBaseIndex = (int)E_TACTICS_NUM.DEFENCE_ALL;

        switch (eTeamTactics)
        {
            case E_TACTICS_NUM.ATTACK_ALL:
            case E_TACTICS_NUM.ATTACK_SIDE:
            case E_TACTICS_NUM.ATTACK_CENTER:
            case E_TACTICS_NUM.ATTACK_MIDAIR:
            case E_TACTICS_NUM.ATTACK_HANG:
            case E_TACTICS_NUM.ATTACK_COUNTER:
                {
                    iRtnIdx = (int)eTeamTactics - iAtkBaseIndex;
                }
                break;

            case E_TACTICS_NUM.DEFENCE_ALL:
            case E_TACTICS_NUM.DEFENCE_PRESS:
            case E_TACTICS_NUM.DEFENCE_AREA:
            case E_TACTICS_NUM.DEFENCE_PERSONAL:
            case E_TACTICS_NUM.DEFENCE_CENTRAL:
            case E_TACTICS_NUM.DEFENCE_CHOKE:
                {
                    iRtnIdx = (int)eTeamTactics - iDefBaseIndex;
                }
                break;


            default:
                break;
        }

        return iRtnIdx;
    }

    /// <summary>
    /// Handles the server's tactics notice by decoding the formation and comparing its options with
    /// the stored ones. Attack is checked first, so when both changed, only the attack side gets
    /// the toast, checked button and blink effect. Any change starts the blink and blinds the other
    /// buttons until the cool time ends.
    /// </summary>
    public void ResponseTactics(Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo)
    {
        vsmMatchFormation.FmtFormation sFmt = AMiscGame.FmtDecodeFormation(stRealTimeTacticsInfo.abyFormation, false);
        int iIdx = -1;
        bool bChange = false;
        int iAD = 0;
        
        // Computed before the comparisons, so the cool time uses the frame count at the moment the
        // notice arrives.
        float endTime = GetEndTimeCoolTime(stRealTimeTacticsInfo);
        if (isChangeTactics(1, sFmt.iAtkSimpleStrategyOption))// 공격
        {
            if (StringData.dicGameText.ContainsKey(5066))
            {
                BaseScene.Toast(StringData.dicGameText[5066].GetDesc(), 3f);
            }
            // Only the checkmarks change here. _iAtkIndex keeps its old value until ApplyTactics
            // sets it.
            ButtonSetting((RealTimeTactics.E_TACTICS_NUM)(sFmt.iAtkSimpleStrategyOption + (int)E_TACTICS_NUM.ATTACK_ALL));
            iIdx = sFmt.iAtkSimpleStrategyOption;
            iAD = 1;
            bChange = true;
        }
        else if (isChangeTactics(2, sFmt.iDefSimpleStrategyOption))
        {
            if (StringData.dicGameText.ContainsKey(5066))
            {
                BaseScene.Toast(StringData.dicGameText[5066].GetDesc(), 3f);
            }
            ButtonSetting((RealTimeTactics.E_TACTICS_NUM)(sFmt.iDefSimpleStrategyOption + (int)E_TACTICS_NUM.DEFENCE_ALL));
            iIdx = sFmt.iDefSimpleStrategyOption;
            iAD = 2;
            bChange = true;
        }
        if (bChange)
        {
            _bApplying = true;
            StartCoroutine(WaitTacticsApply(iAD, iIdx));
            // Both decoded options are passed, so the chosen button on each side stays unblinded.
            SetRemainBtn(sFmt.iAtkSimpleStrategyOption, sFmt.iDefSimpleStrategyOption, endTime);
        }
    }

    /// <summary>
    /// Ends the blink loop by clearing _bApplying, then stores and checks the applied options. iAtk
    /// and iDef are 0-based, as in InitTactics.
    /// </summary>
    public void ApplyTactics(int iAtk, int iDef)
    {
        _bApplying = false;
        SetAtkTactics((E_TACTICS_NUM)(iAtk + (int)E_TACTICS_NUM.ATTACK_ALL));
        SetDefTactics((E_TACTICS_NUM)(iDef + (int)E_TACTICS_NUM.DEFENCE_ALL));
    }

    /// <summary>
    /// Compares a 0-based option with the stored enum value minus its base. When nothing is stored
    /// yet (-1), the subtraction gives -402 or -412, so any option counts as a change. Sides other
    /// than 1 or 2 return false.
    /// </summary>
    bool isChangeTactics(int iside,int value)
    {
        if (iside == 1)
        {
            if (value != _iAtkIndex - (int)E_TACTICS_NUM.ATTACK_ALL)
                return true;
        }
        else if (iside == 2)
        {
            if (value != _iDefIndex - (int)E_TACTICS_NUM.DEFENCE_ALL)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Turns the frame gap to the server's applying frame into a real-time deadline. With 96 frames
    /// still to go, 96 / 48 = 2 is added to Time.realtimeSinceStartup. When that frame has already
    /// been reached or passed, 0 is returned.
    /// </summary>
    public float GetEndTimeCoolTime(Defines.STRealTimeTacticsInfo stRealTimeTacticsInfo)
    {
        float endTime = 0f;

        int apply = FcmCallback.GetCurrentFrameCount();
        int estimateFrame = stRealTimeTacticsInfo.iServerApplyingFrameCount;
        int diffFrame = estimateFrame - apply;
       
        float ftime = 0f;
        float nTime = Time.realtimeSinceStartup;
        if (diffFrame > 0)
        {
            ftime = diffFrame / 48f;
            endTime = nTime + ftime;
        }

        return endTime;
    }

    /// <summary>
    /// Activates the blind child on every button except the chosen one on each side and passes it
    /// the end time. Each button needs a child named blind that carries a TacticBlind component.
    /// </summary>
    private void SetRemainBtn(int iAtkIndex,int iDefIndex,float time)
    {
        for (int i = 0; i < _arBtnAtk.Length; i++)
        {
            if (iAtkIndex == i)
                continue;

            GameObject blind = _arBtnAtk[i].transform.FindChild("blind").gameObject;
            TacticBlind tcb = blind.GetComponent<TacticBlind>();

            blind.SetActive(true);
            tcb.Show(time);
        }

        for (int i = 0; i < _arBtnDef.Length; i++)
        {
            if (iDefIndex == i)
                continue;

            GameObject blind = _arBtnDef[i].transform.FindChild("blind").gameObject;
            TacticBlind tcb = blind.GetComponent<TacticBlind>();

            blind.SetActive(true);
            tcb.Show(time);
        }

    }
}
