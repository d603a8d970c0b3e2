/*
 * Base class for touch-driven scroll views, holding the viewport size and anchor, the drag and
 * inertia state, and an optional scroll bar sprite, all of which subclasses read and write in
 * their touch handlers and Update. Awake finds the "SRoot" object, replaces a zero width or height
 * with the screen size, and finds or creates the child named "Scroll" that subclasses move as the
 * content. AddListener and RemoveListener register the view with the T3ButtonManager on that root,
 * and OnDestroy unregisters it along with any scroll bar button. Awake has to run before
 * AddListener, because it is what sets the root.
 */
using UnityEngine;

public class T3BaseScrollView : T3BaseTouchListener
{
	/// <summary>
	/// Subclasses multiply the last drag move by this to get the starting inertia speed; for
	/// example, a last move of 20 units starts inertia at 8 units per frame.
	/// </summary>
	protected const float SCROLL_SENSITIVITY	= 0.4f;
	/// <summary>
	/// Seconds after touch down during which T3ScrollView lets a move start a drag.
	/// </summary>
	protected const float TIME_JUDGE_SCROLL		= 0.1f;

	#region Member Variables
	public enum eANCHOR
	{
		CENTER,
		TOP,
		LEFT_TOP
	};

	/// <summary>
	/// Picks how width and height are placed around the transform position when a touch is tested
	/// against the view.
	/// </summary>
	public eANCHOR _eAnchor = eANCHOR.CENTER;

	/// <summary>
	/// A zero here is replaced by the screen size in Awake.
	/// </summary>
	public float width	= 0f;
	public float height	= 0f;

	/// <summary>
	/// Unless this is true, the subclasses' move handlers never start a drag.
	/// </summary>
	public bool _bOnScroll			= false;
	public bool _bScrollBar			= false;
	public bool _bCustomScrollBar	= false;
	/// <summary>
	/// Root found by name in Awake; when it is null, OnDestroy returns without unregistering
	/// anything.
	/// </summary>
	protected GameObject _goRoot	= null;
	public bool _bScrollLock		= false;

	protected float _fRatioBar = 0.0f;
	protected exSprite _spriteScrollBar = null;
	#endregion

	#region Private Variables
	protected bool _bScroll	= false;
	protected bool _bInSide	= false;

	/// <summary>
	/// _vec2Delta holds the drag movement that Update has not yet applied and is zeroed once
	/// applied; _vec2DeltaInertia keeps the last move so the release can turn it into inertia.
	/// </summary>
	protected Vector2 _vec2Delta	= Vector2.zero;
	protected Vector2 _vec2DeltaInertia = Vector2.zero;
	protected Vector2 _vec2Touch	= Vector2.zero;
	protected Vector2 _vec2TouchLast= Vector2.zero;

	protected bool _bInertiaScroll	= false;
	protected float _flastTime	= 0f;

	protected float _fScrollBarWidth	= 0f;
	protected float _fScrollBarHeight	= 0f;
	protected Vector3 _vec3ScrollBarDefault = Vector3.zero;


	/// <summary>
	/// Elapsed inertia time, plus the starting inertia speeds per axis that Update eases down to
	/// zero.
	/// </summary>
	protected float _fDT		= 0f;
	protected float _fDeltaY	= 0f;
	protected float _fDeltaX	= 0f;
	protected float _fTotalDeltaY	= 0f;
	protected float _fTotalDeltaX	= 0f;


	protected float _fScrollBarRatio= 0f;
	protected bool _bScrollBarMoving=false;
	#endregion

	public bool bVisible = true;

	protected GameObject _goScroll = null;

	public virtual void OnDestroy()
	{
		if (null == _goRoot)
		{
			return;
		}

		T3ButtonManager manager = _goRoot.GetComponent<SRoot>().GetComponent<T3ButtonManager>();
		if (null != _spriteScrollBar)
		{
			manager.RemoveButtonListener(_spriteScrollBar.GetComponent<T3BaseButton>());
		}
		manager.RemoveScrollViewListener( this );
	}

	#region Awake, Start
	public override void Awake()
	{
		base.Awake();

		_goRoot = GameObject.Find("SRoot");

		if (0 == width)
		{
			width = Screen.width;
		}
		if (0 == height)
		{
			height = Screen.height;
		}

		// An existing "Scroll" child is reused, and only a missing one is created; either way it
		// is parented under this view and renamed.
		_goScroll = AMisc.GetChild(base.gameObject, "Scroll");
		if (null == _goScroll)
		{
		_goScroll = new GameObject();
		}
		T3BaseObject.SetParent(_goScroll, base.gameObject, base.gameObject.transform.localPosition);
		_goScroll.name = "Scroll";

		_vec3PositionLast = base.transform.position;
	}
	public override void Start()
	{
		base.Start();
	}
	#endregion
	#region Update
	public virtual void Update()
	{
	}
	#endregion
	#region Event Method
	protected Vector3 _vec3PositionLast;
	public virtual void MoveDefaultPosition()
	{
	}
	#endregion

	#region Methods
	public virtual void AddListener()
	{
		T3ButtonManager manager = _goRoot.GetComponent<T3ButtonManager>();
		manager.AddScrollViewListener (this);

		// Registering or unregistering drops any drag in progress.
		_bScroll = false;
	}
	public virtual void RemoveListener()
	{
		T3ButtonManager manager = _goRoot.GetComponent<T3ButtonManager>();
		manager.RemoveScrollViewListener (this);

		_bScroll = false;
	}
	protected virtual void InitLimitLine()
	{
	}
	public virtual void SetPosition(int iPos)
	{
	}
	public virtual int GetPostion()
	{
		return 0;
	}
	#endregion
	#region Properties
	public exSprite GetScrollBarSprite()
	{
		return _spriteScrollBar;
	}
	#endregion
	#region Util
	public void InitPos()
	{
		// Moves the content back to x and z of zero, copying y from the parent's local position.
		_goScroll.transform.localPosition = new Vector3(0f, _goScroll.transform.parent.transform.localPosition.y, 0f);
	}
	#endregion
}
