// SquadPlayer.SelectSquadPlayer overlay types.
public enum E_SQUAD_SELECT
{
	NONE = 0,
	POSITION = 2,
	SELECT = 4,
}
