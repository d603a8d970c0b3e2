// Slot indexes of SquadDesignation._listSquadDesignation, in the order of its _aiGroup; four winning penalty slots follow WINNING_PENALTYKICKER_1.
public enum E_SQUAD_DESIGNATION
{
	CAPTAIN = 0,
	PLAYMAKER,
	TARGETTER,
	PENALTYKICKER,
	FREEKICKER,
	FREEKICKER_PLAYMAKER,
	CORNERKICKER,
	CORNERKICKER_PLAYMAKER,
	THROW_IN_L,
	THROW_IN_R,
	WINNING_PENALTYKICKER_1,
}
