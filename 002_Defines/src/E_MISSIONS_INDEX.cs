// Tutorial reward ids follow it: 101001 is slot 0 of abitTutorialReward (GlobalHome).
public enum E_MISSIONS_INDEX
{
	TUTORIAL_START = 101000,
}
