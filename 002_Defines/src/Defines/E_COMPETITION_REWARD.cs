namespace Defines
{
	// Compared with STSchedule.eReward (E_REWARD_ICON), so the member is of that type:
	// NONE is a reward not yet taken, whose icon shows (as SMainMenu checks E_REWARD_ICON.SHOW).
	public static class E_COMPETITION_REWARD
	{
		public const E_REWARD_ICON NONE = E_REWARD_ICON.SHOW;
	}
}
