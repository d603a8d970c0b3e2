/*
 * Runs the second step of a team-creation popup, where the user picks exactly two players from a
 * horizontal cover-flow of player cards. Visible(ref, ref) copies and sorts the incoming players
 * and wires them into the nested EfficientAdapter, which recycles eight card views and fills each
 * one from the list as it scrolls in. Tapping a card (tag 1001) toggles it in the shared selection
 * list, recomputes which cards stay touchable, and refreshes the two photo slots and the
 * STeamCreate bottom bar. The parameterless Visible switches the panel between hidden and shown
 * according to _iPageSub, which the cancel button counts down. Touches and Update are ignored
 * unless STeamCreate reports page 2.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class TCP2 : PopupScene 
{
    /// <summary>
    /// The caller's list object itself, assigned in Visible(ref, ref), so adds and removes here are
    /// seen by the caller; it is null until that call, and tag 1001 handling depends on it.
    /// </summary>
    List<Defines.STPlayer> _listPlayer6Select = null;
    public T3CoverFlowHorizon 	_listView = null;
    /// <summary>
    /// Sorted copy of the caller's list holding the same player objects, so the bSelected and
    /// bEnableTouch flags set through it land on the shared players.
    /// </summary>
    List<Defines.STPlayer> _listPlayer6;
    EfficientAdapter _adapter;
    GameObject _goP2;
    GameObject _goBar;
    GameObject _goFont;
    /// <summary>
    /// Two photo slots found in Start; slot i shows _listPlayer6Select[i] while that entry exists.
    /// </summary>
    GameObject[] _goPhoto;
    public T3DynamicFont _dfontStarPlayer1;
    public T3DynamicFont _dfontStarPlayer2;

    /// <summary>
    /// Panel sub-state, starting at 2 (panel hidden, guide shown); cancel lowers it, clamped at 0,
    /// and Visible treats 1 and 0 as shown.
    /// </summary>
    int _iPageSub = 2;





    /// <summary>
    /// Visible(ref, ref) rebuilds the adapter only while _listView is null, so clearing it here
    /// forces a fresh build.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        _adapter = null;
        _listView = null;
    }

    /// <summary>
    /// These lookups go by scene path, so the objects must exist when Start runs or later SetActive
    /// calls fail.
    /// </summary>
    public override void Start() 
    {
        _goP2 = GameObject.Find("P2");
        _goBar = GameObject.Find("P2/selbar/bar");
        _goFont = GameObject.Find("P2/selbar/font");
        
        // Both headers reuse game text 575, followed by 1 and 2.
        AMisc.SetTextDynamic(_dfontStarPlayer1, string.Format("{0}1", AMiscGame.GetGameText(575)));
        AMisc.SetTextDynamic(_dfontStarPlayer2, string.Format("{0}2", AMiscGame.GetGameText(575)));
        
        _goPhoto = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            // The index appears twice in the path, e.g. i = 0 gives "P2/sel1/photo1".
            _goPhoto[i] = GameObject.Find(string.Format("P2/sel{0}/photo{0}", i + 1));
            _goPhoto[i].SetActive( false );
        }
        _goBar.SetActive( false );
    }       

    public override void Update()
    {
        // Even the base update is skipped while another team-creation page is active.
        if (STeamCreate._this._iPage != 2)
            return;
        base.Update();
    }

    public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )  // 같은 포지션은 추가되지 않도록 한다, 
    {
        if (T3Loading.IsRun())
            return;
        if (STeamCreate._this._iPage != 2)
            return;
        // Any accepted touch hides the current toast first, so an earlier TC_NOTSAME message does
        // not linger.
        BaseScene.ToastHide();
        switch (button.iTag)
        {
            case 1001:  // S2List을 클릭함, 배열에 넣기 , 같은 선수를 중복으로 클릭시 제거 , 같은 포지션의 선수는 넣지 못하게 막아준다
                // Stops any running selection-bar animation so a quick second tap does not overlap
                // the previous one.
                OnCompleteScaleOut();
                Defines.STPlayer stData = (Defines.STPlayer)button._obj;
                if( null != stData )
                {
                    // A match by license number means the tapped player is already chosen, so this
                    // tap deselects it.
                    if( null != _listPlayer6Select.Find( (Defines.STPlayer player) => player.iLicenseNumber == stData.iLicenseNumber ) )  // 선수 제거 ...                     
                    {
                        stData.bSelected = false;
                        _listPlayer6Select.Remove(stData);
                        // The flag is also cleared on the matching entry of the full list, which
                        // the card views read when the touch flags are refreshed below.
                        _listPlayer6.Find( (Defines.STPlayer player) => player.iLicenseNumber == stData.iLicenseNumber ).bSelected = false;

                        AMiscGame.SetCardFrontSelect( string.Format("P2/List/Scroll/{0}", button.gameObject.name), false, false);
                    }
                    else if( 2 > _listPlayer6Select.Count )    // 선수추가 ...
                    {
                        // bEnableTouch is false when an earlier recompute locked this card, so the
                        // tap only shows a toast.
                        if (stData.bEnableTouch)
                        {

                            // Records the slot the player takes, 0 for the first pick and 1 for
                            // the second.
                            stData.iIndex = _listPlayer6Select.Count;

                            stData.bSelected = true;
                            _listPlayer6Select.Add(stData);
                            _listPlayer6.Find( (Defines.STPlayer player) => player.iLicenseNumber == stData.iLicenseNumber ).bSelected = true;
                            _adapter.MoveToCell( stData.iLicenseNumber );

                            String strPath = string.Format("P2/List/Scroll/{0}", button.gameObject.name);
                            AMiscGame.SetCardFrontSelect( strPath, true, false);
                            // Count + 1 is the next pick number, so after the first pick the bar
                            // prompts for pick 2; after the second it passes 3, which SelectBarAni
                            // ignores.
                            SelectBarAni(_listPlayer6Select.Count + 1);
                        }
                        else
                        {
                            BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("TC_NOTSAME")), 3f);
                        }
                    }

                    // The second bottom-bar flag is true only with exactly two players chosen.
                    if( 2 == _listPlayer6Select.Count )
                    {
                        STeamCreate._this.SetBottomBar( true, true, false);
                    }
                    else
                    {
                        STeamCreate._this.SetBottomBar( true, false, false);
                    }

                    // Touch permission is recomputed from the new count on every tap, including
                    // deselection.
                    switch( _listPlayer6Select.Count )
                    {
                        case 2: // 선수가 2명일때 선택되지 않은 선수는 터치못하게 해준다                            
                            foreach (var stItem in _listPlayer6)
                            {
                                if (stItem.bSelected)
                                {
                                    stItem.bEnableTouch = true;
                                }
                                else
                                {
                                    stItem.bEnableTouch = false;
                                }                                    
                            }
                            break;

                        case 1: // 선수가 1명일때 포지션이 같으면 터치못하게 해준다                            
                            // With one pick, unselected cards in the same position category are
                            // locked, e.g. a first pick in category 2 locks every other category-2
                            // card, while other categories stay touchable.
                            Defines.STPlayer stTemp = _listPlayer6Select[0];
                            foreach (var stItem in _listPlayer6)
                            {
                                if (stItem.GetPosAbCategory() == stTemp.GetPosAbCategory())
                                {
                                    if (stItem.bSelected)
                                    {
                                        stItem.bEnableTouch = true;
                                    }
                                    else
                                    {
                                        stItem.bEnableTouch = false;
                                    }                                    
                                }
                                else
                                {
                                    stItem.bEnableTouch = true;
                                }
                            }
                            break;

                        case 0: // 선수가 0명
                            foreach (var stItem in _listPlayer6)
                            {
                                stItem.bEnableTouch = true;
                            }
                            break;
                    }


                    for (int i = 0; i < 2; i++)
                    {
                        // Slot i is shown only while i + 1 <= Count, e.g. Count 1 shows slot 0 and
                        // hides slot 1.
                        if (_listPlayer6Select.Count > 0 && (i + 1) <= _listPlayer6Select.Count)
                        {
                            _goPhoto[i].SetActive(true);

                            Defines.STPlayer stItem = _listPlayer6Select[i];
                            AMiscGame.SetFieldPlayer(_goPhoto[i], stItem, true);
                            // Storing the player on the slot's button lets a tap on the photo (tag
                            // 3001) scroll back to that card.
                            _goPhoto[i].GetComponent<T3BaseButton>()._obj = stItem;
                        }
                        else
                        {
                            _goPhoto[i].SetActive(false);                            
                        }
                    }
                }

                
                // Pushes the recomputed flags onto the eight recycled card views, reading each
                // view's player through the PlayerFront._stPlayer that SetCell assigned, so
                // visible cards update without a data reload.
                for( int i = 0; i < _adapter.getShuttleCount(); i++ )
                {
                    string strPath = string.Format("P2/List/Scroll/Line{0}", i);
                    GameObject go = GameObject.Find(strPath);
                    AMiscGame.SetCardFrontEnableTouch(strPath, go.GetComponent<PlayerFront>()._stPlayer.bEnableTouch);
                }                

                // This repeat also runs when the tapped button carried no player.
                if( 2 == _listPlayer6Select.Count )
                {
                    STeamCreate._this.SetBottomBar( true, true, false);
                }
                else
                {
                    STeamCreate._this.SetBottomBar( true, false, false);
                }
                break;

            case 3001:    // sel1, 2을 클릭함, Moveto, , ...

                Defines.STPlayer stData2 = (Defines.STPlayer)button._obj;
                // Scrolls the cover flow to the player shown in the tapped photo slot.
                _adapter.MoveToCell(stData2.iLicenseNumber);
                break;

            case (int)TAG.L0_CANCEL:
                // From the starting 2, cancel gives 1, and Visible then shows the panel with a
                // slide-in and sets 0; later cancels stay at 0 and reshow it without animation.
                --_iPageSub;
                _iPageSub = Mathf.Max(0, _iPageSub);
                Visible();
                break;
        }
    }

    public void Visible()
    {
        switch (_iPageSub)
        {
        // State 2 hides the panel and bottom bar and shows guide 100003 instead.
        case 2:
            _goP2.SetActive(false);
            STeamCreate._this.SetBottomBar(false, false, false);
            PopupGirl.Visible(100003, true);
            break;

            case 1:
            case 0:
            if (2 == _listPlayer6Select.Count)
            {
                STeamCreate._this.SetBottomBar(true, true, false);
            }
            else
            {
                STeamCreate._this.SetBottomBar(true, false, false);
            }
            PopupGirl.Invisible();
            _goP2.SetActive(true);
            // Replays the prompt for the next pick each time the panel is shown.
            SelectBarAni(_listPlayer6Select.Count + 1);

            if (_iPageSub == 1)
            {
            _iPageSub = 0;
            // MoveFrom slides the panel in from local x 2800 to its current position after a 0.4 s
            // delay; setting 0 first keeps this to one run.
            iTween.MoveFrom(_goP2, iTween.Hash("x", 2800f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f, "delay", 0.4f));
            }
            break;
        }
    }



    /// <summary>
    /// Slides the bar and label in from local x 1600 to 0, then out to -1600 about a second later,
    /// with OnCompleteScaleOut hiding both at the end; counts above 2 mean both picks are done.
    /// </summary>
    void SelectBarAni(int iCount)
    {
        if (iCount > 2)
            return;
        _goFont.SetActive(true);
        _goBar.SetActive(true);
        _goBar.transform.localPosition = new Vector3(1600f, 0, 0);
        iTween.MoveTo(_goBar, iTween.Hash("x", 0, "islocal", true, "time", 0.1f, "delay", 0.2f));
        iTween.MoveTo(_goBar, iTween.Hash("x", -1600, "islocal", true, "time", 0.1f, "delay", 1f, "oncompletetarget", this.gameObject, "oncomplete", "OnCompleteScaleOut"));

        // The prompt text comes from the TEAMCREATE_BOTTOM string, formatted with the pick number.
        AMisc.SetTextDynamic(_goFont, StringData.GetStringFromGameText(T3Lua.GetString("TEAMCREATE_BOTTOM", iCount)));        
        // z of -1 keeps the label in front of the bar.
        _goFont.transform.localPosition = new Vector3(1600f, 0, -1);
        iTween.MoveTo(_goFont, iTween.Hash("x", 0, "islocal", true, "time", 0.1f, "delay", 0.2f));
        iTween.MoveTo(_goFont, iTween.Hash("x", -1600, "islocal", true, "time", 0.1f, "delay", 1f, "oncompletetarget", this.gameObject, "oncomplete", "OnCompleteScaleOut"));

    }

    void OnCompleteScaleIn(int iCount)
    {
    }

    /// <summary>
    /// Called both as the tween completion callback and directly at the start of a card tap;
    /// stopping the tweens first keeps a pending tween from moving the hidden objects.
    /// </summary>
    void OnCompleteScaleOut()
    {
        iTween.Stop(_goBar);
        iTween.Stop(_goFont);
        _goFont.SetActive(false);
        _goBar.SetActive(false);

    }

    void OnCompleteFont()
    {
    }





    /// <summary>
    /// Only the first call, while _listView is null, builds the list and adapter; later calls only
    /// re-run Visible().
    /// </summary>
    public void Visible(ref List<Defines.STPlayer> listPlayer6, ref List<Defines.STPlayer> listPlayer6Select)
    {

        if (null == _listView)
        {
            _listPlayer6 = new List<Defines.STPlayer>();
            _adapter = new EfficientAdapter();

            _listPlayer6.Clear();
            for( int i = 0; i < listPlayer6.Count; i++ )
            {
                _listPlayer6.Add( listPlayer6 [ i ] );                
            }

            _listPlayer6Select = listPlayer6Select;

            // Sorting the copy leaves the caller's list order unchanged.
            _listPlayer6.Sort( new sortPosition() );

            _listView = GameObject.Find("P2/List").GetComponent<T3CoverFlowHorizon>();
            _listView.SetAdapter(_adapter);

            _adapter.SetData( _listPlayer6 );        
            _adapter.SetCardNickname(SharedData._scrCardNickname);
            _adapter.SetScrollView(_listView);
            _adapter.notifyDataSetChanged(true);
        }
        Visible();
	}

    /// <summary>
    /// Weighs position category at ±100 and nation at ±10, so the sign follows category and nation
    /// only breaks ties; e.g. a in category 1 nation 5 against b in category 2 nation 3 gives -100
    /// + 10 = -90, so a sorts first.
    /// </summary>
    public class sortPosition : IComparer<Defines.STPlayer>
	{
        public int Compare(Defines.STPlayer a, Defines.STPlayer b)
        {
            int iSequence = 0;
            if (a.GetPosAbCategory() > b.GetPosAbCategory())
            {
                iSequence = 100;
            }
            else if (a.GetPosAbCategory() < b.GetPosAbCategory())
            {
                iSequence = -100;
            }

            if (a.ePlayerNationID > b.ePlayerNationID)
            {
                iSequence += 10;
            }
            else if (a.ePlayerNationID < b.ePlayerNationID)
            {
                iSequence += -10;
            }
            return iSequence; 
        }
    }
	
    /// <summary>
    /// Supplies the cover flow with eight reusable card views 420 units wide at half scale, filling
    /// them from _listData as positions scroll in and out.
    /// </summary>
    public class EfficientAdapter : T3BaseShuttleAdapter 
    {

        List<GameObject> _listLine;
        List<Defines.STPlayer> _listData;

        public EfficientAdapter() 
        {
            _listLine = new List<GameObject>();
            _listData = new List<Defines.STPlayer>();
        }

        public override void Complete()
		{
			base.Complete();

            // Once the base setup completes, the view scrolls to the first player, so the data
            // list must not be empty.
            MoveToCell(_listData[0].iLicenseNumber);
		}


        public List<GameObject> GetListLine()
        {
            return _listLine;
        }

        public void SetData( List<Defines.STPlayer> listData )
        {
            // Keeps the given list itself, so the scene's later flag changes show up here.
            _listData = listData;
        }

        public void SetCardNickname( CardNickname scrCardNickname )
        {
        }

        public List<Defines.STPlayer> GetData()
        {
            return _listData;
        }

        public override int getCount()
        {
            return _listData.Count;
        }

        public override int getShuttleCount()
        {
            // This count is also the loop bound that the scene's tap handler uses to walk the
            // views Line0 to Line7.
            return 8;
        }

        public override int getShuttleSeekJump()
        {
            return 1;
        }

        public override int getShuttleWidth()
        {
            return 420;
        }

        public override Vector3 getScaleDefault()
        {
            return new Vector3(0.5f, 0.5f, 1);
        }

        public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
        {

            if (null == goProto)
            {
                   // goProto is passed by ref, so the prefab is loaded once and reused for later
                   // views.
                   goProto = (GameObject)Resources.Load("prefab/Card/PlayerFrontTC");
            }
            GameObject go = Instantiate(goProto) as GameObject;
            // The scene and SetCell find each card through this name in paths like
            // "P2/List/Scroll/Line3".
            go.name = "Line" + iShuttleIdx;
            _listLine.Add(go);

            return go;
        }

        public override IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            // Entering views get y reset to 0, while getShuttleOut pushes them to y 1000 to move
            // them out of view instead of deactivating them.
            spriteParent.transform.localPosition = new Vector3(spriteParent.transform.localPosition.x, 0, spriteParent.transform.localPosition.z);
            AMisc.SetVisibleEx(spriteParent, true);
            Defines.STPlayer stData = _listData[iPosition];
            SetCell(spriteParent, stData, iShuttleIdx);
            yield return null;
        }
        
        public override IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
        {
            spriteParent.transform.localPosition = new Vector3(spriteParent.transform.localPosition.x, 1000f, spriteParent.transform.localPosition.z);
            yield return null;
        }


        /// <summary>
        /// Binds a player to a recycled view: the button carries the player for tap handling,
        /// PlayerFront keeps it for touch refreshes, and the card shows its face, selection and
        /// touch state; a null player shows an unselected, untouchable card.
        /// </summary>
        void SetCell(exSpriteBase spriteCell, Defines.STPlayer stData, int iShuttleIdx)
        {
            T3BaseButton button = spriteCell.GetComponent<T3BaseButton>();
            if( null != button )
            {
                button._obj = stData;
            }
            String strName = string.Format("P2/List/Scroll/{0}", spriteCell.name);
            if (null != stData)
            {
                GameObject.Find(strName).GetComponent<PlayerFront>()._stPlayer = stData;
                AMiscGame.SetCardFront(strName, stData, false, false);
                AMiscGame.SetCardFrontSelect( strName, stData.bSelected, false);
                AMiscGame.SetCardFrontEnableTouch( strName, stData.bEnableTouch);

                
                string strNickname = string.Empty;
                // The nickname label is always set to an empty string.
                AMisc.SetTextDynamic(strName + "/Top/dfontNickname", strNickname);
                    
                
            }
            else
            {
                AMiscGame.SetCardFrontSelect( strName, false, false);
                AMiscGame.SetCardFrontEnableTouch( strName, false);
            }
        }

        void SetCellNull(exSpriteBase spriteCell)
        {
        }

        /// <summary>
        /// Linear search by license number; if no player matches, the index stays 0 and the view
        /// scrolls to the first card.
        /// </summary>
        public void MoveToCell( int iLicenseNumber )
        {
            int iIdx = 0;
            for( int i = 0; i < _listData.Count; i++  )
            {
                Defines.STPlayer stItem = _listData[i];
                if( stItem.iLicenseNumber == iLicenseNumber )
                {
                    iIdx = i;
                    break;
                }
            }
            GetScrollView().SetPosition(iIdx);
        }

    }
}
