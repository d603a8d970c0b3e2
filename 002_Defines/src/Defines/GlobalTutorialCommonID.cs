/*
 * Common tutorial id; its single member is fixed at 101005, not counted from 0.
 */
namespace Defines
{
	public enum GlobalTutorialCommonID
	{
		RESEARCHGETSCOUTAGENT = 101005,
	}
}
