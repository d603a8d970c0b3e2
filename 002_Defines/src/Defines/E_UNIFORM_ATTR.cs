namespace Defines
{
	// Columns of the Lua "Uniform" table (column 0 is the index, as in the other tables).
	public enum E_UNIFORM_ATTR
	{
		INDEX = 0,
		ITEMTYPE,
		UNIFORMHP,
		UNIFORMAP,
		ITEMIMAGEID,
	}
}
