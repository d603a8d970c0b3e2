/*
 * Holds a position index, which is -1 until set, and two SquadPlayer references.
 */
using UnityEngine;

public class SquadPlayerReserve : PopupScene
{
	public int				_iPosition = -1;
	public SquadPlayer		_scrSquadPlayerLeft;
	public SquadPlayer		_scrSquadPlayerRight;
}
