/*
 * Popup scene whose Init, OptionIn and OptionOut hooks do nothing here.
 */
using UnityEngine;

public class HomeOption : PopupScene
{
	#region Functions
	public virtual void Init()
	{
	}

	public virtual void OptionIn()
	{
	}

	public virtual void OptionOut()
	{
	}
	#endregion
}
