/*
 * Match play modes numbered 0 to 22 in declaration order, so inserting a member renumbers every
 * later one.
 */
namespace Defines
{
	public enum EFmtPlayMode
	{
		BeforeKickOff = 0,
		PlayOn,
		Whistle,
		Goal,
		GoalKick,
		Corners,
		FreeKick,
		IndirectFreeKick,
		PenaltyKick,
		ThrowIn,
		ShortThrowIn,
		LongThrowIn,
		GK_Catch,
		HalfTime,
		HalfTime_Disp,
		Card_Yellow,
		Card_Red,
		Card_Red_By_Yellow,
		Injury,
		Offside,
		ChangePlayer,
		Celemony,
		GameOver,
	}
}
