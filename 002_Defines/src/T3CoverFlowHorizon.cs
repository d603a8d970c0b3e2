/*
 * Keeps a fixed ring of adapter-made cells under _goScroll and moves that container on x. The
 * offset is _goScroll's x minus the view's own x, so data position p is centred when the offset is
 * -p times the cell pitch. Touch handlers gather drag deltas for Update to apply; a release picks
 * a target cell that Update then eases toward. After each move, UpdateShuttle wraps and refills
 * cells. SetAdapter must run before Update or SetPosition can act, and NotifyDataSetChanged
 * rebuilds the ring.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Horizontal carousel: cell i sits at i times the adapter's pitch and the content is moved so
/// that one cell is in the middle of the view. Dragging moves the content; on release it glides
/// to the nearest cell. Cells are recycled like T3ListViewShuttleHorizon's.
/// </summary>
public class T3CoverFlowHorizon : T3BaseScrollView
{
	/// <summary>
	/// iIdx is the cell's fixed slot handed to the adapter; iPosition is the data position it now
	/// shows, which can be negative or past the item count; bIn tells whether it holds data.
	/// </summary>
	private class Shuttle
	{
		public int iIdx;
		public int iPosition;
		public bool bIn;
		public exSprite sprite;
	}

	/// <summary>
	/// Each frame closes 30% of the remaining gap: 100, then 70, then 49, until within 1 unit.
	/// </summary>
	private const float SNAP_RATE = 0.3f;

	private T3BaseShuttleAdapter _Adapter = null;
	private List<Shuttle> _listShuttle = new List<Shuttle>();

	private float _fCellWidth = 0f;
	private bool _bSnap = false;
	private int _iSnapPosition = 0;
	private float _fLastDeltaX = 0f;

	public void SetAdapter(T3BaseShuttleAdapter adapter)
	{
		AddListener();
		_Adapter = adapter;
		_Adapter.SetScrollView(this);
		_Adapter._delegateNotifyDataSetChanged = NotifyDataSetChanged;
	}

	public void Clear()
	{
		for (int i = 0; i < _listShuttle.Count; i++)
		{
			GameObject.DestroyImmediate(_listShuttle[i].sprite.gameObject);
		}
		_listShuttle.Clear();
	}

	public void NotifyDataSetChanged(bool bRefresh = true)
	{
		Clear();
		_bScroll = false;
		_bSnap = false;

		_fCellWidth = _Adapter.getShuttleWidth();
		// Puts the offset back to zero, so position 0 is centred after a rebuild.
		_goScroll.transform.localPosition = new Vector3(base.transform.localPosition.x, 0f, 0f);

		GameObject goCell = null;
		// Every recycled cell is made; cells past the data go out through the adapter, which hides them.
		for (int i = 0; i < _Adapter.getShuttleCount(); i++)
		{
			GameObject goObject = _Adapter.getShuttleView(ref goCell, i);
			exSprite sprite = goObject.GetComponent<exSprite>();
			SetParent(goObject, _goScroll, new Vector3(i * _fCellWidth, 0f, goObject.transform.localPosition.z), _Adapter.getScaleDefault());

			Shuttle shuttle = new Shuttle();
			shuttle.iIdx = i;
			shuttle.iPosition = i;
			// With 5 cells and 3 items, cells 3 and 4 start out.
			shuttle.bIn = i < _Adapter.getCount();
			shuttle.sprite = sprite;
			_listShuttle.Add(shuttle);

			StartCoroutine(shuttle.bIn ? _Adapter.getShuttleIn(sprite, i, i) : _Adapter.getShuttleOut(sprite, i, i));
		}

		_Adapter.Complete();
	}

	public override void SetPosition(int iPos)
	{
		if (null == _Adapter)
		{
			return;
		}
		_bSnap = false;
		_iSnapPosition = ClampPosition(iPos);
		SetOffset(-_iSnapPosition * _fCellWidth);
		UpdateShuttle();
	}

	public override int GetPostion()
	{
		if (0f == _fCellWidth)
		{
			return 0;
		}
		// Offset -260 with pitch 100 gives 2.6, rounded to 3.
		return ClampPosition(Mathf.RoundToInt(-GetOffset() / _fCellWidth));
	}

	public override void Update()
	{
		base.Update();

		if (null == _Adapter || _bScrollLock)
		{
			return;
		}

		if (_bScroll)
		{
			if (0f != _vec2Delta.x)
			{
				// Kept as the last frame's move, for the flick test on release.
				_fLastDeltaX = _vec2Delta.x;
				SetOffset(GetOffset() + _vec2Delta.x);
				_vec2Delta = Vector2.zero;
			}
		}
		else if (_bSnap)
		{
			float fTarget = -_iSnapPosition * _fCellWidth;
			float fOffset = GetOffset();
			// Stops the ease once within 1 unit, since the geometric approach would never land
			// exactly.
			if (Mathf.Abs(fTarget - fOffset) <= 1f)
			{
				SetOffset(fTarget);
				_bSnap = false;
			}
			else
			{
				SetOffset(fOffset + (fTarget - fOffset) * SNAP_RATE);
			}
		}

		UpdateShuttle();
	}

	private float GetOffset()
	{
		return _goScroll.transform.localPosition.x - base.transform.localPosition.x;
	}

	private void SetOffset(float fOffset)
	{
		_goScroll.transform.localPosition = new Vector3(base.transform.localPosition.x + fOffset, _goScroll.transform.localPosition.y, _goScroll.transform.localPosition.z);
	}

	private int ClampPosition(int iPos)
	{
		// With no data the range is 0 to 0.
		return Mathf.Clamp(iPos, 0, Mathf.Max(0, _Adapter.getCount() - 1));
	}

	/// <summary>
	/// A cell more than half a ring of cells from the middle wraps to the other side and is
	/// refilled for its new position, or emptied when that position has no data.
	/// </summary>
	private void UpdateShuttle()
	{
		int iRing = _listShuttle.Count;
		if (0 == iRing || 0f == _fCellWidth)
		{
			return;
		}
		// With 5 cells of pitch 100 the band is ±250 around the middle. At offset -300, the cell
		// at position 0 sits at -300, so it wraps to position 5, at +200.
		float fHalfRing = iRing * _fCellWidth * 0.5f;
		float fOffset = GetOffset();

		for (int i = 0; i < _listShuttle.Count; i++)
		{
			Shuttle tmp = _listShuttle[i];
			int iPosition = tmp.iPosition;
			while (fOffset + iPosition * _fCellWidth > fHalfRing)
			{
				iPosition -= iRing;
			}
			while (fOffset + iPosition * _fCellWidth < -fHalfRing)
			{
				iPosition += iRing;
			}
			if (iPosition == tmp.iPosition)
			{
				continue;
			}

			tmp.iPosition = iPosition;
			Transform tr = tmp.sprite.transform;
			tr.localPosition = new Vector3(iPosition * _fCellWidth, tr.localPosition.y, tr.localPosition.z);

			// A cell already out is not emptied again.
			if (0 <= iPosition && iPosition < _Adapter.getCount())
			{
				tmp.bIn = true;
				StartCoroutine(_Adapter.getShuttleIn(tmp.sprite, tmp.iIdx, iPosition));
			}
			else if (tmp.bIn)
			{
				tmp.bIn = false;
				StartCoroutine(_Adapter.getShuttleOut(tmp.sprite, tmp.iIdx, iPosition));
			}
		}
	}

	#region TouchEvent
	public override void OnTouchDownInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
	{
		Vector2 vec2Pos = (Vector2)this.transform.position;
		// Treats the view's position as its centre.
		_bInSide = vec2Hit.x >= vec2Pos.x - width / 2 && vec2Hit.x <= vec2Pos.x + width / 2
			&& vec2Hit.y <= vec2Pos.y + height / 2 && vec2Hit.y >= vec2Pos.y - height / 2;
		if (!_bInSide)
		{
			return;
		}

		_vec2Touch = vec2Hit;
		_vec2TouchLast = vec2Hit;
		_vec2Delta = Vector2.zero;
		_fLastDeltaX = 0f;
		_bScroll = false;
	}

	public override void OnTouchMoveInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
	{
		if (!_bInSide || false == _bOnScroll)
		{
			return;
		}

		// Only a horizontal change starts a drag; purely vertical movement never scrolls.
		if (false == _bScroll && _vec2Touch.x != vec2Hit.x)
		{
			_bScroll = true;
			_bSnap = false;
		}

		if (_bScroll)
		{
			_vec2Delta += vec2Hit - _vec2TouchLast;
			_vec2TouchLast = vec2Hit;
		}
	}

	public override void OnTouchUpInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
	{
		if (!_bInSide)
		{
			return;
		}

		if (_bScroll && null != _Adapter && 0f != _fCellWidth)
		{
			// Applies the pending delta plus the release move, so the snap starts from where the
			// finger lifted.
			SetOffset(GetOffset() + _vec2Delta.x + (vec2Hit.x - _vec2TouchLast.x));
			_vec2Delta = Vector2.zero;

			// A quick flick moves on by one cell in its direction.
			int iPosition = Mathf.RoundToInt(-GetOffset() / _fCellWidth);
			// At offset -260 (pitch 100), rounding gives 3; a rightward flick (last delta above 5)
			// sees 300 beyond 260 and steps back to 2.
			if (_fLastDeltaX > 5f && iPosition * _fCellWidth > -GetOffset())
			{
				iPosition--;
			}
			else if (_fLastDeltaX < -5f && iPosition * _fCellWidth < -GetOffset())
			{
				iPosition++;
			}
			_iSnapPosition = ClampPosition(iPosition);
			_bSnap = true;
		}

		_bScroll = false;
	}
	#endregion
}
