/// <summary>
/// Button tags of the emblem screen; the cheer tags are the OK and back buttons of ShopPopupBuy,
/// which the uniform screen reads as 5561 and 5552.
/// </summary>
public enum ETag
{
	BUTTON_EMBLEM_ACTION = 5922,
	BUTTON_CHEER_BACK = 5552,
	BUTTON_CHEER_OK = 5561,
}
