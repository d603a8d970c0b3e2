namespace Defines
{
	// Initial COut size of a letter box pop request.
	public enum CSCommonHeader
	{
		SIZE_26_36 = 36,
	}
}
