using UnityEngine;

/// <summary>
/// A target cell shown while a squad player is selected; the button carrying it (tag
/// SQUAD_MOVE_BTN) moves the player to cell _iIndex (line * 5 + seq, 25 the keeper); -1 is a bench
/// place, where nothing moves.
/// </summary>
public class SquadFieldMoveBtn : MonoBehaviour
{
	[HideInInspector]
	public int	_iIndex	= -1;
}
