/*
 * Card kinds (0 to 3) and foul kinds; FOUL shares TACKLE's value 0.
 */
using UnityEngine;

namespace Defines
{
public enum eCARD_TYPE
{
	NONE = 0,
	YELLOW = 1,
	RED = 2,
	RED_BY_YELLOW = 3
}

public enum eFOULKIND_TYPE
{
	TACKLE,
	COLLISION,
	OFFSIDE,
	FOUL = TACKLE
}
}
