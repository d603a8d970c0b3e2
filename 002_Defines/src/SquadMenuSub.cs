/*
 * Slides two sub-menu items in from the sides to local x ∓270 and out to ±1000, and keeps a static
 * reference to the instance last run through Awake.
 */
using UnityEngine;

public class SquadMenuSub : PopupScene
{
	public	SquadMenuSubItem _scrSquadMenuSub1;
	public	SquadMenuSubItem _scrSquadMenuSub2;

	static	private	SquadMenuSub	_this	            = null;

	/// <summary>
	/// Clears the static reference set in Awake.
	/// </summary>
	public static void DeDestroy()
	{
		_this = null;
	}

	public override void Awake()
	{
		base.Awake();
		_this = this;
	}

	public  void MoveIn()
	{
		_scrSquadMenuSub1._goSquadMenuSubItem.SetActive(true);
		_scrSquadMenuSub2._goSquadMenuSubItem.SetActive(true);
		iTween.MoveTo( _scrSquadMenuSub1._goSquadMenuSubItem,  iTween.Hash("x",-270f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f) );	
		iTween.MoveTo( _scrSquadMenuSub2._goSquadMenuSubItem,  iTween.Hash("x", 270f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.1f, "time", 0.4f) );	
	}
	
	public  void MoveOut()
	{
		iTween.MoveTo( _scrSquadMenuSub1._goSquadMenuSubItem,  iTween.Hash("x", -1000f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.0f, "time", 0.4f) );	
		iTween.MoveTo( _scrSquadMenuSub2._goSquadMenuSubItem,  iTween.Hash("x", 1000f, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", 0.0f, "time", 0.4f) );	
		// Unlike SquadMenuStrategy.MoveOut, this hands SquadStrategy a delay of zero.
		if(SquadStrategy._this != null)
		{
			SquadStrategy._this._fDelay = 0.0f;
		}
	}
}
