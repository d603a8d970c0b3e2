/*
 * Kick intention codes: NONE is 0, then KICK 1 through WEAKDRIBBLE 5.
 */
namespace Defines
{
	public enum EGSIM_VSM_KICK_INTENTION
	{
		NONE = 0,
		KICK,
		PASS,
		CROSS,
		DRIBBLE,
		WEAKDRIBBLE,
	}
}
