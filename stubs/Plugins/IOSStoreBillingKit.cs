// Stand-in for the iOS store billing kit: no store; purchases go the same way as InappBilling's.
public class IOSStoreBillingKit
{
	static IOSStoreBillingKit _instance;

	public static IOSStoreBillingKit instance
	{
		get
		{
			if (_instance == null) _instance = new IOSStoreBillingKit();
			return _instance;
		}
	}

	public void PurcheaseProduct(int nStoreItemID, int nAppStoreItemID, string strOrderNum)
	{
		InappBilling.Purchase(nStoreItemID, nAppStoreItemID, strOrderNum);
	}
}
