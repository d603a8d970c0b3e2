/*
 * Decodes one event-info payload made of back-to-back sections: event items, first-sale items,
 * potential and card fusion rates, six potential-plus rates with their time window, trade player
 * lists, trade price and probability overrides, banners, attendance rewards, and inventory slots
 * to remove. The sections carry no markers, so every record must be read in full even when its
 * item lookup fails. The count widths differ from section to section (int or short). Most shared
 * collections are cleared or recreated first, so each response replaces the previous data, and
 * FlatEvent is re-initialised at the end.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public partial class LoginNet : BaseNet
{
	public override bool ResponseEventInfo(uint lLen, byte[] pcBuffers)
	{
		if (lLen == 0) return false;

		CIn cIn = _cIn;
		cIn.SetBuffer(pcBuffers);

		// event count
		int iCount = cIn.ReadInt();
		// Each event record holds an item ID, a priority item ID, a type byte, and start and end
		// times as uints.
		for (int i=0; i<iCount; ++i) {
			int iItemID = cIn.ReadInt();
			int iPriorityItemID = cIn.ReadInt();
			
			// byte Type
			int nType = (int)cIn.ReadByte();
			
			// StartTime
			long nStart = (long)cIn.ReadUint();
			
			// EndTime
			long nEnd = (long)cIn.ReadUint();
			
			// The item found by iItemID only gates the update. The sale fields are written to the
			// priority item, which stores iItemID as its link and gets sell type 1, and a record
			// is skipped if either lookup fails.
			Defines.STItems stItem = SharedData.listItems.Find( element => element._iItemID == iItemID );
			if(stItem != null)
			{
				T3Time tStart = new T3Time(nStart);
				T3Time tEnd = new T3Time(nEnd);
				
				Defines.STItems stPriorityItem = SharedData.listItems.Find( element => element._iItemID == iPriorityItemID );
				if(stPriorityItem != null)
				{
					stPriorityItem._iSellType = 1;
					stPriorityItem._iSaleTypeSheet = nType;
					// The DateTime is rebuilt from T3Time's parts, so any precision below a second
					// is lost.
					stPriorityItem._timeSaleStart = new System.DateTime(tStart.Year, tStart.Month, tStart.Day, tStart.Hour, tStart.Minute, tStart.Second);
					stPriorityItem._timeSaleFinish = new System.DateTime(tEnd.Year, tEnd.Month, tEnd.Day, tEnd.Hour, tEnd.Minute, tEnd.Second);
					
					stPriorityItem._iPriorityItemID=iItemID;
					stPriorityItem._timeSellStart = new System.DateTime(tStart.Year, tStart.Month, tStart.Day, tStart.Hour, tStart.Minute, tStart.Second);
					stPriorityItem._timeSellFinish = new System.DateTime(tEnd.Year, tEnd.Month, tEnd.Day, tEnd.Hour, tEnd.Minute, tEnd.Second);
				}
			}
		}
		
		// first sale count
		iCount = cIn.ReadInt();
		// First-sale records have no priority ID, and only the sale type and sale window of the
		// item itself change.
		for (int i=0; i<iCount; ++i) {
			int iItemID = cIn.ReadInt();
			
			// byte Type
			int nType = (int)cIn.ReadByte();
			
			// StartTime
			long nStart = (long)cIn.ReadUint();
			
			// EndTime
			long nEnd = (long)cIn.ReadUint();
			
			T3Time tStart = new T3Time(nStart);
			T3Time tEnd = new T3Time(nEnd);
			
			Defines.STItems stItem = SharedData.listItems.Find( element => element._iItemID == iItemID );
			if(stItem != null)
			{
				stItem._iSaleTypeSheet = nType;
				stItem._timeSaleStart = new System.DateTime(tStart.Year, tStart.Month, tStart.Day, tStart.Hour, tStart.Minute, tStart.Second);
				stItem._timeSaleFinish = new System.DateTime(tEnd.Year, tEnd.Month, tEnd.Day, tEnd.Hour, tEnd.Minute, tEnd.Second);
			}
		}
		
		// potential info
		if(SharedData.dicFusionRatePoten == null) {
			SharedData.dicFusionRatePoten = new Dictionary<int, int>();
		}
		else {
			SharedData.dicFusionRatePoten.Clear();
		}
		
		iCount = cIn.ReadInt();
		for (int i=0; i<iCount; ++i) {
			int iPotenGrade = cIn.ReadInt();
			int iRatePer = cIn.ReadInt();
			int iExtra = cIn.ReadInt();
			
			// iExtra is read only to advance the reader. A repeated grade would throw, because Add
			// rejects duplicate keys.
			SharedData.dicFusionRatePoten.Add(iPotenGrade, iRatePer);
		}
		
		// card info
		if(SharedData.listFusionRateCard == null) {
			SharedData.listFusionRateCard = new List<Defines.STFusionRateCard>();
		}
		else {
			SharedData.listFusionRateCard.Clear();
		}
		
		iCount = cIn.ReadInt();
		for (int i=0; i<iCount; ++i) {
			int iAttr1 = cIn.ReadInt();
			int iAttrUp1 = cIn.ReadInt();
			int iAttr2 = cIn.ReadInt();
			int iAttrUp2 = cIn.ReadInt();
			
			// The values are passed in the constructor's order (up1, attr1, attr2, up2), not in
			// the order they were read.
			SharedData.listFusionRateCard.Add(new Defines.STFusionRateCard(iAttrUp1, iAttr1, iAttr2, iAttrUp2));
		}
		
		//성장재능 플러스
		if(SharedData.dicFusionRatePotenPlus == null) {
			SharedData.dicFusionRatePotenPlus = new Dictionary<int, int>();
		}
		else {
			SharedData.dicFusionRatePotenPlus.Clear();
		}

		// Exactly six ints follow, with no count prefix, and they are stored under keys 0 to 5.
		for (int i=0; i<6; ++i) {
			SharedData.dicFusionRatePotenPlus.Add(i, cIn.ReadInt());
		}
		
		//시작 시간
		SharedData.lTimeFusionRatePotenPlusStart = cIn.ReadUint();
		
		//종료 시간
		SharedData.lTimeFusionRatePotenPlusEnd = cIn.ReadUint();

		//트레이드 시 선수 검색
		Defines.STTradeData.PlayerList stTradeList = new Defines.STTradeData.PlayerList();

		SharedData.stTradeData._playerlist = new List<Defines.STTradeData.PlayerList>();

		// Each trade entry holds a potential, a select mode and then exactly ten player records.
		int iCountTrade = cIn.ReadShort();
		for(int i=0; i < iCountTrade; i++)
		{
			stTradeList.stPlayerlist = new List<Defines.STPlayer>();
			stTradeList.iPoTential = cIn.ReadInt();
			stTradeList.iSelectMode = cIn.ReadInt();

			for(int j=0; j < 10; j++)
			{
				stTradeList.stPlayerlist.Add(AMiscGame.TradePlayerListCreate(ref cIn));
			}
			SharedData.stTradeData._playerlist.Add(stTradeList);
		}
	
		//트레이드 가격 테이블 초기화
		Defines.STTradeData.TradePrice stTradePrice = new Defines.STTradeData.TradePrice();

		// The price table is rebuilt from Lua rows 1 to Tradeprice_count, with columns 0 to 2 as
		// potential, fund and point.
		SharedData.stTradeData._tradeprice = new List<Defines.STTradeData.TradePrice>();
		for(int i=1; i<=T3Lua.GetInt("Tradeprice_count"); i++)
		{
			stTradePrice.iPricePoTential = T3Lua.GetInt("Tradeprice", i, 0);
			stTradePrice.iPriceFund = T3Lua.GetInt("Tradeprice", i, 1);
			stTradePrice.iPriceDPoint = T3Lua.GetInt("Tradeprice", i, 2);
			SharedData.stTradeData._tradeprice.Add(stTradePrice);
		}

		//가격 데이터
		int iCountPrice = (int)cIn.ReadShort();

		// Each server override replaces every table row with the same potential and is ignored
		// when none matches. Example: an override with potential 3 replaces only the rows whose
		// potential is 3.
		if(iCountPrice != 0)
		{
			for(int i=0; i < iCountPrice; i++)
			{
				stTradePrice.iPricePoTential = cIn.ReadInt();
				stTradePrice.iPriceFund = cIn.ReadInt();
				stTradePrice.iPriceDPoint = cIn.ReadInt();
				for (int j=0; j < SharedData.stTradeData._tradeprice.Count(); j++)
				{
					Defines.STTradeData.TradePrice stdata = SharedData.stTradeData._tradeprice[j];			
					if (stdata.iPricePoTential == stTradePrice.iPricePoTential)
					{
						SharedData.stTradeData._tradeprice[j] = stTradePrice;
					}
				}
			}
		}
		//트레이드 수치 초기화
		Defines.STTradeData.TradeProbability stTradeProbability = new Defines.STTradeData.TradeProbability();

		// The probability table is rebuilt from Lua rows the same way, with four columns.
		SharedData.stTradeData._tradeprobability = new List<Defines.STTradeData.TradeProbability>();
		for(int i=1; i<=T3Lua.GetInt("TradeMaterialProbability_count"); i++)
		{
			stTradeProbability.iTRADEMPINDEX = T3Lua.GetInt("TradeMaterialProbability", i, 0);
			stTradeProbability.iMaterialtype = T3Lua.GetInt("TradeMaterialProbability", i, 1);
			stTradeProbability.iAttribute = T3Lua.GetInt("TradeMaterialProbability", i, 2);
			stTradeProbability.iProbability = T3Lua.GetInt("TradeMaterialProbability", i, 3);
			SharedData.stTradeData._tradeprobability.Add(stTradeProbability);
		}
		//수치 데이터
		int iCountProbability = cIn.ReadShort();
		if(iCountProbability != 0)
		{
			for(int i=0; i < iCountProbability; i++)
			{
				stTradeProbability.iTRADEMPINDEX = cIn.ReadInt();
				stTradeProbability.iMaterialtype = cIn.ReadInt();
				stTradeProbability.iAttribute = cIn.ReadInt();
				stTradeProbability.iProbability = cIn.ReadInt();
				// A row is replaced only when both the material type and the attribute match the
				// override.
				for (int j=0; j < SharedData.stTradeData._tradeprobability.Count(); j++)
				{
					Defines.STTradeData.TradeProbability stdata = SharedData.stTradeData._tradeprobability[j];			
					if (stdata.iMaterialtype == stTradeProbability.iMaterialtype)
					{
						Defines.STTradeData.TradeProbability stattrdata = SharedData.stTradeData._tradeprobability[j];	
						if (stattrdata.iAttribute == stTradeProbability.iAttribute)
							{
							SharedData.stTradeData._tradeprobability[j] = stTradeProbability;
							}
					}
				}
			}
		}
		//배너
		if(SharedData._listBanner == null)
		{
			SharedData._listBanner = new List<Defines.STBanner>();
		}
		// Banner data is replaced; the banner count is a short.
		SharedData._listBanner.Clear();
		
		int cnt = cIn.ReadShort();
		for( int i=0; i<cnt; i++ )
		{
			Defines.STBanner stBanner = new Defines.STBanner();
			
			stBanner.iBannerType	= cIn.ReadByte();
			stBanner.iDelayTime 	= cIn.ReadInt();
			string tmpStr 			= cIn.ReadString( cIn.ReadInt() );
			// The string is split on '/', and the third and fourth pieces become the image type
			// and name. Example: "a/b/c/d" gives type "c" and name "d".
			string []strTmp			= tmpStr.Split(new char[]{'/'});
			stBanner.strImageType 	= strTmp[2];
			stBanner.strImageName 	= strTmp[3];
			stBanner.lStartDate 	= cIn.ReadUint();
			stBanner.lEndDate 		= cIn.ReadUint();
			
			SharedData._listBanner.Add( stBanner );
		}
		
		// 출석
		if(SharedData._listFlatInfo == null)
		{
			SharedData._listFlatInfo = new List<Defines.STFlatInfo>();
		}
		SharedData._listFlatInfo.Clear();
		
		// This count is an int, unlike the short counts around it, and iIdx records the entry's
		// position in the list.
		cnt = cIn.ReadInt();
		for( int i=0; i<cnt; i++ )
		{
			Defines.STFlatInfo stFlatInfo = new Defines.STFlatInfo();

			stFlatInfo.iIdx = i;
			stFlatInfo.iItemID = cIn.ReadInt();
			stFlatInfo.iItemEndDate = 0;
			stFlatInfo.sFirstItems = cIn.ReadString( cIn.ReadInt() );
			stFlatInfo.sDailyItems = cIn.ReadString( cIn.ReadInt() );
			// Both strings are lists of "type,value" pairs separated by '|'. Example: "1,100|2,5"
			// gives (1,100) and (2,5). A piece without exactly two parts, such as the single empty
			// piece from an empty string, is skipped.
			string[] firstPair = stFlatInfo.sFirstItems.Split(new char[]{'|'});
			string[] dailyPair = stFlatInfo.sDailyItems.Split(new char[]{'|'});
			
			stFlatInfo.listFirstItem = new List<Defines.STFlatDetail>();
			for (int j = 0; j < firstPair.Length; j++) 
			{
				Defines.STFlatDetail flatDetail = new Defines.STFlatDetail();

				string[] pairTmp = firstPair[j].Split(new char[]{','});
				if( pairTmp.Length == 2 )
				{
					flatDetail.iType 	= int.Parse(pairTmp[0]);
					flatDetail.iValue 	= int.Parse(pairTmp[1]);
					
					stFlatInfo.listFirstItem.Add( flatDetail );
				}
			}
			
			stFlatInfo.listDailyItem = new List<Defines.STFlatDetail>();
			for (int j = 0; j < dailyPair.Length; j++) 
			{
				Defines.STFlatDetail flatDetail = new Defines.STFlatDetail();

				string[] pairTmp = dailyPair[j].Split(new char[]{','});
				if( pairTmp.Length == 2 )
				{
					flatDetail.iType 	= int.Parse(pairTmp[0]);
					flatDetail.iValue 	= int.Parse(pairTmp[1]);
					
					stFlatInfo.listDailyItem.Add( flatDetail );
				}
			}
			
			SharedData._listFlatInfo.Add( stFlatInfo );
		}
		
		// slot notify
		cnt = cIn.ReadShort();
		for( int i=0; i<cnt; i++ )
		{
			int slotID = cIn.ReadShort();
			
			Defines.STInven gs_inven;

			gs_inven = SharedData.listInven.Find(delegate(Defines.STInven element){
				return element.sInvenSlotID == slotID;
			});

			if(gs_inven != null)
			{
				SharedData.listInven.Remove(gs_inven);
			}
		}
		
		// FlatEvent is re-initialised only after the attendance list has been rebuilt.
		if(FlatEvent._this != null)
			FlatEvent._this.Init();
		
		return true;
	}
}
