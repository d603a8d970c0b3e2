// Row types of the card select list; used unqualified by CardMenuSelect's adapter and by
// CardMenuSelectList (a MonoBehaviour), so it is a top-level type.
public enum eLISTTYPE
{
	RESERVE = 0,
	RESERVE_PLAYER,
	LINEUP,
	LINEUP_PLAYER,
}
