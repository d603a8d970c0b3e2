/*
 * Two-axis scroll view. The touch handlers record drag deltas, and Update applies them to the
 * "Scroll" child and then clamps its local position into a symmetric range worked out from the
 * content sums. Touch down inside the anchored rectangle resets the state and opens a short
 * window; a move starts a drag only inside that window and only if the point has changed. On
 * release, a last move larger than 5 units on an axis becomes inertia, which Update eases to zero
 * over one second. Start registers the view with the button manager.
 */
using UnityEngine;

public class T3ScrollView : T3BaseScrollView
{
    #region Private Variables
    Rect _rectScrollBar;
    #endregion

	/// <summary>
	/// Content size; nothing moves while both sums are smaller than the viewport.
	/// </summary>
	public float _fScrollWidthSum = 0f;
	public float _fScrollHeightSum = 0f;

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

		float deltaX = 0.0f;
		float deltaY = 0.0f;
		if( _bInertiaScroll )
		{
			_fDT += Time.deltaTime;

			float SCROLL_TIME = 1.0f;
			if( SCROLL_TIME < _fDT )
			{
				_fDeltaX = 0.0f;
				_fDeltaY = 0.0f;

				_fDT = 0.0f;
				_bInertiaScroll = false;
				return;
			}

			// Cosine easing from the starting speed down to zero at SCROLL_TIME; for example, a
			// speed of 8 at 0.5 seconds gives 8 × cos(π/4) ≈ 5.66.
			deltaX = _fDeltaX * Mathf.Cos( ((Mathf.PI / 2.0f) * _fDT) / SCROLL_TIME );
			deltaY = _fDeltaY * Mathf.Cos( ((Mathf.PI / 2.0f) * _fDT) / SCROLL_TIME ); 
		}

        if (_bScroll || _bInertiaScroll)
        {
			// Returns only when the content is narrower than the viewport and also shorter than
			// it.
			if( width > _fScrollWidthSum && height > _fScrollHeightSum)
			{
				return;
			}

			float fRealDeltaX = 0.0f;
			float fRealDeltaY = 0.0f;
			if( _bInertiaScroll )
			{
				fRealDeltaX = deltaX;
				fRealDeltaY = deltaY;
			}
			else
			{
				fRealDeltaX = _vec2Delta.x;
				fRealDeltaY = _vec2Delta.y;

				// The drag delta is used up here, so each move is applied once.
				_vec2Delta = Vector2.zero;
			}

			if( fRealDeltaX != 0.0f ||
				fRealDeltaY != 0.0f )
			{
				_goScroll.transform.Translate( new Vector3(fRealDeltaX, fRealDeltaY, 0f) );

				float fLimitWidth = Mathf.Max( 0f, (_fScrollWidthSum - (width - base.transform.position.x)) * 0.5f );
				// Half the overflow, shifted by the view position, limits travel both ways; for
				// example, a height sum of 1000, a height of 600 and y = 0 give a limit of 200, so
				// y is clamped into [-200, 200].
				float fLimitHeight = Mathf.Max( 0f, (_fScrollHeightSum - (height - base.transform.position.y)) * 0.5f );

				float fResultWidth = _goScroll.transform.localPosition.x;
				float fResultHeight = _goScroll.transform.localPosition.y;

				if( _goScroll.transform.localPosition.y < -fLimitHeight )
				{
					fResultHeight = -fLimitHeight;
				}
				else if( _goScroll.transform.localPosition.y > fLimitHeight )
				{
					fResultHeight = fLimitHeight;
				}

				if( _goScroll.transform.localPosition.x < -fLimitWidth )
				{
					fResultWidth = -fLimitWidth;
				}
				else if( _goScroll.transform.localPosition.x > fLimitWidth )
				{
					fResultWidth = fLimitWidth;
				}

				_goScroll.transform.localPosition = new Vector3( fResultWidth, fResultHeight, _goScroll.transform.localPosition.z );
			}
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

		// The hit rectangle has y pointing up: fY1 is its top and fY2 its bottom. CENTER centers
		// it on the position, TOP hangs it below a top-center point, and any other anchor hangs it
		// right and below a top-left point.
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

        // Inertia from an earlier fling stops when a new touch lands inside.
        _fDT = 0f;
		_fDeltaX = 0f;
		_fDeltaY = 0f;

        _vec2Touch = vec2Hit;
        _vec2TouchLast = _vec2Touch;
        _vec2Delta = Vector2.zero;
        _vec2DeltaInertia = _vec2Delta;
        _bScroll = false;
        _bInertiaScroll = false;

        // Opens the window in which OnTouchMoveInScreen may start a drag.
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

            // Each axis gets inertia on its own; an axis whose last move is 5 units or less keeps
            // the zero speed that touch down set.
            if( Mathf.Abs(_vec2DeltaInertia.x) > 5f )
            {
                _fDeltaX = _vec2DeltaInertia.x * SCROLL_SENSITIVITY;
                _bInertiaScroll = true;
            }
            if( Mathf.Abs(_vec2DeltaInertia.y) > 5f)
            {
                _fDeltaY = _vec2DeltaInertia.y * SCROLL_SENSITIVITY;
                _bInertiaScroll = true;
            }
        }

		_bScroll = false;
    }
    public override void OnTouchMoveInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
    {
        if (!_bInSide)
        {
            return;
        }

        if( false == _bOnScroll )
        {
            return;
        }

        // Once the window has passed without a change in position, this touch never starts a drag.
        if( false == _bScroll && _flastTime > Time.time )
        {
			if( _vec2Touch.x != vec2Hit.x ||  _vec2Touch.y != vec2Hit.y )
            {
                _bScroll = true;
            }
        }

        if (_bScroll)
        {
            _vec2Delta = vec2Hit - _vec2TouchLast;
            // Only the latest move is kept for inertia, not the whole gesture.
            _vec2DeltaInertia = new Vector2(_vec2Delta.x, _vec2Delta.y);
            _vec2TouchLast = vec2Hit;
        }
    }
    #endregion
}
