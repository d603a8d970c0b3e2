/*
 * Loads two fusion-rate tables from Lua into SharedData the first time an instance is built. Later
 * instances reuse them. GetFusionRate adds up the base rate from these tables, plus a bonus during
 * a timed window, and scales the sum down by 100.
 */
using System.Collections.Generic;
using UnityEngine;
using Defines;

public class CardMenuFusionRate
{
	public CardMenuFusionRate()
	{
		// Poten
		if (null == SharedData.dicFusionRatePoten)
		{
			SharedData.dicFusionRatePoten = new Dictionary<int, int>();

			int iLen = T3Lua.GetInt("CardProbability_count");

			// Lua table rows are counted from 1. Each row's column 1 is the key and column 2 the
			// value. A repeated key would throw in Dictionary.Add.
			for (int i = 1; i <= iLen; i++)
			{
				int iIdx1 = T3Lua.GetInt("CardProbability", i, 1);
				int iIdx2 = T3Lua.GetInt("CardProbability", i, 2);

				SharedData.dicFusionRatePoten.Add(iIdx1, iIdx2);
			}
		}

		// Card
		if (null == SharedData.listFusionRateCard)
		{
			SharedData.listFusionRateCard = new List<STFusionRateCard>();

			int iLen = T3Lua.GetInt("CardEnchant_count");

			for (int i = 1; i <= iLen; i++)
			{
				// Columns are read in the order 2, 1, 3, 4 and passed to the STFusionRateCard
				// constructor in that order.
				int iIdx1 = T3Lua.GetInt("CardEnchant", i, 2);
				int iIdx2 = T3Lua.GetInt("CardEnchant", i, 1);
				int iIdx3 = T3Lua.GetInt("CardEnchant", i, 3);
				int iIdx4 = T3Lua.GetInt("CardEnchant", i, 4);

				SharedData.listFusionRateCard.Add(new STFusionRateCard(iIdx1, iIdx2, iIdx3, iIdx4));
			}
		}
	}

	public int GetFusionRate(int iDstPoten, int iTargetEnchant, int iCurrentEnchant)
	{
		int iRate = 0;

		STFusionRateCard card = SharedData.listFusionRateCard.Find(element => ((element._iTargetEnchant == iTargetEnchant) && (element._iCurrentEnchant == iCurrentEnchant)));

		iRate = SharedData.dicFusionRatePoten[iDstPoten] + card._iPotenRate + card._iEnchantRate;

		// The bonus is added only while server time is inside the inclusive start–end window. It
		// is looked up by the current enchant level.
		if (( SharedData.lTimeFusionRatePotenPlusStart <= SharedData.iServerTimeSec && SharedData.iServerTimeSec <= SharedData.lTimeFusionRatePotenPlusEnd ) )
		{
			iRate += SharedData.dicFusionRatePotenPlus[iCurrentEnchant];
		}

		// Integer division drops the remainder: a sum of 4550 returns 45.
		return iRate / 100;
	}
}
