// Stand-in for the game's in-app billing wrapper over the store SDK: no store; a purchase does not complete and the game's failure path runs, unless a test asked for the next one to complete.
using System;
using UnityEngine;

public class InappBilling
{
	public class ProductData
	{
		public string price;
		public string currencyCode;
	}

	static InappBilling _instance;
	static bool _bCompleteNext;

	public static InappBilling Instance
	{
		get
		{
			if (_instance == null) _instance = new InappBilling();
			return _instance;
		}
	}

	// For tests only: the next purchase completes and the game goes on to its charge request.
	public static void CompleteNextPurchase()
	{
		_bCompleteNext = true;
	}

	public void Init(Enum eOS)
	{
	}

	public void Clear()
	{
	}

	public void Release()
	{
	}

	public void GetProductList(string[] astrProductID)
	{
	}

	// No store product is known, so there is no price to report.
	public ProductData GetProductData(string strProductID)
	{
		return null;
	}

	public void ConsumeProduct(string strProductID)
	{
	}

	public void PurchaseProduct(int nStoreItemID, int nAppStoreItemID, string strOrderNum)
	{
		Purchase(nStoreItemID, nAppStoreItemID, strOrderNum);
	}

	internal static void Purchase(int nStoreItemID, int nAppStoreItemID, string strOrderNum)
	{
		if (_bCompleteNext)
		{
			_bCompleteNext = false;
			GameCall.Scene("RequestBillingCharge", nStoreItemID.ToString(), nAppStoreItemID.ToString(), strOrderNum, "local-receipt-" + strOrderNum);
			return;
		}

		Debug.Log("InappBilling: purchase not completed " + nAppStoreItemID);
		GameCall.Static("AMisc", "Progress", false, true);
		GameCall.Scene("ResponseBillingPurchasingFailded", nStoreItemID);
	}

	// The store charge request is built inside the store SDK, whose wire form is not in the game; nothing is sent.
	public void SendBillingCharge<T>(ref T loginNet, string strProductID, string strPayload, string strOrderID, string strToken)
	{
		Debug.Log("InappBilling: charge " + strProductID + " " + strPayload + " " + strOrderID);
		GameCall.Static("AMisc", "Progress", false, true);
	}
}
