/*
 * Shows a vertical picker that reuses a pool of cell sprites for a longer data set and settles the
 * content on a whole cell after scrolling. NotifyDataSetChanged builds the pool, scales each cell
 * by the adapter's default scale and fills it at once. When a touch ends, or inertia slows to one
 * unit per frame, _bMoveExtra makes Update move the content one unit per frame toward a cell
 * boundary. It then snaps exactly onto that boundary. Cells crossing the top or bottom limit line
 * are wrapped to the other end and refilled from the adapter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class T3PickerView : T3ScrollViewVertical
{
	/// <summary>
	/// One pooled cell: iIdx is its slot, iPosition the data position shown, and eSide marks a cell
	/// sent out at a limit line.
	/// </summary>
	private class Shuttle
	{
		public int iIdx;
		public int iPosition;
		public MOVE eSide;
		public exSprite sprite;
	}
	
	private enum MOVE
	{
		NONE,
		UP,
		DOWN
	}

	private T3BaseShuttleAdapter _Adapter = null;
	private List<Shuttle> _listShuttle = new List<Shuttle>();
	private List<Shuttle> _listShuttleIn = new List<Shuttle>();

	private float _fCellHeight = 0.0f;
	private float _fLimitTop = 0.0f;
	private float _fLimitBottom = 0.0f;

	public int _fCenter = 0;

	public float _fCellWidthTail = 0.0f;
	public float _fAddHead = 0.0f;
	public float _fAddTail = 0.0f;

	/// <summary>
	/// Set while the content is being walked to the nearest cell boundary; the direction comes from
	/// the sign of _fLastDeltaY.
	/// </summary>
	private bool _bMoveExtra = false;

	public override void Awake()
	{
		base.Awake();
	}



	public override void Update()
	{
		base.Update();
		
		if(_listShuttleIn.Count > 0)
		{
			Shuttle tmp = _listShuttleIn[0];
			
			if(!tmp.sprite.gameObject.activeSelf)
			{
				tmp.sprite.gameObject.SetActive(true);
			}
			
			_Adapter.getShuttleIn(tmp.sprite, tmp.iIdx, tmp.iIdx * _Adapter.getShuttleSeekJump());
			_listShuttleIn.RemoveAt(0);
			
			if(_listShuttleIn.Count == 0)
			{
				_Adapter.Complete();
			}
			
			return;
		}
		
		if(_vec3PositionLast != transform.position)
		{
			_vec3PositionLast = transform.position;
			InitLimitLine();
		}





		// Inertia ends once its last step is at most 1. If the offset is not a multiple of the
		// cell size, the snap walk starts in the inertia's own direction.
		if(_bInertiaScroll == true)
		{
			if(1.0f >= Mathf.Abs(_fLastDeltaY))
			{
				_bInertiaScroll = false;
				float dist = _goScroll.transform.localPosition.y % _Adapter.getShuttleWidth();

				if(dist != 0)
				{
					_bMoveExtra = true;
				}
			}
		}

		if(_bMoveExtra)
		{
			if(_fLastDeltaY > 0)
			{
				_goScroll.transform.Translate(0, 1, 0);
			}
			else if(_fLastDeltaY < 0)
			{
				_goScroll.transform.Translate(0, -1, 0);
			}

			// C# % keeps the dividend's sign, so for negative offsets tmp is negative and the
			// check uses its absolute value. Example: cell 40, offset 121 leaves 1, so the content
			// snaps to 120.
			float tmp = _goScroll.transform.localPosition.y % _Adapter.getShuttleWidth();

			if(1.0f >= Mathf.Abs(tmp))
			{
				_fLastDeltaY = 0.0f;
				_bMoveExtra = false;

				_goScroll.transform.localPosition = new Vector3(_goScroll.transform.localPosition.x, _goScroll.transform.localPosition.y - tmp, _goScroll.transform.localPosition.z);
			}
		}



		for(int i = 0; i < _listShuttle.Count; i++)
		{
			Shuttle tmp = _listShuttle[i];
			bool topEnd = tmp.sprite.transform.position.y >= _fLimitTop ? true : false;
			bool bottomEnd = tmp.sprite.transform.position.y <= _fLimitBottom ? true : false;
			
			// Same wrap rule as the list views: out is called once per crossing, and the cell
			// moves a pool height per frame until inside. Here the sprite is not hidden.
			if(topEnd || bottomEnd)
			{
				if(topEnd)
				{
					if(tmp.eSide == MOVE.NONE)
					{
						tmp.eSide = MOVE.DOWN;
						_Adapter.getShuttleOut(tmp.sprite, tmp.iIdx, tmp.iPosition);
					}
					
					
					tmp.iPosition += _Adapter.getShuttleCount();
					tmp.sprite.transform.Translate(0, -_fCellHeight * _Adapter.getShuttleCount(), 0);
				}
				else if(bottomEnd)
				{
					if(tmp.eSide == MOVE.NONE)
					{
						tmp.eSide = MOVE.UP;
						_Adapter.getShuttleOut(tmp.sprite, tmp.iIdx, tmp.iPosition);
					}
					
					tmp.iPosition -= _Adapter.getShuttleCount();
					tmp.sprite.transform.Translate(0, _fCellHeight * _Adapter.getShuttleCount(), 0);
				}
			}
			else
			{
				// A wrapped cell is refilled only for a data position inside 0..getCount()-1.
				if(tmp.eSide != MOVE.NONE)
				{
					if(0 <= tmp.iPosition && tmp.iPosition < _Adapter.getCount())
					{
						tmp.eSide = MOVE.NONE;
						
						if(!tmp.sprite.gameObject.activeSelf)
						{
							tmp.sprite.gameObject.SetActive(true);
						}
						
						_Adapter.getShuttleIn(tmp.sprite, tmp.iIdx, tmp.iPosition);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// CENTER uses the view's local y while TOP and LEFT_TOP use world y. Example for CENTER:
	/// height 200 and cell 40 give lines at y ± 124.
	/// </summary>
	protected override void InitLimitLine()
	{
		if(_Adapter == null)
		{
			return;
		}
		
		switch(_eAnchor)
		{
		case eANCHOR.TOP:
		case eANCHOR.LEFT_TOP:
			_fLimitTop = transform.position.y + _Adapter.getShuttleWidth() * 1.05f;
			_fLimitBottom = transform.position.y + _Adapter.getShuttleWidth() * TIME_JUDGE_SCROLL - height;
			break;
		case eANCHOR.CENTER:
			float width = this.height * 0.5f;
			float tmp = _Adapter.getShuttleWidth() * 0.6f;
			_fLimitTop = transform.localPosition.y + (width + tmp);
			_fLimitBottom = transform.localPosition.y - (width + tmp);
			break;
		}
	}



	/// <summary>
	/// Limits depend on the adapter's shuttle width, so they are computed once it is set.
	/// </summary>
	public void SetAdapter(T3BaseShuttleAdapter adapter)
	{
		_Adapter = adapter;
		_Adapter._delegateNotifyDataSetChanged = NotifyDataSetChanged;
		InitLimitLine();
	}
	
	/// <summary>
	/// Destroys the pooled cell objects immediately so new ones can be built in the same call.
	/// </summary>
	public void Clear()
	{
		for(int i = 0; i < _listShuttle.Count; i++)
		{
			Shuttle cell = _listShuttle[i];
			GameObject.DestroyImmediate(cell.sprite.gameObject);
		}
		
		_listShuttle.Clear();
	}
	
	/// <summary>
	/// Scrolls cell iCellPos to the top, capped at the last full page. Example: cell 40, content
	/// 400, view 300. Cell 5 gives min(100, 200) = 100.
	/// </summary>
	public override void SetPosition(int iCellPos)
	{
		float maxY = _fScrollHeightSum - height;
		float posY = Math.Min(maxY, (_Adapter.getShuttleWidth() + _fCellWidthTail) * iCellPos);

		_goScroll.transform.localPosition = new Vector3(0, _goScroll.transform.parent.transform.localPosition.y + posY, 0);
	}
	
	/// <summary>
	/// The scroll position and drag delta are saved, then cleared for the rebuild. With bRefresh
	/// false both are restored afterwards.
	/// </summary>
	public void NotifyDataSetChanged(bool bRefresh = true)
	{
		Vector3 vec3DefaultPosition = _goScroll.transform.position;
		Vector3 vec2DeltaTmp = _vec2Delta;
		
		_fScrollHeightSum = 0;
		_vec2Delta = Vector3.zero;
		Clear();
		
		exSprite sprite = null;
		GameObject goCell = null;
		
		int iShuttleCount = _Adapter.getShuttleCount();
		int iCount = (int)Mathf.Ceil((float)_Adapter.getCount() / (float)_Adapter.getShuttleSeekJump());
		int iMin = Math.Min(iShuttleCount, iCount);
		
		for(int i = 0; i < iMin; i++)
		{
			sprite = _Adapter.getShuttleView(ref goCell, i).GetComponent<exSprite>();
			T3BaseObject.SetParent(sprite.gameObject, _goScroll);
			// Cells stack downward from the content's current world position, each below the
			// running height.
			sprite.transform.localPosition = new Vector3(sprite.transform.localPosition.x + _goScroll.transform.position.x,
			                                             sprite.transform.localPosition.y + _goScroll.transform.position.y - (_fAddHead + _fScrollHeightSum),
			                                             sprite.transform.localPosition.z + _goScroll.transform.position.z);
			sprite.transform.localScale = _Adapter.getScaleDefault();
			
			// The cell height includes the adapter's default y scale, so wrap distance and content
			// height match the scaled sprites.
			_fCellHeight = sprite.height * sprite.scale.y * _Adapter.getScaleDefault().y + _fCellWidthTail;
			_fScrollHeightSum += _fCellHeight;
			
			Shuttle shuttle = new Shuttle();
			shuttle.iIdx = i;
			shuttle.sprite = sprite;
			
			shuttle.iPosition = shuttle.iIdx * _Adapter.getShuttleSeekJump();
			_listShuttle.Add(shuttle);
			_Adapter.getShuttleIn(shuttle.sprite, shuttle.iIdx, shuttle.iPosition);
		}
		
		if(null != sprite)
		{
			// Content height spans all data positions at the last cell's height, not only the
			// pooled cells.
			_fScrollHeightSum = (sprite.height * sprite.scale.y * _Adapter.getScaleDefault().y + _fCellWidthTail) * iCount;
		}

		_fScrollHeightSum += _fAddHead + _fAddTail;
		
		if(bRefresh == false)
		{
			_vec2Delta = vec2DeltaTmp;
			_goScroll.transform.position = vec3DefaultPosition;
		}
	}

	public override void OnTouchUpInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
	{
		base.OnTouchUpInScreen(iTouchIdx, vec2Hit, camera);

		// Picks the snap direction from the offset into the current cell. Example: cell 40 at
		// offset 130 leaves 10, at most half, so the content walks down to 120; at 150 it leaves
		// 30 and walks up to 160. A negative offset always walks down.
		float dist = _goScroll.transform.localPosition.y % _Adapter.getShuttleWidth();
		float halfCellWidth = _Adapter.getShuttleWidth() / 2;

		if(halfCellWidth < dist)
		{
			_fLastDeltaY = 1.0f;
		}
		else
		{
			_fLastDeltaY = -1.0f;
		}
		
		_bMoveExtra = true;
	}

	/// <summary>
	/// Index of the cell at the top, truncated toward zero. Example: offset 130 with cell 40 gives
	/// 3.
	/// </summary>
	public override int GetPostion()
	{
		return (int)(_goScroll.transform.localPosition.y / _Adapter.getShuttleWidth());
	}
}
