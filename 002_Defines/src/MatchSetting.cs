/*
 * Holds the match options panel, whose four settings are 3D quality, player names, player HP and
 * camera lock, each stored as an int in the static array _aiSet and persisted to PlayerPrefs under
 * MATCH_SET_1 to MATCH_SET_4. Init loads the saved values and applies them to the running match,
 * so it must run before PreStart or GetValue read _aiSet. InstantiatePrefab adds the panel as a
 * sub-scene, and PreStart highlights the button matching each stored value. A button press goes
 * through OnTouchUp to ChangeOnOff, which moves the highlight, stores and saves the value, and
 * then the matching Setup method applies it.
 */
using UnityEngine;
using System.Collections.Generic;
using Defines;

/// <summary>
/// Match setting.
/// </summary>
public class MatchSetting : PopupScene
{
    private const int COUNT = 4;
	
	/// <summary>
	/// Single live instance, set in Awake and cleared by DeDestroy; while it is non-null
	/// InstantiatePrefab refuses to create another panel.
	/// </summary>
	public static MatchSetting	_this;
	
	/// <summary>
	/// Prefab cached on first use so later openings skip Resources.Load.
	/// </summary>
	public static GameObject _goPrefab = null;

    /// <summary>
    /// The _font top.
    /// </summary>
	public T3DynamicFont _fontTop;
	
	/// <summary>
	/// Currently highlighted button for each of the four bars; slot i pairs with _aiSet[i], and
	/// ChangeOnOff needs the old entry to un-highlight it.
	/// </summary>
	T3BaseButton[] _abtn;

    /// <summary>
    /// The _ai set.
    /// </summary>
	public static int[] _aiSet;

    /// <summary>
    /// The _list bar1 font.
    /// </summary>
	public List<T3DynamicFont> _listBar1Font;

    /// <summary>
    /// The _list bar2 font.
    /// </summary>
	public List<T3DynamicFont> _listBar2Font;

    /// <summary>
    /// The _list bar3 font.
    /// </summary>
	public List<T3DynamicFont> _listBar3Font;

    /// <summary>
    /// The _list bar4 font.
    /// </summary>
	public List<T3DynamicFont> _listBar4Font;

    /// <summary>
    /// Des is destroy.
    /// </summary>
    public static void DeDestroy()
	{
        // Clears all static state, including the saved settings, so Init must run again before
        // GetValue or PreStart index _aiSet.
        _this = null;

		_goPrefab = null;


        _aiSet = null;
    }
	
	public static void InstantiatePrefab( GameObject goParent, params object[] aParam )
	{
        // Only one panel can exist at a time; a second request is ignored until the first is
        // destroyed or DeDestroy runs.
        if (null != _this)
            return;

		if( null == _goPrefab )
		{
			// 아이템 프리팹 로드.
			_goPrefab = Resources.Load( "Prefab/Match/MatchSetting" ) as GameObject;
		}

        // AddSubScene builds the object, so Awake has already set _this by the time
        // SetPreStartParams hands over the parameters.
        MatchSetting kMatchParam = (MatchSetting)SMainMenu._this.AddSubScene(goParent, _goPrefab);

        kMatchParam.SetPreStartParams(aParam);
    }
	
	public override void Awake()
	{
        base.Awake();

        // Captured before the labels are set, so the static helpers can reach the panel as soon as
        // it exists.
        _this = this;
		
		
		AMiscGame.SetGameText( _fontTop, 1008 );
		
		//Screen Quality
		AMiscGame.SetGameText( _listBar1Font[0], 1009 );	//text
		AMiscGame.SetGameText( _listBar1Font[1], 1014 );
		AMiscGame.SetGameText( _listBar1Font[2], 1015 );
		AMiscGame.SetGameText( _listBar1Font[3], 1016 );
		
		//Player Name
		AMiscGame.SetGameText( _listBar2Font[0], 1010 );	//text
		AMiscGame.SetGameText( _listBar2Font[1], 1017 );
		AMiscGame.SetGameText( _listBar2Font[2], 1018 );
		AMiscGame.SetGameText( _listBar2Font[3], 1019 );
		
		//Player HP
		AMiscGame.SetGameText( _listBar3Font[0], 1011 );	//text
		AMiscGame.SetGameText( _listBar3Font[1], 1017 );
		AMiscGame.SetGameText( _listBar3Font[2], 1018 );
		AMiscGame.SetGameText( _listBar3Font[3], 1019 );
		
		//Camera Setting
		AMiscGame.SetGameText( _listBar4Font[0], 1012 );	//text
		// The camera bar has only a title and two option labels, matching its two buttons with
		// tags 1041 and 1042.
		AMiscGame.SetGameText( _listBar4Font[1], 1020 );
		AMiscGame.SetGameText( _listBar4Font[2], 1021 );
    }
	
	public static void Init()
	{
		// The literal values are replaced at once; the real defaults are the fallbacks below, used
		// when a key has never been saved (2 for quality, 0 for the rest).
		_aiSet = new int[ ]{2, 0, 0, 0};
		
		_aiSet[0] = PlayerPrefs.GetInt( string.Format( "MATCH_SET_{0}", 1 ), 2 );
		_aiSet[1] = PlayerPrefs.GetInt( string.Format( "MATCH_SET_{0}", 2 ), 0 );
		_aiSet[2] = PlayerPrefs.GetInt( string.Format( "MATCH_SET_{0}", 3 ), 0 );
		_aiSet[3] = PlayerPrefs.GetInt( string.Format( "MATCH_SET_{0}", 4 ), 0 );
		
		// Applies every loaded setting straight away, so a match reflects the saved choices
		// without the panel being opened.
		Setup3DQuality( (E_PLAYER_QUALITY)GetValue( E_MATCH_SETTING.QUALITY_3D ) );
		SetupPlayerNameVisible( (E_PLAYER_UI_VISIBLE)GetValue( E_MATCH_SETTING.PALYERNAME ) );
		SetupPlayerHPVisible( (E_PLAYER_UI_VISIBLE)GetValue( E_MATCH_SETTING.HEALTH ) );
		SetCameraLock( GetValue( E_MATCH_SETTING.CAMERA_3D ) );
	}
	
	protected override void PreStart(object[] aoParam)
	{
		base.PreStart( aoParam );
		
		_abtn = new T3BaseButton[4];
		
		for( int i = 0; i < 4; ++i )
		{
			int index = i+1;
			
			// Finds the button for the stored value by path, with value v in bar n giving
			// "MatchSetting/bar{n}/btn{v+1}"; a stored quality of 2 selects
			// "MatchSetting/bar1/btn3".
			_abtn[i] = ( GameObject.Find( string.Format( "MatchSetting/bar{0}/btn{1}", index, _aiSet[i] +1 ) ).GetComponent<T3BaseButton>() );
			
			// The slot already holds this same button, so ChangeOnOff un-highlights it and then
			// highlights it again, which leaves it checked and also re-saves the value.
			ChangeOnOff( i, _aiSet[i], ref _abtn[i] );
		}
		
		TweenIn( gameObject.transform.parent.gameObject );
	}
	
	void ChangeOnOff( int iIdx, int iValue, ref T3BaseButton button )
	{
		// Switches the bar's previous button to the btn_down image before the new button takes the
		// slot; the slot is null only when nothing has been stored yet.
		if( null != _abtn[iIdx] )
		{
			_abtn[iIdx].SetChecked( false );
			_abtn[iIdx].SetImage( "Images/Match/Setting/btn_down" );
		}
		
		_abtn[iIdx] = button;
		_abtn[iIdx].SetChecked( true );
		_abtn[iIdx].SetImage( "Images/Match/Setting/btn_up" );

        // Both the in-memory value and the PlayerPrefs key MATCH_SET_{iIdx+1} change here, so the
        // value survives a restart and Init reads it back.
        _aiSet[iIdx] = iValue;

        PlayerPrefs.SetInt(string.Format("MATCH_SET_{0}", (iIdx + 1)), iValue);
	}
	
	public static int GetValue( E_MATCH_SETTING eIdx )
	{
		return _aiSet[(int)eIdx];
	}
	
	
	public static void SetupPlayerNameVisible( E_PLAYER_UI_VISIBLE eVisible )
	{
		bool bHome = true;
		bool bAway = true;
		
		// ALL shows both teams, MINE shows only the home list, and any other value hides both.
		if( E_PLAYER_UI_VISIBLE.ALL == eVisible )
		{
			bHome = true;
			bAway = true;
		}
		else if( E_PLAYER_UI_VISIBLE.MINE == eVisible )
		{
			bHome = true;
			bAway = false;
		}
		else
		{
			bHome = false;
			bAway = false;
		}
		
		List<PlayerManager> homeList = MPGame.GetPlayerList(true);
        List<PlayerManager> awayList = MPGame.GetPlayerList(false);
		
		// Players with no goPlayer are skipped, so the call can run before every player object is
		// spawned.
		foreach( PlayerManager kPlayer in homeList )
		{
			if( null != kPlayer.goPlayer )
			{
				kPlayer.goPlayer.SetNameVisible( bHome );
			}
		}
		
		foreach( PlayerManager kPlayer in awayList )
		{
			if( null != kPlayer.goPlayer )
			{
				kPlayer.goPlayer.SetNameVisible( bAway );
			}
		}
	}
	
	public static void SetupPlayerHPVisible( E_PLAYER_UI_VISIBLE eVisible )
	{
		bool bHome = true;
		bool bAway = true;
		
		if( E_PLAYER_UI_VISIBLE.ALL == eVisible )
		{
			bHome = true;
			bAway = true;
		}
		else if( E_PLAYER_UI_VISIBLE.MINE == eVisible )
		{
			bHome = true;
			bAway = false;
		}
		else
		{
			bHome = false;
			bAway = false;
		}
		
		List<PlayerManager> homeList = MPGame.GetPlayerList(true);
        List<PlayerManager> awayList = MPGame.GetPlayerList(false);
		
		foreach( PlayerManager kPlayer in homeList )
		{
			if( null != kPlayer.goPlayer )
			{
				kPlayer.goPlayer.SetHPVisible( bHome );
			}
		}
		
		foreach( PlayerManager kPlayer in awayList )
		{
			if( null != kPlayer.goPlayer )
			{
				kPlayer.goPlayer.SetHPVisible( bAway );
			}
		}
	}

	public static int GetQualityIndex( string strQuality )
	{
		// Looks up the named level in the project's quality list and returns -1 when no level has
		// that name.
		for( int i = 0; i < QualitySettings.names.Length; ++i )
		{
			if( QualitySettings.names[i] == strQuality )
			{
				return i;
			}
		}
		
		return -1;
	}
	public static void Setup3DQuality( E_PLAYER_QUALITY eQuality )
	{
		List<PlayerManager> homeList = MPGame.GetPlayerList(true);
        List<PlayerManager> awayList = MPGame.GetPlayerList(false);
		
		foreach( PlayerManager kPlayer in homeList )
		{
			if( null != kPlayer.goPlayer )
			{
				kPlayer.goPlayer.Set3DQuality( eQuality );
				
				kPlayer.goPlayer.Set3D( MPGame._this._b3DPlay );
			}
		}
		
		foreach( PlayerManager kPlayer in awayList )
		{
			if( null != kPlayer.goPlayer )
			{
				kPlayer.goPlayer.Set3DQuality( eQuality );
				
				kPlayer.goPlayer.Set3D( MPGame._this._b3DPlay );
			}
		}

        int iQualityIndex = -1;

        // HIGH maps to the "Fast" quality level and every other value maps to "Fastest".
        if (eQuality == E_PLAYER_QUALITY.HIGH)
        {
            iQualityIndex = GetQualityIndex("Fast");
        }
        else
        {
            iQualityIndex = GetQualityIndex("Fastest");
        }

        // When the name is missing from QualitySettings the current level stays as it is.
        if (iQualityIndex >= 0)
        {
            QualitySettings.SetQualityLevel(iQualityIndex);
        }

        // The crowd is toggled only in 3D play; LOW hides it and any other quality shows it.
        if (MPGame._this._b3DPlay)
        {

            if (eQuality == E_PLAYER_QUALITY.LOW )
            {

                MPGame._this.SetVisibleCrowd(false);

            }
            else
            {
                MPGame._this.SetVisibleCrowd(true);

            }
        }
    }

	public static void SetCameraLock( int iLock )
	{
        // OFF gives the INPLAY camera mode and any other value gives LOCK.
        if (iLock == (int)E_PLAYER_CAMERA_LOCK.OFF)
        {
            FieldCamera.nCameraMode = (int)E_PLAYER_CAMERA_MODE.INPLAY;
        }
        else
        {
            FieldCamera.nCameraMode = (int)E_PLAYER_CAMERA_MODE.LOCK;
        }
    }

	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch( button.iTag )
		{
            case 1011:
            case 1012:
            case 1013:
            {
                // The tag gives the option index, so tag 1012 stores value 1 for bar 0 and then
                // reapplies quality from the stored value.
                ChangeOnOff(0, button.iTag - 1011, ref button);

                Setup3DQuality((E_PLAYER_QUALITY)GetValue(E_MATCH_SETTING.QUALITY_3D));
            }
            break;
            case 1021:
            case 1022:
            case 1023:
            {
                ChangeOnOff(1, button.iTag - 1021, ref button);

                SetupPlayerNameVisible((E_PLAYER_UI_VISIBLE)GetValue(E_MATCH_SETTING.PALYERNAME));
            }
            break;
            case 1031:
            case 1032:
            case 1033:
            {
                ChangeOnOff(2, button.iTag - 1031, ref button);

                SetupPlayerHPVisible((E_PLAYER_UI_VISIBLE)GetValue(E_MATCH_SETTING.HEALTH));
            }
            break;
            case 1041:
            case 1042:
            {
                ChangeOnOff(3, button.iTag - 1041, ref button);

                SetCameraLock(GetValue(E_MATCH_SETTING.CAMERA_3D));
            }
            break;
            case 1051:
            case 1052:
            {
                ChangeOnOff(4, button.iTag - 1051, ref button);
            }
            break;
        }
    }
	
	public override void TweenIn( GameObject goParent )
	{
		GameObject[] agoBar = new GameObject[4];
		
		for( int i = 0; i < 4; ++i )
		{
			agoBar[i] = GameObject.Find( string.Format( "MatchSetting/bar{0}", (i+1) ) );
			
			agoBar[i].transform.localPosition = new Vector3( -1100, agoBar[i].transform.localPosition.y, agoBar[i].transform.localPosition.z );
			
			// Each bar is first put off-screen at x -1100 and then slides to x 0 over 0.6 s,
			// starting 0.2 s after the bar above it, so bar 4 starts at 0.6 s and lands at 1.2 s.
			iTween.MoveTo( agoBar[i], iTween.Hash( "x", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", ( 0.2f * i ), "time", 0.6f ) );
		}
	}
	public override void TweenOut( GameObject goParent,  bool bDestroy = true )
	{		
		// Closes at once with no tween and ignores bDestroy, returning control to the match's
		// settings button.
		MPGame._this.ButtonSettingIn();
		GameObject.DestroyImmediate( gameObject );
	}

}
