using System.Collections;
using UnityEngine;

/// <summary>
/// Supplies the cells of a recycling list view (T3ListViewShuttle*, T3PickerView,
/// T3CoverFlowHorizon): how many items and recycled cells there are, the cell pitch, and each
/// cell's view and fill. The view sets _delegateNotifyDataSetChanged to its rebuild.
/// </summary>
public class T3BaseShuttleAdapter
{
	public delegate void DelegateNotifyDataSetChanged(bool bRefresh);

	public DelegateNotifyDataSetChanged _delegateNotifyDataSetChanged = null;

	private T3BaseScrollView _scrollView = null;

	public void SetScrollView(T3BaseScrollView scrollView)
	{
		_scrollView = scrollView;
	}

	public T3BaseScrollView GetScrollView()
	{
		return _scrollView;
	}

	public void notifyDataSetChanged(bool bRefresh = true)
	{
		if (null != _delegateNotifyDataSetChanged)
		{
			_delegateNotifyDataSetChanged(bRefresh);
		}
	}

	protected static Object Instantiate(Object original)
	{
		return Object.Instantiate(original);
	}

	/// <summary>
	/// Called once every cell has been filled after a rebuild.
	/// </summary>
	public virtual void Complete()
	{
	}

	public virtual int getCount()
	{
		return 0;
	}

	public virtual int getShuttleCount()
	{
		return 0;
	}

	public virtual int getShuttleSeekJump()
	{
		return 1;
	}

	public virtual int getShuttleWidth()
	{
		return 0;
	}

	public virtual Vector3 getScaleDefault()
	{
		return Vector3.one;
	}

	public virtual GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
	{
		return null;
	}

	public virtual IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
	{
		yield break;
	}

	public virtual IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
	{
		yield break;
	}
}
