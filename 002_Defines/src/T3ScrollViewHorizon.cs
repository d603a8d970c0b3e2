/*
 * Horizontal-only scroll view. It uses the same touch-to-Update flow as T3ScrollView but only on
 * x, and adds a lock, an optional scroll bar sprite that follows the content, and clamping between
 * the view's own x and a left limit set by the content width. The bar is either generated by
 * SetScrollBar or supplied by SetCustomScrollBar, which also registers it as a button. Unlike
 * T3ScrollView, a move starts a drag with no time window. Moves that begin outside the view are
 * passed to MoveScrollBar, which places a custom bar and records its ratio along the bar's track.
 */
using UnityEngine;

public class T3ScrollViewHorizon : T3BaseScrollView
{
    #region Private Variables
    Rect _rectScrollBar;
    #endregion

	#region Member Variables
	public float _fScrollWidthSum = 0f;
	/// <summary>
	/// The last x delta applied by Update, or the last drag move x after a release.
	/// </summary>
	protected float _fLastDeltaX = 0f;
	#endregion

	#region Awake, Start
	public override void Awake()
	{
	    base.Awake();
	}
    public override void Start()
    {
        base.Start();

        AddListener();
    }
	#endregion
	#region Update
	public override void Update()
    {
        base.Update();

		if(_bScrollLock)
		{
			// While locked, the inertia speed is zeroed every frame and nothing moves.
			_fDeltaX = 0f;
			return;
		}

		float deltaX = 0.0f;
        if (_bInertiaScroll)
        {
			_fDT += Time.deltaTime;

			float SCROLL_TIME = 1.0f;
            if( SCROLL_TIME < _fDT )
            {
                _fDeltaX = 0.0f;

                _fDT = 0.0f;
                _bInertiaScroll = false;
                return;
            }

            deltaX = _fDeltaX * Mathf.Cos( ((Mathf.PI / 2.0f) * _fDT) / SCROLL_TIME );
		}

        if (_bScroll || _bInertiaScroll)
        {
            if( width > _fScrollWidthSum )
            {
                return;
            }
			
			float fRealDeltaX = 0.0f;
			if( _bInertiaScroll )
			{
				fRealDeltaX = deltaX;
			}
			else
			{
				fRealDeltaX = _vec2Delta.x;
				_vec2Delta = Vector2.zero;
			}
			_fLastDeltaX = fRealDeltaX;

			if( fRealDeltaX != 0.0f )
			{
                _goScroll.transform.Translate( new Vector3(fRealDeltaX, 0f, 0f) );

                float fScroll = 0.0f;
				if( null != _spriteScrollBar )
                {
					// 스크롤 길이
					if( _fScrollWidthSum != 0.0f )
					{
                        // Ratio of bar travel to content travel; for example, a track of 600, a
                        // sprite width of 100, a content width of 1600 and a view width of 600
                        // give 0.5. When the content width equals the view width, the division
                        // gives infinity, which is replaced by 0.
                        _fRatioBar = (_fScrollBarWidth - _spriteScrollBar.width) / (_fScrollWidthSum - width);
                        if (float.IsInfinity(_fRatioBar))
                        {
                            _fRatioBar = 0.0f;
                        }
                    }
					
					// 스크롤 바 길이
					fScroll = _goScroll.transform.localPosition.x - base.transform.position.x;
					// Moves the bar by the content offset times the ratio; for example, an offset
					// of -400 with a ratio of 0.5 puts the bar 200 left of its default position.
					_spriteScrollBar.gameObject.transform.localPosition = new Vector3(_vec3ScrollBarDefault.x - (-fScroll * _fRatioBar), _spriteScrollBar.gameObject.transform.localPosition.y, _spriteScrollBar.gameObject.transform.localPosition.z);
				}

                // Leftmost allowed content x; for example, a content width of 1600, a view width
                // of 600 and x 0 give -1000, so content x stays within [-1000, 0].
                float fLimitWidth = (-_fScrollWidthSum + (width + base.transform.localPosition.x) );

                if( _goScroll.transform.localPosition.x > base.transform.localPosition.x )
                {
                    // At the right edge the content snaps to the view's x, and the bar returns to
                    // its default position.
                    _goScroll.transform.localPosition = new Vector3( base.transform.localPosition.x, _goScroll.transform.localPosition.y, _goScroll.transform.localPosition.z );

					if( _bScrollBar )
					{
						// Both clamp branches touch _spriteScrollBar whenever _bScrollBar is set,
						// so a scroll bar sprite must exist whenever that flag is true.
						_spriteScrollBar.transform.localPosition = new Vector3(_vec3ScrollBarDefault.x, _spriteScrollBar.transform.localPosition.y, _spriteScrollBar.transform.localPosition.z);
					}
                }
                else if( _goScroll.transform.localPosition.x < fLimitWidth )
                {
                    _goScroll.transform.localPosition = new Vector3( fLimitWidth, _goScroll.transform.localPosition.y, _goScroll.transform.localPosition.z );

                    if( _bScrollBar )
                    {
                        // 스크롤 바 길이
                        fScroll = _goScroll.transform.localPosition.x - base.transform.position.x;
						_spriteScrollBar.gameObject.transform.localPosition = new Vector3(_vec3ScrollBarDefault.x - (-fScroll * _fRatioBar), _spriteScrollBar.gameObject.transform.localPosition.y, _spriteScrollBar.gameObject.transform.localPosition.z);
                    }
                }
			}
		}
    }
	#endregion

	#region Methods
	/// <summary>
	/// A non-empty string creates a bar from "Prefab/sprEmpty" under the content, at its top-right
	/// corner and at z -1, with the view width as its track. An empty string turns the bar off and
	/// destroys any existing sprite.
	/// </summary>
	public void SetScrollBar(string strScrollBarName="")
	{
		if( 0 != strScrollBarName.Length)
		{
			_bScrollBar = true;

			GameObject goSpr = (GameObject)GameObject.Instantiate( Resources.Load("Prefab/sprEmpty") );
			_spriteScrollBar = goSpr.GetComponent<exSprite>();
            _spriteScrollBar.anchor = exPlane.Anchor.CC;
			goSpr.name = "ScrollBar";
			
			_vec3Temp.Set(_goScroll.transform.localPosition.x + (width - _spriteScrollBar.width) * 0.5f, _goScroll.transform.localPosition.y + (height - _spriteScrollBar.height) * 0.5f, -1f);
			T3BaseObject.SetParent(goSpr, _goScroll, _vec3Temp);
			
			_fScrollBarWidth = width;

			_vec3ScrollBarDefault = goSpr.transform.localPosition;
		}
		else
		{
			_bScrollBar = false;
			
			if( null != _spriteScrollBar )
			{
				GameObject.Destroy( _spriteScrollBar.gameObject );
			}
		}
	}

	/// <summary>
	/// A non-null bar turns on custom mode and registers the bar's button. A null bar turns the
	/// mode off, destroys the sprite and unregisters its button.
	/// </summary>
	public void SetCustomScrollBar(GameObject goBar = null, float fScrollHeight = 0, Rect rectInTouch = default(Rect) )
	{
		if( null != goBar )
		{
			_bScrollBar = true;

			_bCustomScrollBar = true;
			_spriteScrollBar = goBar.GetComponent<exSprite>();

			_fScrollBarHeight = fScrollHeight;
			// The width and height slots store the right and bottom edges; for example, Rect(100,
			// 50, 300, 20) is stored as (100, 50, 400, 30), and MoveScrollBar reads .width as the
			// right edge.
			_rectScrollBar = new Rect(rectInTouch.x, rectInTouch.y, rectInTouch.x + rectInTouch.width, rectInTouch.y - rectInTouch.height);
			_vec3ScrollBarDefault = _spriteScrollBar.transform.localPosition;

			if (null != _goRoot)
			{
				T3ButtonManager manager = _goRoot.GetComponent<SRoot>().GetComponent<T3ButtonManager>();
				manager.AddButtonListener(goBar.GetComponent<T3BaseButton>());
			}
		}
		else
		{
			_bScrollBar = false;

			_bCustomScrollBar = false;

			if (null != _spriteScrollBar)
			{
				GameObject.Destroy(_spriteScrollBar.gameObject);

				if (null != _goRoot)
				{
					T3ButtonManager manager = _goRoot.GetComponent<SRoot>().GetComponent<T3ButtonManager>();
					if (null != _spriteScrollBar)
					{
						manager.RemoveButtonListener(_spriteScrollBar.GetComponent<T3BaseButton>());
					}
				}
			}
		}
	}
    
    /// <summary>
    /// Returns at once when no bar is enabled. Only the touch x is checked, and only strictly
    /// between the edges.
    /// </summary>
    private void MoveScrollBar(Vector2 vec2Hit)
    {
        if( false == _bScrollBar )
        {
            return;
        }

        if( _rectScrollBar.x < vec2Hit.x && _rectScrollBar.width > vec2Hit.x )
        {
            float fWidth = Mathf.Clamp(vec2Hit.x, _rectScrollBar.x, _rectScrollBar.width);
            _spriteScrollBar.transform.position = new Vector3(fWidth, _spriteScrollBar.transform.position.y, _spriteScrollBar.transform.position.z);
            // The bar's position along its track, from 0 to 1; for example, edges at 100 and 400
            // with a hit at 250 give 0.5.
            _fScrollBarRatio = (fWidth - _rectScrollBar.x) / (_rectScrollBar.width - _rectScrollBar.x);
            _bScrollBarMoving = true;
        }
    }
	#endregion
    
    #region TouchEvent
    public override void OnTouchDownInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
    {
		float fX1;
		float fX2;
		float fY1;
		float fY2;
		
		Vector2 vec2ScrollPosition = (Vector2)this.transform.position;
		if( eANCHOR.CENTER == _eAnchor )
		{
			fX1 = vec2ScrollPosition.x - width/2;
			fX2 = vec2ScrollPosition.x + width/2;
			fY1 = vec2ScrollPosition.y + height/2;
			fY2 = vec2ScrollPosition.y - height/2;
		}
		else if( eANCHOR.TOP == _eAnchor )
		{
			fX1 = vec2ScrollPosition.x - width/2;
			fX2 = vec2ScrollPosition.x + width/2;
			fY1 = vec2ScrollPosition.y;
			fY2 = vec2ScrollPosition.y - height;
		}
		else
		{
			fX1 = vec2ScrollPosition.x;
			fX2 = vec2ScrollPosition.x + width;
			fY1 = vec2ScrollPosition.y;
			fY2 = vec2ScrollPosition.y - height;
		}

        if (vec2Hit.x >= fX1 && vec2Hit.x <= fX2 && vec2Hit.y <= fY1 && vec2Hit.y >= fY2)
        {
            _bInSide = true;
        }
        else
        {
            _bInSide = false;
            return;
        }

        _fDT = 0f;
		_fDeltaX = 0f;
        _vec2Touch = vec2Hit;
        _vec2TouchLast = _vec2Touch;
        _vec2Delta = Vector2.zero;
        _vec2DeltaInertia = _vec2Delta;
        _bScroll = false;
        _bInertiaScroll = false;

        _flastTime = Time.time + TIME_JUDGE_SCROLL;
    }
    public override void OnTouchUpInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
    {
        if (!_bInSide)
        {
            return;
        }

        if (_bScroll)
        {
            _vec2Delta = vec2Hit - _vec2TouchLast;
            _vec2TouchLast = vec2Hit;

            _fLastDeltaX = _vec2DeltaInertia.x;
            if( Mathf.Abs(_vec2DeltaInertia.x) > 5f )
            {
                _fDeltaX = _vec2DeltaInertia.x * SCROLL_SENSITIVITY;

                _bInertiaScroll = true;
            }
        }

		_bScroll = false;
    }
	
	public override void OnTouchMoveInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
    {
        if (!_bInSide)
        {
            // A move that starts outside the view drags the scroll bar instead of the content.
            MoveScrollBar(vec2Hit);

            return;
        }

        if( false == _bOnScroll )
        {
            return;
        }

        // Any change of position starts a drag; unlike T3ScrollView, no time window applies.
        if( false == _bScroll )
        {
			if( _vec2Touch.x != vec2Hit.x || _vec2Touch.y != vec2Hit.y )
            {
                _bScroll = true;
            }
        }

        if (_bScroll)
        {
            _vec2Delta = vec2Hit - _vec2TouchLast;
            _vec2DeltaInertia = new Vector2(_vec2Delta.x, _vec2Delta.y);
            _vec2TouchLast = vec2Hit;
        }
    }
    #endregion
}
