/*
 * Decodes server responses for another team's profile, billing results, gacha purchases, team
 * renaming, player evaluation, season top records and menu event display, then pushes the results
 * into SharedData and into whichever scene or singleton is alive. Most parsers share the _cIn
 * reader: they reset it with SetBuffer and read fields in a fixed order, so each read must match
 * the server's layout exactly, and nested length-prefixed blocks get their own CIn. Results reach
 * the screens by matching the current scene's name or by null-checking static _this instances, and
 * several handlers just return true. The purchase handlers clear and refill _listResponseBuyItem,
 * update SharedData currencies and the status bar, and then run delRunResponseBuyItems.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class LoginNet : BaseNet
{
	/// <summary>
	/// Builds an STTeamInfo for another team by reading pcBuffers field by field. When lLen is 0
	/// nothing is read, and the freshly constructed struct is forwarded as it is. The read order is
	/// the wire layout, so inserting or dropping one read shifts every later field.
	/// </summary>
	public override bool ResponseOtherTeamInfo2(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers)
	{
		Defines.STTeamInfo stTeamInfo = new Defines.STTeamInfo();
		if(0 != lLen)
		{
			_cIn.SetBuffer(pcBuffers);
			stTeamInfo.iTeamID 			= _cIn.ReadInt();
			stTeamInfo.iUserNumber 		= _cIn.ReadInt();
			// The team name is length-prefixed: an int length is read first and passed to
			// ReadString.
			stTeamInfo.strTeamName 		= _cIn.ReadString(_cIn.ReadInt());
			stTeamInfo.eNationID 		= (Defines.E_NATION)_cIn.ReadShort();
			stTeamInfo.iCityID 			= _cIn.ReadByte();
			stTeamInfo.eGameType 		= (Defines.E_GAMESTYPE)_cIn.ReadInt();
			stTeamInfo.iGameLevel 		= _cIn.ReadInt();
			stTeamInfo.iGameNode 		= _cIn.ReadInt();
			stTeamInfo.iFPoint			= _cIn.ReadInt();
			stTeamInfo.iRealFPonint 	= _cIn.ReadInt();
			int nReal_mpoint 					= _cIn.ReadInt();
			stTeamInfo.iDPoint 			= _cIn.ReadInt();
			stTeamInfo.iMaxPlayerCount 		= _cIn.ReadShort();
			stTeamInfo.iMaxInvenSlotCount 	= _cIn.ReadInt();
			stTeamInfo.iBJ					= _cIn.ReadInt();
			
			// The formation arrives as an int size followed by that many bytes, and
			// AMiscGame.AddTeamFormation decodes them into listFmtFormation.
			int nSizeFormation 		= _cIn.ReadInt();
			byte[] aFormation	 	= _cIn.ReadBytes(nSizeFormation);
			AMiscGame.AddTeamFormation(aFormation, stTeamInfo.listFmtFormation);

			stTeamInfo.iUniform			= _cIn.ReadShort();
			stTeamInfo.iEmblem			= _cIn.ReadShort();
			
			// The list is cleared so it holds only this packet's values, then filled with the
			// three ints read after the count field.
			stTeamInfo.listTeamColor.Clear();
			int nTeamColorSize = _cIn.ReadInt();
			for(int i = 0; i < 3; ++i)
			{
				int nTeamColor = _cIn.ReadInt();
				stTeamInfo.listTeamColor.Add(nTeamColor);
			}
			
			// The player count is a single byte. Each CreatePlayer call consumes one player's
			// record from the same reader, which is passed by ref.
			int nPlayerCount = (int)_cIn.ReadByte();
			for(int i = 0; i < nPlayerCount; ++i)
			{
				stTeamInfo.listPlayer.Add(AMiscGame.CreatePlayer(ref _cIn));
			}

			stTeamInfo.byIsFriend = _cIn.ReadByte();
			
			// Each of the three 24-slot colour tables is filled in six blocks of four bytes,
			// starting at the offsets in aiIndex. One table therefore consumes 24 bytes and the
			// three together 72 bytes, read first table, then second, then third. Example: offset
			// 8 fills slots 8, 9, 10 and 11.
			int[] aiIndex = new int[]{ 0, 4, 8, 12, 16, 20 };
			int[] aiFirstTeamColor	= new int[24];
			int[] aiSecondTeamColor	= new int[24];
			int[] aiThirdTeamColor	= new int[24];
			for(int i = 0; i < aiIndex.Length; ++i)
			{
				ResponseMatchInfoSetTeamColor((int)aiIndex[i], ref aiFirstTeamColor, ref _cIn);
			}
			for(int i = 0; i < aiIndex.Length; ++i)
			{
				ResponseMatchInfoSetTeamColor((int)aiIndex[i], ref aiSecondTeamColor, ref _cIn);
			}
			for(int i = 0; i < aiIndex.Length; ++i)
			{
				ResponseMatchInfoSetTeamColor((int)aiIndex[i], ref aiThirdTeamColor, ref _cIn);
			}

			// Copies all three tables into every player's ability-value arrays. No bytes are read
			// in this loop, so the two bytes after it follow directly after the 72 colour bytes.
			for(int nPlayerIndex = 0; nPlayerIndex < stTeamInfo.listPlayer.Count; ++nPlayerIndex)
			{
				Defines.STPlayer stPlayerInfo = stTeamInfo.listPlayer[nPlayerIndex];
				for(int i = 0; i < aiIndex.Length; ++i)
				{
					ResponseMatchInfoSetAbValueTeamColor((int)aiIndex[i], ref stPlayerInfo, ref aiFirstTeamColor, ref aiSecondTeamColor, ref aiThirdTeamColor, ref _cIn);
				}
			}
			
			stTeamInfo.byRankLineUp 	= _cIn.ReadByte();
			stTeamInfo.byFriendLineUp 	= _cIn.ReadByte();
		}
		
		// The current scene's name picks the receiver, and only the listed scenes get the data.
		// The empty catch swallows any exception from the lookup, the cast or the scene handler,
		// so the SharedData update below still runs.
		try
		{
			if(GetScene().name.CompareTo("SClubInfo") == 0)
			{
				((SClubInfo)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
			}
			else if(GetScene().name.CompareTo("SMatch") == 0)
			{
				((SMatch)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
			}
			else if(GetScene().name.CompareTo("SRank") == 0)
			{
				((SRank)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
			}
			else if(GetScene().name.CompareTo("SDailyRank") == 0)
			{
				((SDailyRank)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
			}
			else if(GetScene().name.CompareTo("SRegular") == 0)
			{
				((SRegular)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
			}
			else if(GetScene().name.CompareTo("SFame") == 0)
			{
				((SFame)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
			}
			else if(GetScene().name.CompareTo("SGlobalHome") == 0)
			{
				((GlobalHome)GetScene()).ResponseOtherTeamInfo(stTeamInfo);
			}
		}
		catch{}
		
		// These lines run even when lLen is 0. The versus record then gets the name held by a new
		// STTeamInfo together with the passed nTeamID.
		SharedData.stVersusRecordInfo.OtherTeamName = stTeamInfo.strTeamName;
		SharedData.stVersusRecordInfo.OtherTeamID = nTeamID;
		return true;
	}
	/// <summary>
	/// Reads four consecutive bytes into aiTeamColor[iIndex] through aiTeamColor[iIndex+3]. iIndex
	/// is a by-value parameter, so advancing it does not affect the caller. iIndex+3 must stay
	/// below the array length, which is 24 here, so the largest start is 20.
	/// </summary>
	private void ResponseMatchInfoSetTeamColor(int iIndex, ref int[] aiTeamColor, ref CIn cIn)
	{
		for(int i = 0; i < 4; ++i)
		{
			aiTeamColor[iIndex] = (int)cIn.ReadByte();
			++iIndex;
		}
	}
	/// <summary>
	/// Copies four slots starting at iIndex from each of the three tables into the same positions
	/// of the player's three arrays. The reader parameter is not used, so no bytes are consumed.
	/// </summary>
	private void ResponseMatchInfoSetAbValueTeamColor(int iIndex, ref Defines.STPlayer stPlayer, 
													  ref int[] aiFirstTeamColor, ref int[] aiSecondTeamColor, ref int[] aiThirdTeamColor, 
													  ref CIn cIn)
	{
		for(int i = 0; i < 4; ++i)
		{
			stPlayer.aiAbValuesFirstTeamColor[iIndex]  = aiFirstTeamColor[iIndex];
			stPlayer.aiAbValuesSecondTeamColor[iIndex] = aiSecondTeamColor[iIndex];
			stPlayer.aiAbValuesThirdTeamColor[iIndex]  = aiThirdTeamColor[iIndex];
			++iIndex;
		}
	}
	/// <summary>
	/// Accepts the charge result and does nothing with any of its values.
	/// </summary>
	public override bool ResponseBillingCharge2(int nStoreItemID, int nAppStoreItemID
		                                                  , int nLenOrderNum, byte[] pszOrderNum
		                                                  , int nLenAcptNo, byte[] pszAcptNo
		                                                  , int nLenAcptEncrypt, byte[] pszAcptEncrypt
		                                                  , int nChargeGoldenBall, int nTotalGoldenBall
		                                                  , int nBonusFund, int nTotalFund
		                                                  , int nBonusDPoint, int nTotalDPoint
		                                                  , int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo)
	{
		return true;
	}
	
	/// <summary>
	/// Returns true without acting on the error code.
	/// </summary>
	public override bool ResponseBillingChargeError2(int enumResult, int nStoreItemID, int nAppStoreItemID)
	{
		return true;
	}
	// 간단 토토
	public override bool ResponseSimpleToTo(int nGamesId, int nScheduleId, int nGamesType, byte byPredictedResult) {
		// Forwards the prediction to MPGame only when its instance exists. AMisc.Progress(false,
		// true) is called afterwards whether or not the forward happened.
		if(null != MPGame._this) {
			MPGame._this.ResponseSimpleToTo(nGamesId, nScheduleId, nGamesType, byPredictedResult);
		}
		
		AMisc.Progress(false, true);
		
		return true;
	}
	/// <summary>
	/// Ignores the reported balances; SharedData is not touched here.
	/// </summary>
	public override bool ResponseProperty(int nGoldenBall, int nRealGoldenBall, int nFund, int nRealFund, int nDPoint, int nSocialPoint) {
		
		return true;
	}
	public override bool ResponseSendPresendToFriend(int nFriendTeamId) {
		
		return true;
	}
	/// <summary>
	/// Both ResponseInviteToFriend overloads acknowledge the packet without reading any argument.
	/// </summary>
	public override bool ResponseInviteToFriend(int nFriendLoginId) {
		return true;
	}
	public override bool ResponseInviteToFriend( int nLenLoginId, byte[] pchLoginId, int nTotalInviteCount ) {
		return true;
	}
	public override bool ResponseListFriend2(int nLenFriendInfo, byte[] pszFriendInfo) {
		return true;
	}
	
	/// <summary>
	/// Reads an int count, then three ints per mission: achievement id, current progress and goal
	/// progress. A count of 0 or less yields an empty list, which is still delivered to
	/// HomeAchievements when that instance is alive.
	/// </summary>
	public override bool ResponseListMissionPreceed(uint lLen, byte[] pcBuffers)
	{
		_cIn.SetBuffer(pcBuffers);
		int count = _cIn.ReadInt();
		List<HomeAchievements.STMissionPreceed> missionList = new List<HomeAchievements.STMissionPreceed>();
		for(int i = 0; i < count; ++i)
		{
			HomeAchievements.STMissionPreceed missionInfo = new HomeAchievements.STMissionPreceed();
			missionInfo._iAchievementID= _cIn.ReadInt();
			missionInfo._icurPreceed = _cIn.ReadInt();
			missionInfo._igoalPreceed = _cIn.ReadInt();
			
			missionList.Add(missionInfo);
		}
		if(null != HomeAchievements._this)
		{
			HomeAchievements._this.ResponseListMissionPreceed(missionList);
		}
		return true;
	}
	public override bool ResponseBillingCheck_2(int nStoreItemID,
	                                                    int nLenAppStoreItemID, byte[] pszAppStoreItemID,
	                                                    int nLenOrderNum, byte[] pszOrderNum)
	{
		return true;
	}
	/// <summary>
	/// Only nStoreItemID and nTotalGoldenBall reach the shop. The catch keeps an exception in the
	/// shop handler from skipping the AMisc.Progress call below.
	/// </summary>
	public override bool ResponseBillingCharge_2(int nStoreItemID,
	                                                     int nLenAppStoreItemID, byte[] pszAppStoreItemID,
	                                                     int nLenOrderNum, byte[] pszOrderNum,
	                                                     int nLenAcptNo, byte[] pszAcptNo,
	                                                     int nLenAcptEncrypt, byte[] pszAcptEncrypt,
	                                                     int nChargeGoldenBall, int nTotalGoldenBall,
	                                                     int nBonusFund, int nTotalFund,
	                                                     int nBonusDPoint, int nTotalDPoint,
	                                                     int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo)
	{
		try
		{
			if(null != SShop._this)
			{
				SShop._this.ResponseBillingCharge(nStoreItemID, nTotalGoldenBall);
			}
		}
		catch{}

		AMisc.Progress(false, true);
		return true;
	}
	public override bool ResponseBillingCharge2_2(int nStoreItemID,
	                                                      int nLenAppStoreItemID, byte[] pszAppStoreItemID,
	                                                      int nLenOrderNum, byte[] pszOrderNum,
	                                                      int nLenAcptNo, byte[] pszAcptNo,
	                                                      int nLenAcptEncrypt, byte[] pszAcptEncrypt,
	                                                      int nChargeGoldenBall, int nTotalGoldenBall,
	                                                      int nBonusFund, int nTotalFund,
	                                                      int nBonusDPoint, int nTotalDPoint,
	                                                      int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo)
	{
		return true;
	}
	/// <summary>
	/// The progress call comes before any parsing, so it happens even if reading the item ID fails.
	/// </summary>
	public override bool ResponseBillingChargeError_2(int enumResult, int nStoreItemID, int nLenAppStoreItemID, byte[] pszAppStoreItemID)
	{
		AMisc.Progress(false, true);
		
		// pszAppStoreItemID holds an int length followed by the string, and the read is driven by
		// that embedded length rather than by nLenAppStoreItemID.
		_cIn.SetBuffer(pszAppStoreItemID);
		string strAppStoreItemID = _cIn.ReadString(_cIn.ReadInt());
		
		// Only the four duplicate or already-processed codes call ConsumeProduct on the store item
		// ID. The other listed codes and any unlisted code leave the product unconsumed. Example:
		// ALREADY_PROCESSED_RECEIPT consumes, BILLING_USER_CANCELED does not.
		switch(enumResult) {
			case (int)Defines.RESULT.BILLING_CHARGEERROR_SERVICETIMEERROR :
				break;
			case (int)Defines.RESULT.BILLING_USER_CANCELED :
				break;
			case (int)Defines.RESULT.DUPLICATE_BILLING :
			case (int)Defines.RESULT.BILLING_CHARGEERROR_REQUESTALREADYPROCESSED :
			case (int)Defines.RESULT.ALREADY_PROCESSED_RECEIPT :
			case (int)Defines.RESULT.ORDER_STATUS_NOT_OPEN :
				InappBilling.Instance.ConsumeProduct(strAppStoreItemID);
				break;
			case (int)Defines.RESULT.BILLING_CHARGEERROR_UNAPPROVEDERROR :
				break;
			case (int)Defines.RESULT.BILLING_MARKET_ERROR :
				break;
		}
		
		// Only the first live receiver in the order SShop, SCard, GlobalHome is told of the error.
		// While the shop exists, the card and home screens are not notified.
		if(null != SShop._this) {
			SShop._this.ResponseBillingChargeError(nStoreItemID, enumResult);
		}
		else if(null != SCard._this) {
			SCard._this.ResponseBillingChargeError(nStoreItemID, enumResult);
		}
		else if(null != GlobalHome._this) {
			GlobalHome._this.ResponseBillingChargeError(nStoreItemID, enumResult);
		}

		return true;
	}
	/// <summary>
	/// Uses the same decoding, consume rule and receiver order as ResponseBillingChargeError_2, but
	/// makes no AMisc.Progress call.
	/// </summary>
	public override bool ResponseBillingChargeError2_2(int enumResult, int nStoreItemID, int nLenAppStoreItemID, byte[] pszAppStoreItemID)
	{
		_cIn.SetBuffer(pszAppStoreItemID);
		string strAppStoreItemID = _cIn.ReadString(_cIn.ReadInt());
		
		switch(enumResult) {
			case (int)Defines.RESULT.BILLING_CHARGEERROR_SERVICETIMEERROR :
				break;
			case (int)Defines.RESULT.BILLING_USER_CANCELED :
				break;
			case (int)Defines.RESULT.DUPLICATE_BILLING :
			case (int)Defines.RESULT.BILLING_CHARGEERROR_REQUESTALREADYPROCESSED :
			case (int)Defines.RESULT.ALREADY_PROCESSED_RECEIPT :
			case (int)Defines.RESULT.ORDER_STATUS_NOT_OPEN :
				InappBilling.Instance.ConsumeProduct(strAppStoreItemID);
				break;
			case (int)Defines.RESULT.BILLING_CHARGEERROR_UNAPPROVEDERROR :
				break;
			case (int)Defines.RESULT.BILLING_MARKET_ERROR :
				break;
		}
		
		if(null != SShop._this) {
			SShop._this.ResponseBillingChargeError(nStoreItemID, enumResult);
		}
		else if(null != SCard._this) {
			SCard._this.ResponseBillingChargeError(nStoreItemID, enumResult);
		}
		else if(null != GlobalHome._this) {
			GlobalHome._this.ResponseBillingChargeError(nStoreItemID, enumResult);
		}
		
		return true;
	}
	
	/// <summary>
	/// Parses a purchase result from pchBuyInfo, queues per-purchase callbacks, refreshes the
	/// currencies and then runs the queue. The packet starts with an int length that is skipped and
	/// a type byte that selects the layout.
	/// </summary>
	public override bool ResponseBuyGachaItem(int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo
											, int nBonusFund, int nTotalFund
											, int nBonusDPoint, int nTotalDPoint
											, int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo
											, int nTotalGoldenBall)
	{
		// Buy Item Process
		_cIn.SetBuffer(pchBuyInfo);
		// Clearing before parsing keeps callbacks queued by an earlier purchase from running again
		// when delRunResponseBuyItems is called at the end.
		_listResponseBuyItem.Clear();
		_cIn.ReadInt();	// 패킷 길이
		short sBuyType = (short)_cIn.ReadByte();
		
		// Each branch must consume exactly its own section of _cIn, because the currency byte and
		// int after the switch are read from wherever the branch stops.
		switch(sBuyType) {
			case (short)Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLOG :
				// Log form: a byte count of entries, each an int length plus that many bytes. Each
				// entry is read with its own CIn, so its contents cannot move the outer reader
				// past the entry's length. Every entry carries its own store item id and type
				// byte, and this branch adds nothing to _listResponseBuyItem itself.
				int nBuyInfoCount = (int)_cIn.ReadByte();
				for(int n = 0; n < nBuyInfoCount; ++n)
				{
					byte[] aBuyInfo = _cIn.ReadBytes(_cIn.ReadInt());
					CIn cIn = new CIn();
					cIn.SetBuffer(aBuyInfo);
					
					int nStoretItemId = cIn.ReadInt();
					short sBuyType2 = (short)cIn.ReadByte();
					SetResponseBuyItem(nStoretItemId, sBuyType2, ref cIn);
				}
				break;
			case (short)Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY :
				// @{
				// @brief	nIndex(대박) 정보
				List<int> listIndex = new List<int>();
				// Lucky layout: a byte count of int indices, then one length-prefixed item block
				// parsed by its own CIn.
				int nIndexCount = (int)_cIn.ReadByte();
				for(int n = 0; n < nIndexCount; ++n)
				{
					listIndex.Add(_cIn.ReadInt());
				}
				// @}
				// Item인 아이템
				byte[] aBuyInfo2 = _cIn.ReadBytes(_cIn.ReadInt());
				CIn cIn2 = new CIn();
				cIn2.SetBuffer(aBuyInfo2);
				
				int nStoretItemId2 = cIn2.ReadInt();
				short sBuyType3 = (short)cIn2.ReadByte();
				// @brief	Delegate 처리 부분
				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY
											, nStoreItemID
											, listIndex
											, nStoretItemId2));
				// The entry queued just above pairs the outer nStoreItemID with the index list and
				// the inner block's store item id. The inner item itself is then processed from
				// cIn2.
				SetResponseBuyItem(nStoretItemId2, sBuyType3, ref cIn2);
				break;
			case (short)Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFREEROULETTE :
				// @{
				// @brief	nIndex(자유형 룰렛) 정보
				List<int> listIndex2 = new List<int>();
				// Free roulette adds an int jackpot number after the index list. Otherwise the
				// layout matches the lucky branch, and its queued entry also carries nJackpotNum.
				int nIndexCount2 = (int)_cIn.ReadByte();
				for(int n = 0; n < nIndexCount2; ++n)
				{
					listIndex2.Add(_cIn.ReadInt());
				}
				int nJackpotNum = _cIn.ReadInt();
				// @}
				// Item인 아이템
				byte[] aBuyInfo3 = _cIn.ReadBytes(_cIn.ReadInt());
				CIn cIn3 = new CIn();
				cIn3.SetBuffer(aBuyInfo3);
				
				int nStoretItemId3 = cIn3.ReadInt();
				short sBuyType4 = (short)cIn3.ReadByte();
				// @brief	Delegate 처리 부분
				_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFREEROULETTE
											, nStoreItemID
											, listIndex2
											, nJackpotNum
											, nStoretItemId3));
				SetResponseBuyItem(nStoretItemId3, sBuyType4, ref cIn3);
				break;
			// Plain roulette reads nothing more, so the currency fields follow the type byte
			// directly.
			case (short)Defines.E_ITEM_RESPONSE_TYPE.BUYITEMROULETTE :
				break;
			default:
				// Any other type is parsed from the outer reader itself, using the outer
				// nStoreItemID and the type byte just read. SetResponseBuyItem must leave _cIn
				// positioned at the currency fields.
				SetResponseBuyItem(nStoreItemID, sBuyType, ref _cIn);
				break;
		}
		
		// The totals from the parameters are applied first, and the currency read next overwrites
		// one of them. Example: a DPOINT byte with count 500 sets iDPoint to 500 in place of
		// nTotalDPoint, while iFPoint keeps nTotalFund.
		SharedData.stTeamInfo.iFPoint = nTotalFund;
		SharedData.stTeamInfo.iDPoint = nTotalDPoint;

		Defines.E_CURRENCY eCurrencyType = (Defines.E_CURRENCY)_cIn.ReadByte();
		int nCurrencyCount = _cIn.ReadInt();
		switch(eCurrencyType) {
			case Defines.E_CURRENCY.GAMEMONEY :
				SharedData.stTeamInfo.iFPoint = nCurrencyCount;
				break;
			case Defines.E_CURRENCY.DPOINT :
				SharedData.stTeamInfo.iDPoint = nCurrencyCount;
				break;
			case Defines.E_CURRENCY.GOLDENBALL :
				SharedData.stTeamInfo.iGPoint = nCurrencyCount;
				break;
			case Defines.E_CURRENCY.SOCIALPOINT :
				SharedData.stTeamInfo.iSocialPoint = nCurrencyCount;
				break;
			// A CASH currency is read and then ignored.
			case Defines.E_CURRENCY.CASH :	// 필요없으나 index 높음.
				break;
		}
		
		// The status bar is refreshed after the currency update, so SharedData already holds the
		// new balances when delRunResponseBuyItems executes the queued entries.
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint,
											   SharedData.stTeamInfo.iFPoint,
											   SharedData.stTeamInfo.iDPoint,
											   SharedData.stTeamInfo.iSocialPoint);
		
		// Run Delegate 처리
		delRunResponseBuyItems();
		
		return true;
	}
	/// <summary>
	/// Uses the same parsing and update sequence as ResponseBuyGachaItem, plus a debug log of the
	/// currency type, the count and the resulting balances before the queued callbacks run.
	/// </summary>
	public override bool ResponseBuyGachaItem2(int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo
		, int nBonusFund, int nTotalFund
		, int nBonusDPoint, int nTotalDPoint
		, int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo
		, int nTotalGoldenBall) 
	{
		// Buy Item Process
		_cIn.SetBuffer(pchBuyInfo);
		_listResponseBuyItem.Clear();
		_cIn.ReadInt();	// 패킷 길이
		short sBuyType = (short)_cIn.ReadByte();
		
		switch(sBuyType) {
		case (short)Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLOG :
			int nBuyInfoCount = (int)_cIn.ReadByte();
			for(int n = 0; n < nBuyInfoCount; ++n)
			{
				byte[] aBuyInfo = _cIn.ReadBytes(_cIn.ReadInt());
				CIn cIn = new CIn();
				cIn.SetBuffer(aBuyInfo);
				
				int nStoretItemId = cIn.ReadInt();
				short sBuyType2 = (short)cIn.ReadByte();
				SetResponseBuyItem(nStoretItemId, sBuyType2, ref cIn);
			}
			break;
		case (short)Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY :
			// @{
			// @brief	nIndex(대박) 정보
			List<int> listIndex = new List<int>();
			int nIndexCount = (int)_cIn.ReadByte();
			for(int n = 0; n < nIndexCount; ++n)
			{
				listIndex.Add(_cIn.ReadInt());
			}
			// @}
			// Item인 아이템
			byte[] aBuyInfo2 = _cIn.ReadBytes(_cIn.ReadInt());
			CIn cIn2 = new CIn();
			cIn2.SetBuffer(aBuyInfo2);
			
			int nStoretItemId2 = cIn2.ReadInt();
			short sBuyType3 = (short)cIn2.ReadByte();
			// @brief	Delegate 처리 부분
			_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMLUCKY
				, nStoreItemID
				, listIndex
				, nStoretItemId2));
			SetResponseBuyItem(nStoretItemId2, sBuyType3, ref cIn2);
			break;
		case (short)Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFREEROULETTE :
			// @{
			// @brief	nIndex(자유형 룰렛) 정보
			List<int> listIndex2 = new List<int>();
			int nIndexCount2 = (int)_cIn.ReadByte();
			for(int n = 0; n < nIndexCount2; ++n)
			{
				listIndex2.Add(_cIn.ReadInt());
			}
			int nJackpotNum = _cIn.ReadInt();
			// @}
			// Item인 아이템
			byte[] aBuyInfo3 = _cIn.ReadBytes(_cIn.ReadInt());
			CIn cIn3 = new CIn();
			cIn3.SetBuffer(aBuyInfo3);
			
			int nStoretItemId3 = cIn3.ReadInt();
			short sBuyType4 = (short)cIn3.ReadByte();
			// @brief	Delegate 처리 부분
			_listResponseBuyItem.Add(new STResponseBuyItems(ResponseBuyItem, Defines.E_ITEM_RESPONSE_TYPE.BUYITEMFREEROULETTE
				, nStoreItemID
				, listIndex2
				, nJackpotNum
				, nStoretItemId3));
			SetResponseBuyItem(nStoretItemId3, sBuyType4, ref cIn3);
			break;
		case (short)Defines.E_ITEM_RESPONSE_TYPE.BUYITEMROULETTE :
			break;
		default:
			SetResponseBuyItem(nStoreItemID, sBuyType, ref _cIn);
			break;
		}
		
		SharedData.stTeamInfo.iFPoint = nTotalFund;
		SharedData.stTeamInfo.iDPoint = nTotalDPoint;
		
		// The same override rule applies: the one currency named by this byte replaces the total
		// set from the parameters just above.
		Defines.E_CURRENCY eCurrencyType = (Defines.E_CURRENCY)_cIn.ReadByte();
		int nCurrencyCount = _cIn.ReadInt();
		switch(eCurrencyType) {
		case Defines.E_CURRENCY.GAMEMONEY :
			SharedData.stTeamInfo.iFPoint = nCurrencyCount;
			break;
		case Defines.E_CURRENCY.DPOINT :
			SharedData.stTeamInfo.iDPoint = nCurrencyCount;
			break;
		case Defines.E_CURRENCY.GOLDENBALL :
			SharedData.stTeamInfo.iGPoint = nCurrencyCount;
			break;
		case Defines.E_CURRENCY.SOCIALPOINT :
			SharedData.stTeamInfo.iSocialPoint = nCurrencyCount;
			break;
		case Defines.E_CURRENCY.CASH :	// 필요없으나 index 높음.
			break;
		}
		
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint,
			SharedData.stTeamInfo.iFPoint,
			SharedData.stTeamInfo.iDPoint,
			SharedData.stTeamInfo.iSocialPoint);
		
		Debug2.Log(">>>> ResponseBuyGachaItem >> " + eCurrencyType + ", " + nCurrencyCount + " : " +
		          SharedData.stTeamInfo.iGPoint + ", " + SharedData.stTeamInfo.iFPoint + ", " +
		          SharedData.stTeamInfo.iDPoint + ", " + SharedData.stTeamInfo.iSocialPoint);

		// Run Delegate 처리
		delRunResponseBuyItems();
		
		return true;
	}
	
	/// <summary>
	/// Handles the rename response. On SUCCESS the buffer starts with a product id short, and only
	/// Change_Team_Name is acted upon; any other result code goes straight to SClubInfo.
	/// </summary>
	public override bool ResponseUpdateTeamName(int lResult, uint lLen, byte[] pcBuffers)
	{
		#region override
		if(lResult == (int)Defines.RESULT.SUCCESS)
		{
			_cIn.SetBuffer(pcBuffers);
			short sProductID = _cIn.ReadShort();
			Debug2.Log(">>>> ResponseUpdateTeamName >> " + sProductID);
			switch(sProductID)
			{
			case (short)Defines.E_ITEM.Change_Team_Name :
				{
					// The rename record is a slot id short, an item count short, then an
					// int-length-prefixed name.
					short sInvenSlotID = _cIn.ReadShort();
					short sItemCount = _cIn.ReadShort();
					int nTeamNameLen = _cIn.ReadInt();
					string rstrTeamName = _cIn.ReadString(nTeamNameLen);
					
					// inven에서 제거
					Defines.STInven stInven = SharedData.listInven.Find(delegate(Defines.STInven element) { return element.sInvenSlotID == sInvenSlotID; } );
					if(stInven != null)
					{
						stInven.sItemCount--;
						if(0 >= stInven.sItemCount)
						{
							SharedData.listInven.Remove(stInven);
						}
					}
					
					// The sItemCount passed to the scene is the server's value, not the locally
					// decremented one.
					try
					{
						if(GetScene().name.CompareTo("SClubInfo") == 0)
						{
							((SClubInfo)GetScene()).ResponseChangeTeamName(sInvenSlotID, sItemCount, rstrTeamName);
						}
					}
					catch{}
				}
				break;
			default:
				break;
			}
		}
		else
		{
			try
			{
				// On failure the result code, cast to short, is passed in the slot-id position,
				// with a count of 0 and a null name.
				if(GetScene().name.CompareTo("SClubInfo") == 0)
				{
					((SClubInfo)GetScene()).ResponseChangeTeamName((short)lResult, 0, null);
				}
			}
			catch{}
		}
		#endregion
		
		return true;
	}
	/// <summary>
	/// Reads an int count and then one byte per ability type. The three totals from the parameters
	/// replace the stored golden ball, fund and D-point balances, while the social point keeps its
	/// value.
	/// </summary>
	public override bool ResponsePlayerEvaluation(long i64PlayerID, int nTotalGoldenBall, int nTotalFund, int nTotalDPoint, int nLenBuff, byte[] pszBuff)
	{
		_cIn.SetBuffer(pszBuff);
		int nAbilityTypeCount = _cIn.ReadInt();
		int[] aAbilityType = new int[(int)nAbilityTypeCount];
		for(int i = 0; i < (int)nAbilityTypeCount; ++i)
		{
			aAbilityType[i] = (int)_cIn.ReadByte();
		}
		
		SharedData.stTeamInfo.iGPoint = nTotalGoldenBall;
		SharedData.stTeamInfo.iFPoint = nTotalFund;
		SharedData.stTeamInfo.iDPoint = nTotalDPoint;
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint,
		                                       SharedData.stTeamInfo.iFPoint,
		                                       SharedData.stTeamInfo.iDPoint,
		                                       SharedData.stTeamInfo.iSocialPoint);

		// SCard refreshes its own display only when it exists, and CardMenuEvaluation then
		// receives the player id and the ability types.
		if(null != SCard._this) {
			SCard._this.SetAsset();
		}
		
		if(null != CardMenuEvaluation._this)
		{
			CardMenuEvaluation._this.ResponsePlayerEvaluation(i64PlayerID, aAbilityType);
		}
		
		return true;
	}
	/// <summary>
	/// The buffer holds an int up-count followed by a byte slot count. Balances and the status bar
	/// are updated as in ResponsePlayerEvaluation before CardMenuEvaluation is told.
	/// </summary>
	public override bool ResponsePlayerEvaluationCheck(long i64PlayerID, int nLenBuff, byte[] pszBuff, int nTotalGoldenBall, int nTotalFund, int nTotalDPoint)
	{
		_cIn.SetBuffer(pszBuff);
		int nUpCount = _cIn.ReadInt();
		int nSlotCount = _cIn.ReadByte();
		
		SharedData.stTeamInfo.iGPoint = nTotalGoldenBall;
		SharedData.stTeamInfo.iFPoint = nTotalFund;
		SharedData.stTeamInfo.iDPoint = nTotalDPoint;
		SMainMenu._this._scrStatusBar.SetAsset(SharedData.stTeamInfo.iGPoint,
		                                       SharedData.stTeamInfo.iFPoint,
		                                       SharedData.stTeamInfo.iDPoint,
		                                       SharedData.stTeamInfo.iSocialPoint);
		
		if(null != SCard._this) {
			SCard._this.SetAsset();
		}
		
		if(null != CardMenuEvaluation._this)
		{
			CardMenuEvaluation._this.ResponsePlayerEvaluationCheck(i64PlayerID, nUpCount, nSlotCount);
		}
		
		return true;		
	}
	
	
	/// <summary>
	/// Reads a short count of match records. Each record holds the games id and type, then two team
	/// sides at index 0 and 1 in identical layout.
	/// </summary>
	public override bool ResponseCupSeasonTopRecord(uint lLen, byte[] pcBuffers)
	{
		_cIn.SetBuffer(pcBuffers);

			int nCount = _cIn.ReadShort();
			
			List<Defines.STTopRecord> listInfo = new List<Defines.STTopRecord>();
			
			for(int i = 0; i < nCount; ++i)
			{
				Defines.STTopRecord stInfo = new Defines.STTopRecord();
				
				stInfo.iGAMESID 	= _cIn.ReadInt();
				stInfo.iGAMESTYPE 	= _cIn.ReadInt();
				
				stInfo.aiUSERNUM[0] 	= _cIn.ReadInt();
				stInfo.aiNATIONID[0] 	= _cIn.ReadShort();
				stInfo.aiTEAMID[0] 		= _cIn.ReadInt();
				stInfo.aiTEAMTYPE[0] 	= _cIn.ReadInt();
				stInfo.astrTEAMNAME[0] 	= _cIn.ReadString(_cIn.ReadInt());
				stInfo.aiEmblem[0]		= _cIn.ReadShort();
				
				stInfo.aiUSERNUM[1] 	= _cIn.ReadInt();
				stInfo.aiNATIONID[1] 	= _cIn.ReadShort();
				stInfo.aiTEAMID[1] 		= _cIn.ReadInt();
				stInfo.aiTEAMTYPE[1] 	= _cIn.ReadInt();
				stInfo.astrTEAMNAME[1] 	= _cIn.ReadString(_cIn.ReadInt());
				stInfo.aiEmblem[1]		= _cIn.ReadShort();
				
				// Time, goals and extra goals are present only when the state is END or AGGREGATE.
				// For any other state they keep the values of a new STTopRecord, and the next
				// record starts right after the state byte.
				stInfo.iGAMESTATE 	= _cIn.ReadByte();
				if((byte)Defines.E_GAMESSTATE.END == stInfo.iGAMESTATE || (byte)Defines.E_GAMESSTATE.AGGREGATE == stInfo.iGAMESTATE)
				{
					stInfo.iTime 		= _cIn.ReadInt();
					stInfo.aiGOAL[0] 	= _cIn.ReadByte();
					stInfo.aiGOAL[1] 	= _cIn.ReadByte();
					stInfo.aiEXTRAGOAL[0] = _cIn.ReadByte();
					stInfo.aiEXTRAGOAL[1] = _cIn.ReadByte();
				}
				
				listInfo.Add(stInfo);
			}
			
			// The list is built even when SFame has no instance, and is then dropped.
			if(null != SFame._this)
			{
				SFame._this.ResponseCupTopRecord(listInfo);
			}
		
		return true;
	}
	/// <summary>
	/// Same layout as the cup records, except for an extra int games level after the games type.
	/// The list goes to SFame.ResponseRankTopRecord.
	/// </summary>
	public override bool ResponseRankingSeasonTopRecord(uint lLen, byte[] pcBuffers)
	{
		_cIn.SetBuffer(pcBuffers);
		
			int nCount = _cIn.ReadShort();
			
			List<Defines.STTopRecord> listInfo = new List<Defines.STTopRecord>();
			
			for(int i = 0; i < nCount; ++i)
			{
				Defines.STTopRecord stInfo = new Defines.STTopRecord();
				
				stInfo.iGAMESID 	= _cIn.ReadInt();
				stInfo.iGAMESTYPE 	= _cIn.ReadInt();
				stInfo.iGAMESLEVEL 	= _cIn.ReadInt();
				
				stInfo.aiUSERNUM[0] 	= _cIn.ReadInt();
				stInfo.aiNATIONID[0] 	= _cIn.ReadShort();
				stInfo.aiTEAMID[0] 		= _cIn.ReadInt();
				stInfo.aiTEAMTYPE[0] 	= _cIn.ReadInt();
				stInfo.astrTEAMNAME[0] 	= _cIn.ReadString(_cIn.ReadInt());
				stInfo.aiEmblem[0]		= _cIn.ReadShort();
				
				stInfo.aiUSERNUM[1] 	= _cIn.ReadInt();
				stInfo.aiNATIONID[1] 	= _cIn.ReadShort();
				stInfo.aiTEAMID[1] 		= _cIn.ReadInt();
				stInfo.aiTEAMTYPE[1] 	= _cIn.ReadInt();
				stInfo.astrTEAMNAME[1] 	= _cIn.ReadString(_cIn.ReadInt());
				stInfo.aiEmblem[1]		= _cIn.ReadShort();
				
				stInfo.iGAMESTATE 	= _cIn.ReadByte();
				if((byte)Defines.E_GAMESSTATE.END == stInfo.iGAMESTATE || (byte)Defines.E_GAMESSTATE.AGGREGATE == stInfo.iGAMESTATE)
				{
					stInfo.iTime 		= _cIn.ReadInt();
					stInfo.aiGOAL[0] 	= _cIn.ReadByte();
					stInfo.aiGOAL[1] 	= _cIn.ReadByte();
					stInfo.aiEXTRAGOAL[0] = _cIn.ReadByte();
					stInfo.aiEXTRAGOAL[1] = _cIn.ReadByte();
				}
				
				listInfo.Add(stInfo);
			}
			
			if(null != SFame._this)
			{
				SFame._this.ResponseRankTopRecord(listInfo);
			}
		
		return true;
	}
	/// <summary>
	/// An empty buffer returns false and leaves any existing display table untouched.
	/// </summary>
	public override bool NotifyMenuDisplayInfo(int nLenBuff, byte[] pszBuff) {
		if(0 == nLenBuff) {
			return false;
		}
		
		_cIn.SetBuffer(pszBuff);
		
		// The table is created on first use and cleared on every non-empty notification, so it
		// holds only the entries of the latest packet.
		if(null == SharedData._dicEventDisplay) {
			SharedData._dicEventDisplay = new Dictionary<int, Defines.STEventDisplay>();
		}
		SharedData._dicEventDisplay.Clear();
		
		// Each entry is a scene id int, a display type byte, a start int and a finish int, keyed
		// by scene id. Dictionary.Add throws on a repeated scene id, which ends the parse and
		// keeps the entries read so far.
		short sCount = _cIn.ReadShort();
		for(int n = 0; n < sCount; ++n) 
		{
			Defines.STEventDisplay stEventDisplay = new Defines.STEventDisplay();
			
			stEventDisplay.iSceneId = _cIn.ReadInt();
			stEventDisplay.byDisplayType = _cIn.ReadByte();
			stEventDisplay.iStartDate = _cIn.ReadInt();
			stEventDisplay.iFinishDate = _cIn.ReadInt();
			
			SharedData._dicEventDisplay.Add(stEventDisplay.iSceneId, stEventDisplay);
		}
		
		return true;
	}
}
