// Group of a player that holds no designation slot.
public enum E_SQUAD_GROUP
{
	NONE = -1,
}
