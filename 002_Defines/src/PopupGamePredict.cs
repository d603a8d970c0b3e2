/*
 * Holds a popup where the user predicts a match result as win, draw or lose and submits it.
 * InstantiatePrefab packs the game id, schedule id, game type and initial choice, PreStart unpacks
 * them, fills the texts and highlights the initial choice, and OnTouchUp moves the highlight or
 * sends the prediction through Request before closing the popup.
 */
using UnityEngine;
using Defines;

/// <summary>
/// Popup game predict.
/// </summary>
public class PopupGamePredict : PopupScene
{
    public enum E_REQUEST
    {
        MATCH_PREDICT = 1,
    }

    public GameObject _goPopup;

    public T3DynamicFont _fontTitle;
    public T3DynamicFont _fontDesc1;
    public T3DynamicFont _fontDesc2;
    public T3DynamicFont _fontDesc3;
    public T3DynamicFont _fontReward;
    public T3DynamicFont _dfontOK;

    public exSprite _sprReward;

    public T3Button _btnWin;
    public T3Button _btnDraw;
    public T3Button _btnLose;

    public T3SpriteButton _btnOK;

    /// <summary>
    /// The choice button currently highlighted; OnTouchUp un-highlights it before replacing it.
    /// </summary>
    T3Button _btnLast;

    int _iGamesId;
    int _iScheduleId;
    int _iGamesType;

    E_MATCH_RESULT _eSelect;
	
	public static void InstantiatePrefab( GameObject goParent, int iGamesId, int iScheduleId, int iGamesType, int iSelect )
	{
        // The order of this array is the index order PreStart reads, and each value is boxed as an
        // int.
        SMainMenu._this.AddSubScene(goParent, "Prefab/Match/GamePredict", new object[] {iGamesId, iScheduleId, iGamesType, iSelect });
    }

    public override void TweenIn(GameObject goParent)
    {

        // Touch stays locked while the popup scales up from zero.
        _bLockTouch = true;
        _goPopup.transform.localScale = new Vector3(0, 0, 1);
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 1, "y", 1, "easeType", iTween.EaseType.easeInQuart, "time", TWEEN_TIME, "oncompletetarget", gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true));
    }

    public override void OnTweenInComplete(bool bChild)
    {
        base.OnTweenInComplete(bChild);
    }

    public override void TweenOut(GameObject goParent, bool bDestroy = true)
    {
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 0, "y", 0, "easeType", iTween.EaseType.easeOutQuart, "time", TWEEN_TIME, "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true));
    }

    public override void OnTweenOutComplete(bool bDestroy)
    {
        base.OnTweenOutComplete(bDestroy);
    }

    protected override void PreStart(object[] aoParam)
    {
        base.PreStart(aoParam);

        _iGamesId = (int)aoParam[0];
        _iScheduleId = (int)aoParam[1];
        _iGamesType = (int)aoParam[2];

        // aoParam[3] must be a boxed int; it is unboxed first and then converted to the enum.
        _eSelect = (E_MATCH_RESULT)(int)aoParam[3];

        AMiscGame.SetGameText(_fontTitle, 1024);
        AMiscGame.SetGameText(_fontDesc1, 1025);
        AMiscGame.SetGameText(_fontDesc2, 1026);
        // Offsets the second line by half the width difference, truncating each half; widths 300
        // and 200 give 150 - 100 = 50.
        int x = (int)(_fontDesc1.GetLineWidth() * 0.5f) - (int)(_fontDesc2.GetLineWidth() * 0.5f);
        _fontDesc2.transform.localPosition = new Vector3(x, _fontDesc2.transform.localPosition.y, _fontDesc2.transform.localPosition.z);
        AMiscGame.SetGameText(_fontDesc3, 1027);
        
        AMiscGame.SetGameText(_dfontOK, 572);

        AMisc.SetImage(_sprReward, StringData.GbBottomImgPath);


        AMisc.SetTextDynamic(_fontReward, T3Lua.GetString( "GAMEPREDICT_REWARD" ));
		
		// A button keeps its prefab text when its game text id is not present.
		if( StringData.dicGameText.ContainsKey( 1028 ) )
		{
			_btnWin.SetText( "font", StringData.dicGameText[ 1028 ].GetDesc() );
		}
		
		if( StringData.dicGameText.ContainsKey( 1029 ) )
		{
			_btnDraw.SetText( "font", StringData.dicGameText[ 1029 ].GetDesc() );
		}
		
		if( StringData.dicGameText.ContainsKey( 1030 ) )
		{
			_btnLose.SetText( "font", StringData.dicGameText[ 1030 ].GetDesc() );
		}

        switch (_eSelect)
        {
            // No earlier choice counts as WIN, so a request always carries a concrete result.
            case E_MATCH_RESULT.NONE:
            case E_MATCH_RESULT.WIN:
            {
                _eSelect = E_MATCH_RESULT.WIN;
                SetOnOff(ref _btnWin, true);
                _btnLast = _btnWin;
            }
            break;
            case E_MATCH_RESULT.DRAW:
            {
                SetOnOff(ref _btnDraw, true);
                _btnLast = _btnDraw;
            }
            break;
            case E_MATCH_RESULT.LOSE:
            {
                SetOnOff(ref _btnLose, true);
                _btnLast = _btnLose;
            }
            break;
        }

        TweenIn( gameObject.transform.parent.gameObject );
    }

    void SetOnOff(ref T3Button button, bool bOn)
    {
        if( bOn == true )
        {
            // btn_down is the selected look and btn_up the unselected look.
            button.SetImage("Images/Match/predict/btn_down");
        }
        else
        {
            button.SetImage("Images/Match/predict/btn_up");
        }
    }

    public override void Request(int iRequestState, params object[] aParam)
    {
        base.Request(iRequestState, aParam);
		
		// With no connection the request is dropped silently and no progress indicator is shown.
		if( false == BaseScene._loginNet._socket.IsConnected() )
		{
			return;
		}
		
		AMisc.Progress( true, true, -1 );

        switch ((E_REQUEST)iRequestState)
        {
            // aParam[3] must be a boxed byte and the first three must be boxed ints, since
            // unboxing needs the exact type; OnTouchUp passes (byte)_eSelect for this.
            case E_REQUEST.MATCH_PREDICT:
            {
                // 피스케줄아이디 / 홈어웨이 정보 / 승무패 정보 / 결과 정보.
                BaseScene._loginNet._kProxyCache.RequestSimpleToTo(E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1], (int)aParam[2], (byte)aParam[3]);

            }
            break;
        }
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
		// Touches are ignored while a loading run is active.
		if( T3Loading.IsRun() )
		{
			return;
		}
		
        switch( button.iTag )
        {
            case 7991:
            {
                // The literal 1 is E_REQUEST.MATCH_PREDICT, and the popup closes at once without
                // waiting for a reply.
                Request(1, new object[] { _iGamesId, _iScheduleId, _iGamesType, (byte)_eSelect });

                TweenOut(null, true);
            }
            break;
            case 7992:
            {
                SetOnOff(ref _btnLast, false);
                // The tapped button must be a T3Button for this cast to succeed.
                _btnLast = (T3Button)button;
                SetOnOff(ref _btnLast, true);

                _eSelect = E_MATCH_RESULT.WIN;
            }
            break;
            case 7993:
            {
                SetOnOff(ref _btnLast, false);
                _btnLast = (T3Button)button;
                SetOnOff(ref _btnLast, true);

                _eSelect = E_MATCH_RESULT.DRAW;
            }
            break;
            case 7994:
                {
                    SetOnOff(ref _btnLast, false);
                    _btnLast = (T3Button)button;
                    SetOnOff(ref _btnLast, true);

                    _eSelect = E_MATCH_RESULT.LOSE;
                }
                break;
        }
    }
}
