// Row types of the card select list; used unqualified by CardMenuSelect's adapter and by
// CardMenuSelectList (a MonoBehaviour), so it is a top-level type. InTrade's adapter writes the same rows as
// numbers: 11 the reserve title, 12 a reserve row, 21 the line-up title.
public enum eLISTTYPE
{
	RESERVE = 11,
	RESERVE_PLAYER,
	LINEUP = 21,
	LINEUP_PLAYER,
}
