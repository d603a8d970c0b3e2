namespace Defines
{
	// Auto change options in wire order: stamina, FP, cards, injury; Max is their count.
	public enum E_Scout_Type
	{
		Stamina = 0,
		FP,
		ClaimCard,
		Damage,
		Max,
	}
}
