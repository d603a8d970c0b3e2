using UnityEngine;

/// <summary>
/// Vertical-only scroll view, the twin of T3ScrollViewHorizon: drag and cosine-eased inertia on
/// y, content moving up from the view's own y to the end of _fScrollHeightSum, a lock flag and
/// an optional scroll bar that follows the content or drives it.
/// </summary>
public class T3ScrollViewVertical : T3BaseScrollView
{
	#region Private Variables
	Rect _rectScrollBar;
	#endregion

	#region Member Variables
	public float _fScrollHeightSum = 0f;
	protected float _fLastDeltaY = 0f;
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

		if (_bScrollLock)
		{
			_fDeltaY = 0f;
			return;
		}

		float deltaY = 0.0f;
		if (_bInertiaScroll)
		{
			_fDT += Time.deltaTime;

			float SCROLL_TIME = 1.0f;
			if (SCROLL_TIME < _fDT)
			{
				_fDeltaY = 0.0f;

				_fDT = 0.0f;
				_bInertiaScroll = false;
				return;
			}

			deltaY = _fDeltaY * Mathf.Cos(((Mathf.PI / 2.0f) * _fDT) / SCROLL_TIME);
		}

		if (_bScroll || _bInertiaScroll)
		{
			// Content lower than the view does not scroll.
			if (height > _fScrollHeightSum)
			{
				return;
			}

			float fRealDeltaY = 0.0f;
			if (_bInertiaScroll)
			{
				fRealDeltaY = deltaY;
			}
			else
			{
				fRealDeltaY = _vec2Delta.y;
				_vec2Delta = Vector2.zero;
			}
			_fLastDeltaY = fRealDeltaY;

			if (fRealDeltaY != 0.0f)
			{
				_goScroll.transform.Translate(new Vector3(0f, fRealDeltaY, 0f));

				// The content rests at the view's own y and may move up until its bottom edge
				// meets the view's bottom edge.
				float fLimitHeight = _fScrollHeightSum - (height - base.transform.localPosition.y);

				if (_goScroll.transform.localPosition.y < base.transform.localPosition.y)
				{
					_goScroll.transform.localPosition = new Vector3(_goScroll.transform.localPosition.x, base.transform.localPosition.y, _goScroll.transform.localPosition.z);
				}
				else if (_goScroll.transform.localPosition.y > fLimitHeight)
				{
					_goScroll.transform.localPosition = new Vector3(_goScroll.transform.localPosition.x, fLimitHeight, _goScroll.transform.localPosition.z);
				}

				MoveScrollBar();
			}
		}
	}
	#endregion

	#region Methods
	/// <summary>
	/// Adds a scroll bar sprite at the view's right edge; CupToday asks for one with an empty
	/// name and hides it, so the sprite is made whatever the name.
	/// </summary>
	public void SetScrollBar(string strScrollBarName = "")
	{
		_bScrollBar = true;

		if (null == _spriteScrollBar)
		{
			GameObject goSpr = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/sprEmpty"));
			_spriteScrollBar = goSpr.GetComponent<exSprite>();
			goSpr.name = "ScrollBar";

			_vec3Temp.Set((width - _spriteScrollBar.width) * 0.5f, 0f, -1f);
			T3BaseObject.SetParent(goSpr, base.gameObject, _vec3Temp);

			_vec3ScrollBarDefault = goSpr.transform.localPosition;
		}

		if (0 != strScrollBarName.Length)
		{
			AMisc.SetImage(_spriteScrollBar, strScrollBarName);
		}

		_fScrollBarHeight = height;
	}

	public void SetCustomScrollBar(GameObject goBar = null, float fScrollHeight = 0, Rect rectInTouch = default(Rect))
	{
		if (null != goBar)
		{
			_bScrollBar = true;

			_bCustomScrollBar = true;
			_spriteScrollBar = goBar.GetComponent<exSprite>();

			_fScrollBarHeight = fScrollHeight;
			// Stored as left, top, right and bottom rather than x, y, width and height.
			_rectScrollBar = new Rect(rectInTouch.x, rectInTouch.y, rectInTouch.x + rectInTouch.width, rectInTouch.y - rectInTouch.height);
			_vec3ScrollBarDefault = _spriteScrollBar.transform.localPosition;

			if (null != _goRoot)
			{
				T3ButtonManager manager = _goRoot.GetComponent<T3ButtonManager>();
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
					T3ButtonManager manager = _goRoot.GetComponent<T3ButtonManager>();
					manager.RemoveButtonListener(_spriteScrollBar.GetComponent<T3BaseButton>());
				}
				_spriteScrollBar = null;
			}
		}
	}

	public void SetTotalHeight(int iHeight)
	{
		_fScrollHeightSum = iHeight;
	}

	/// <summary>
	/// Puts the scroll bar where the content offset is: the offset's share of the scrollable
	/// length times the bar's travel, downward from the bar's default place.
	/// </summary>
	protected void MoveScrollBar()
	{
		if (null == _spriteScrollBar)
		{
			return;
		}

		float fScrollable = _fScrollHeightSum - height;
		float fRatio = 0.0f;
		if (fScrollable > 0.0f)
		{
			fRatio = Mathf.Clamp01((_goScroll.transform.localPosition.y - base.transform.localPosition.y) / fScrollable);
		}
		_fRatioBar = fRatio;

		float fTravel = Mathf.Max(0.0f, _fScrollBarHeight - _spriteScrollBar.height);
		Transform trBar = _spriteScrollBar.transform;
		trBar.localPosition = new Vector3(trBar.localPosition.x, _vec3ScrollBarDefault.y - fRatio * fTravel, trBar.localPosition.z);
	}

	private void MoveScrollBar(Vector2 vec2Hit)
	{
		if (false == _bScrollBar || false == _bCustomScrollBar)
		{
			return;
		}

		if (_rectScrollBar.x < vec2Hit.x && _rectScrollBar.width > vec2Hit.x && _rectScrollBar.height < vec2Hit.y && _rectScrollBar.y > vec2Hit.y)
		{
			float fHeight = Mathf.Clamp(vec2Hit.y, _rectScrollBar.height, _rectScrollBar.y);
			_spriteScrollBar.transform.position = new Vector3(_spriteScrollBar.transform.position.x, fHeight, _spriteScrollBar.transform.position.z);
			// Bar position as 0 at the top to 1 at the bottom of the touch strip.
			_fScrollBarRatio = (_rectScrollBar.y - fHeight) / (_rectScrollBar.y - _rectScrollBar.height);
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
		if (eANCHOR.CENTER == _eAnchor)
		{
			fX1 = vec2ScrollPosition.x - width / 2;
			fX2 = vec2ScrollPosition.x + width / 2;
			fY1 = vec2ScrollPosition.y + height / 2;
			fY2 = vec2ScrollPosition.y - height / 2;
		}
		else if (eANCHOR.TOP == _eAnchor)
		{
			fX1 = vec2ScrollPosition.x - width / 2;
			fX2 = vec2ScrollPosition.x + width / 2;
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
		_fDeltaY = 0f;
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

			_fLastDeltaY = _vec2DeltaInertia.y;
			if (Mathf.Abs(_vec2DeltaInertia.y) > 5f)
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
			// Moves that begin outside the view drive the custom scroll bar instead of the
			// content.
			MoveScrollBar(vec2Hit);

			return;
		}

		if (false == _bOnScroll)
		{
			return;
		}

		if (false == _bScroll)
		{
			if (_vec2Touch.x != vec2Hit.x || _vec2Touch.y != vec2Hit.y)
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
