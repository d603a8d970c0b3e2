namespace Defines
{
	// Daily ranking game level; levels above 0 are classes (AMiscGame.GetLeagueName).
	public enum E_DAILYRAKING_CLASS
	{
		CLASS_WOOD = 1,
		CLASS_BRONZE,
		CLASS_SILVER,
	}
}
