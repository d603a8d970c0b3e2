/*
 * Process completion states: ERROR is -1, PROCESSING 0, then UNPACK_SAVE 1 and SAVE 2.
 */
namespace Patch
{
	public enum enumProcessCompleted
	{
		ERROR = -1,
		PROCESSING = 0,
		UNPACK_SAVE,
		SAVE,
	}
}
