using UnityEngine;

/// <summary>
/// Stat graph with one axis per ability category; Set takes the value of each axis. The values
/// are kept; nothing is drawn.
/// </summary>
public class HexGraph : MonoBehaviour
{
	public int[] _aiValue = new int[0];

	public void Init()
	{
		_aiValue = new int[0];
	}

	public void Set(int[] aiValue)
	{
		_aiValue = (null == aiValue) ? new int[0] : (int[])aiValue.Clone();
	}
}
