namespace Defines
{
	public static class Define
	{
		// Item types 20 to 29 are promotion status tickets (AMiscGame, ShopPopupBuy).
		public const int PROMOTIONSTATUS_TYPE_20 = 20;
		public const int PROMOTIONSTATUS_TYPE_30 = 30;

		public enum INVENTORY_ITEM_TYPE
		{
			TYPE_EMBLEM = 33,
		}

		public enum CASH_ITEM_PAY_TYPE
		{
			NONE = 0,
		}
	}
}
