/*
 * Holds three match UI components. CompPlayer is a popup that lays out two player lists side by
 * side, one row per player, with an extra marker row where a change time is set, and slides both
 * columns in and out. ControlSpeed is a widget that steps the match speed between 1 and 5 and
 * passes that multiple of the default speed to the AI manager. MatchDirection is a banner that
 * flips its label, arrow position and arrow images depending on whether the home or away side is
 * attacking.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Defines;
using ex2D.Detail;
using ex2D;

/// <summary>
/// CompPlayer.
/// </summary>
public class CompPlayer : PopupScene
{	

    /// <summary>
    /// The popup prefab and both cell prefabs are loaded together and cleared together by
    /// DeDestroy.
    /// </summary>
    static GameObject _goPrefab = null;
	
	static GameObject _goCell = null;

    static GameObject _goCellChangeBG = null;
	
	public GameObject _goLeftBody;
	public T3DynamicFont _fontL1Name;
	public T3DynamicFont _fontL2Goal;
	public T3DynamicFont _fontL3Assist;
	public T3DynamicFont _fontL4Health;
	
	public GameObject _goRightBody;
	public T3DynamicFont _fontR1Name;
	public T3DynamicFont _fontR2Goal;
	public T3DynamicFont _fontR3Assist;
	public T3DynamicFont _fontR4Health;
	
	GameObject _goThis;

    /// <summary>
    /// The _this.
    /// </summary>
    public static CompPlayer _this = null;
		
    /// <summary>
    /// Des is destroy.
    /// </summary>
	public static void DeDestroy()
    {
		_this = null;
		
		_goPrefab = null;
		_goCell = null;
        _goCellChangeBG = null;
    }
	
	/// <summary>
	/// Instantiates the prefab.
	/// </summary>
	/// <param name='goParent'>
	/// Go parent.
	/// </param>
	/// <param name='aParam'>
	/// A parameter.
	/// </param>
	public static void InstantiatePrefab( GameObject goParent, params object[] aParam )
	{
		// The cell prefabs load only when the popup prefab is missing, so all three are always
		// loaded as a set.
		if( null == _goPrefab )
		{
			// 아이템 프리팹 로드.
			_goPrefab = Resources.Load( "Prefab/Match/CompPlayer" ) as GameObject;
			
			_goCell = Resources.Load( "Prefab/Match/CellCompPlayer" ) as GameObject;

            _goCellChangeBG = Resources.Load("Prefab/Match/CellCompChangeBG") as GameObject;
		}

        // No check of _this is made here, so each call adds a new popup.
        CompPlayer kCompPlayer = (CompPlayer)SMainMenu._this.AddSubScene( goParent, _goPrefab );

        kCompPlayer.SetPreStartParams(aParam);
	}
	
	public override void Awake()
	{
        // _this is set before base.Awake, so it is already valid while the base class initialises.
        _this = this;

        base.Awake();
	}


    /// <summary>
    /// Pres the start.
    /// </summary>
    /// <param name='aoParam'>
    /// Ao parameter.
    /// </param>
    protected override void PreStart(object[] aoParam)
	{
		base.PreStart( aoParam );
		
		AMisc.SetTextDynamic(_fontL1Name, StringData.GetStringFromGameText(T3Lua.GetString("COMPARISON_PLAYER", 1)));
		AMisc.SetTextDynamic(_fontL2Goal, StringData.GetStringFromGameText(T3Lua.GetString("COMPARISON_PLAYER", 2)));
		AMisc.SetTextDynamic(_fontL3Assist, StringData.GetStringFromGameText(T3Lua.GetString("COMPARISON_PLAYER", 3)));
		AMisc.SetTextDynamic(_fontL4Health, StringData.GetStringFromGameText(T3Lua.GetString("COMPARISON_PLAYER", 4)));
		
		AMisc.SetTextDynamic(_fontR1Name, StringData.GetStringFromGameText(T3Lua.GetString("COMPARISON_PLAYER", 1)));
		AMisc.SetTextDynamic(_fontR2Goal, StringData.GetStringFromGameText(T3Lua.GetString("COMPARISON_PLAYER", 2)));
		AMisc.SetTextDynamic(_fontR3Assist, StringData.GetStringFromGameText(T3Lua.GetString("COMPARISON_PLAYER", 3)));
		AMisc.SetTextDynamic(_fontR4Health, StringData.GetStringFromGameText(T3Lua.GetString("COMPARISON_PLAYER", 4)));


		// aoParam[0] and aoParam[1] must be the left and right List<PlayerManager>. Unity runs a
		// coroutine up to its first yield inside StartCoroutine, so every row is built and TweenIn
		// is started before the scale reset on the next line.
		StartCoroutine( Init( (List<PlayerManager>)aoParam[0], (List<PlayerManager>)aoParam[1] ) );
		
		transform.localScale = Vector3.one;
	}
	
	IEnumerator Init( List<PlayerManager> listLeft, List<PlayerManager> listRight )
	{
        List<PlayerManager> listSortL = new List<PlayerManager>();

        List<PlayerManager> listSortR = new List<PlayerManager>();

        // Players whose iChangeIdx is exactly 10000 get no row; the rest are copied so the
        // caller's lists stay unsorted.
        for (int i = 0; i < listLeft.Count; i++)
        {
            if (listLeft[i].iChangeIdx != 10000)
                listSortL.Add(listLeft[i]);
        }

        for (int i = 0; i < listRight.Count; i++)
        {
            if (listRight[i].iChangeIdx != 10000)
                listSortR.Add(listRight[i]);
        }

        // Rows are ordered by ascending iChangeIdx. List.Sort is not stable, so players with equal
        // values may appear in either order.
        listSortL.Sort((a, b) =>
            {
                return a.iChangeIdx.CompareTo(b.iChangeIdx);
            });

        listSortR.Sort((a, b) =>
            {
                return a.iChangeIdx.CompareTo(b.iChangeIdx);
            });

        for (int i = 0; i < listSortL.Count; i++)
		{
			GameObject goCell = Instantiate( _goCell ) as GameObject;
            goCell.name = "cl";
			goCell.transform.parent = _goLeftBody.transform;
			// Rows are 38 units apart starting at y -37, so the first row sits at -37 and the
			// second at -75.
			goCell.transform.transform.localPosition = new Vector3( 0.0f, -37 - ( i * 38 ), -0.1f );
			goCell.GetComponent<CellCompPlayer>().Set( listSortL[ i ] );

            // Only players with a non-null strChangeTime get the extra background row.
            if (listSortL[i].strChangeTime != null)
            {
                GameObject goChangeBG = Instantiate(_goCellChangeBG) as GameObject;
                goChangeBG.name = "bgl";
                goChangeBG.transform.parent = _goLeftBody.transform;
                // The background sits 18 units above its row (-19 against -37 for the first row)
                // and at z -0.5, in front of the row's -0.1.
                goChangeBG.transform.localPosition = new Vector3(0.0f, -19 - (38 * i), -0.5f);
                // The time text goes into the T3DynamicFont on the first child of the background's
                // first child, so the cell prefab must keep that layout.
                AMisc.SetTextDynamic(goChangeBG.transform.GetChild(0).transform.GetChild(0).GetComponent<T3DynamicFont>(), listSortL[i].strChangeTime);
            }
		}

        for (int i = 0; i < listSortR.Count; i++)
        {
            GameObject goCell = Instantiate(_goCell) as GameObject;
            goCell.name = "cr";
            goCell.transform.parent = _goRightBody.transform;
            goCell.transform.transform.localPosition = new Vector3(0.0f, -37 - (i * 38), -0.1f);
            goCell.GetComponent<CellCompPlayer>().Set(listSortR[i]);

            if (listSortR[i].strChangeTime != null)
            {
                GameObject goChangeBG = Instantiate(_goCellChangeBG) as GameObject;
                goChangeBG.name = "bgr";
                goChangeBG.transform.parent = _goRightBody.transform;
                goChangeBG.transform.localPosition = new Vector3(0.0f, -19 - (38 * i), -0.5f);
                AMisc.SetTextDynamic(goChangeBG.transform.GetChild(0).transform.GetChild(0).GetComponent<T3DynamicFont>(), listSortR[i].strChangeTime);
            }
        }
		
		// The tween starts only after every row has been parented, so the rows slide in with their
		// columns.
		TweenIn( gameObject.transform.parent.gameObject );
		
		yield return null;
	}

    /// <summary>
    /// Raises the touch up event.
    /// </summary>
    /// <param name='button'>
    /// If set to <c>true</c> button.
    /// </param>
    public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch( button.iTag )
		{
            case 300:
            {
                // The back button with tag 300 goes back through the main menu rather than calling
                // TweenOut here.
                SMainMenu._this.BackScene( true, false );
            }
            break;
        }
	}
	
	/// <summary>
	/// Tweens the in.
	/// </summary>
	/// <param name='goParent'>
	/// Call Tween, Action Object.
	/// </param>
	public override void TweenIn( GameObject goParent )
	{
		// 좌우이동.
		
		T3Loading.SetRun( true );
		
		//부드러운 움직임(올림픽필드 곡선그리기)
		_goLeftBody.transform.localPosition = new Vector3( -830, _goLeftBody.transform.localPosition.y, _goLeftBody.transform.localPosition.z );
		// Both columns move from ±830 to ±270 with the same delay and duration, so they arrive
		// together at 0.6 s.
		iTween.MoveTo( _goLeftBody, iTween.Hash( "x", -270, "islocal", true, "easeType", iTween.EaseType.easeInQuart, "delay", 0.2f, "time", 0.4f ) );
		
		_goRightBody.transform.localPosition = new Vector3( 830, _goRightBody.transform.localPosition.y, _goRightBody.transform.localPosition.z );
		// Only the right column's tween calls OnTweenInComplete, which clears the loading flag set
		// above.
		iTween.MoveTo( _goRightBody, iTween.Hash( "x", 270, "islocal", true, "easeType", iTween.EaseType.easeInQuart, "delay", 0.2f, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true ) );
	}
	
	/// <summary>
	/// Tweens the out.
	/// </summary>
	/// <param name='goParent'>
	/// Call Tween, Action Object.
	/// </param>
	public override void TweenOut( GameObject goParent, bool bDestroy = true  )
	{	
		// The loading flag stays on until the right column finishes and OnTweenOutComplete runs.
		T3Loading.SetRun( true );
		
		iTween.MoveTo( _goLeftBody, iTween.Hash( "x", -830, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f ) );
		
		iTween.MoveTo( _goRightBody, iTween.Hash( "x", 830, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true ) );
	}
	
	/// <summary>
	/// Raises the tween in complete event.
	/// </summary>
	/// <param name='bChild'>
	/// If set to <c>true</c> b child.
	/// </param>
	public override void OnTweenInComplete( bool bChild )
	{
		// Clearing the flag here ends the touch block that TweenIn started.
		T3Loading.SetRun( false );
	}
	
	/// <summary>
	/// Raises the tween out complete event.
	/// </summary>
	/// <param name='bDestroy'>
	/// If set to <c>true</c> b destroy.
	/// </param>
	public override void OnTweenOutComplete( bool bDestroy )
    {
		T3Loading.SetRun( false );
		
		// The flag is cleared before the base class handles destroying the popup.
		base.OnTweenOutComplete( bDestroy );
    }
	
}

/// <summary>
/// Control speed.
/// </summary>
public class ControlSpeed : PopupScene
{
    /// <summary>
    /// The _font.
    /// </summary>
	public T3DynamicFont _font;

    /// <summary>
    /// The _go rewind.
    /// </summary>
	public T3SpriteButton _goRewind;

    /// <summary>
    /// The _go fast.
    /// </summary>
	public T3SpriteButton _goFast;

	/// <summary>
	/// Current speed multiple, kept between 1 and 5 by OnTouchUp.
	/// </summary>
	int _iSpeed;

    /// <summary>
    /// Instantiates the prefab.
    /// </summary>
    /// <returns>The prefab.</returns>
    /// <param name="goParent">Go parent.</param>
	public static GameObject InstantiatePrefab( GameObject goParent  )
	{
		// The prefab is loaded on every call without caching and placed at local (390, -235, 0)
		// under goParent.
		GameObject go = Instantiate( Resources.Load( "Prefab/Match/ControlSpeed" ) ) as GameObject;
		go.transform.parent = goParent.transform;
		go.transform.localPosition = new Vector3( 390, -235, 0 );
		
		return go;
	}
	
	public override void Start()
	{
		base.Start();
		
		// The widget always starts at 1X, whatever speed the match is running at.
		_iSpeed = 1;
		SetSpeed( _iSpeed );
	}
	
	void SetSpeed( int iSpeed )
	{
		// At 1 only rewind is disabled and at 5 only fast is disabled; values 2 to 4 enable both,
		// so moving from 1 to 2 turns rewind back on.
		switch( iSpeed )
		{
            case 1:
            {
                _goRewind.SetEnable( false );
            }
            break;
            case 5:
            {
                _goFast.SetEnable( false );
            }
            break;
            default:
            {
                _goRewind.SetEnable( true );
			
                _goFast.SetEnable( true );
            }
            break;
		}
		
		AMisc.SetTextDynamic( _font, iSpeed + "X" );
	}
	
    /// <summary>
    /// Raises the touch up event.
    /// </summary>
    /// <param name="button">Button.</param>
    /// <param name="iTouchIdx">I touch index.</param>
    /// <param name="vec2Hit">Vec2 hit.</param>
	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		switch( button.iTag )
		{
            case 311:
            {
                // The value is stepped and then clamped, so a press at 1 leaves it at 1.
                _iSpeed = Mathf.Clamp(_iSpeed -= 1, 1, 5);

                SetSpeed(_iSpeed);

                // The speed passed on is the multiple times the default, so 3 runs the AI at three
                // times DEFAULT_GAME_SPEED.
                MPGame._this._aiManager.ChangeSpeed(_iSpeed * MPGame.DEFAULT_GAME_SPEED);
            }
            break;
            case 312:
            {
                _iSpeed = Mathf.Clamp(_iSpeed += 1, 1, 5);

                SetSpeed(_iSpeed);

                MPGame._this._aiManager.ChangeSpeed(_iSpeed * MPGame.DEFAULT_GAME_SPEED);
            }
            break;
        }
    }
}

/// <summary>
/// Match direction.
/// </summary>
public class MatchDirection : MonoBehaviour
{
	
	public static MatchDirection _this;
	
    /// <summary>
    /// The _font.
    /// </summary>
	public T3DynamicFont _font;

    /// <summary>
    /// The _go arrow.
    /// </summary>
	public GameObject _goArrow;

    /// <summary>
    /// The _list arrow.
    /// </summary>
	public List<exSprite> _listArrow;

    /// <summary>
    /// Des is destroy.
    /// </summary>
    public static void DeDestroy()
    {
        _this = null;
    }

    private void Awake()
	{
		// Set on Awake so callers can reach the banner through _this; DeDestroy clears it.
		_this = this;
		
		AMiscGame.SetGameText( _font, 5064 );
	}
	
    /// <summary>
    /// Show the specified bHome and eMatchType.
    /// </summary>
    /// <param name="bHome">If set to <c>true</c> b home.</param>
    /// <param name="eMatchType">E match type.</param>
	public void Show( bool bHome, E_MATCHTYPE eMatchType )
	{
        // The home side uses attck_right images with the label at x -30, and the away side uses
        // attck_left with the label at x 30.
        if (bHome == true)
        {
            SetHome();
        }
        else
        {
            SetAway();
        }

        float endPos = 293;


        // The banner is placed at (-435, 293) and a 0.6 s linear tween on y toward 293 is started.
        transform.localPosition = new Vector3(-435, 293, transform.localPosition.z);
        iTween.MoveTo(gameObject, iTween.Hash("y", endPos, "islocal", true, "easeType", iTween.EaseType.linear, "delay", 0.0f, "time", 0.6f));

    }
	
	
	
	void SetHome()
	{
		float locatePosX = -30.0f;
		float locatePosY = 60.0f;
		string img_path = "Images/Match/attck_right";
		
		_font.transform.localPosition = new Vector3( locatePosX, _font.transform.localPosition.y, _font.transform.localPosition.z );
		
		// The locatePosY value is written to the arrow's x, with 60 for home and -60 for away.
		_goArrow.transform.localPosition = new Vector3( locatePosY, _goArrow.transform.localPosition.y, _goArrow.transform.localPosition.z );
		
		foreach( exSprite kSprite in _listArrow )
		{
			AMisc.SetImage( kSprite, img_path );
		}
	}
	
	void SetAway()
	{
		float locatePosX = 30.0f;
		float locatePosY = -60.0f;
		string img_path = "Images/Match/attck_left";
		
		_font.transform.localPosition = new Vector3( locatePosX, _font.transform.localPosition.y, _font.transform.localPosition.z );
		
		_goArrow.transform.localPosition = new Vector3( locatePosY, _goArrow.transform.localPosition.y, _goArrow.transform.localPosition.z );
		
		foreach( exSprite kSprite in _listArrow )
		{
			AMisc.SetImage( kSprite, img_path );
		}
	}
}
