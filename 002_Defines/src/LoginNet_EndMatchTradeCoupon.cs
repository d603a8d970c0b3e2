/*
 * Turns server reply buffers into game data for the login connection. Each handler loads its byte
 * array into the shared reader _cIn and reads fields in a fixed order. It builds structures,
 * stores some in SharedData or EventImage, and passes the result to whichever screen or popup
 * singleton is currently non-null. Because every handler shares one reader, each must call
 * SetBuffer before reading. Every read must match the sender's field order and width, or all later
 * fields shift. The class also holds market, user-type and OS codes, two sort comparers, and a
 * holder that stores a callback with its arguments for a later call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Defines;

//-------------------------------------------------------------------------------------------------------
public partial class LoginNet : BaseNet
//-------------------------------------------------------------------------------------------------------
{
    public enum E_MARKET
    {
        /// <summary>
        /// Market values reuse the OS codes, so ANDROID is 29 and IOS is 30.
        /// </summary>
        ANDROID = (int)E_OS.ANDROID,
        IOS = (int)E_OS.IOS,
    }

    public enum E_USERTYPE
    {
        GUEST = 4,
        LOGIN = 5,
        GOOGLE = 6,
        TEST = 100,
        ALL = 99,
    }

    public enum E_OS
    {
        ANDROID = 29,
        IOS = 30
    }

	/// <summary>
	/// A nonzero lResult returns false before any parsing. Teams come from pszAiTeamList, and clear
	/// flags come from pszWcInfo as a bit set indexed by each team's challenge index.
	/// </summary>
	public override bool ResponseWcTeamInfo(int lResult, int nNation, int nLenAiTeamList, byte [] pszAiTeamList, int nLenWcInfo, byte [] pszWcInfo )
	{
		if( lResult != 0 ) 
			return false;

		_cIn.SetBuffer( pszAiTeamList);

		// The total count differs from the received count, which is how many entries actually
		// follow in this buffer.
		int nTotalTeamCnt = _cIn.ReadInt();
		int nReceiveTeamCnt = _cIn.ReadInt();

		List<STWCTeamInfo> listWCTeamInfo = new List<STWCTeamInfo>();

		for( int i = 0; i < nReceiveTeamCnt ; i ++ )
		{
			STWCTeamInfo info = new STWCTeamInfo();
			info.iTeamId		=  _cIn.ReadInt();
			info.iUserNum		=  _cIn.ReadInt();
	
			// Team names are length-prefixed: an int byte count, then the string bytes.
			int nLen			= _cIn.ReadInt(); // 팀네임
			info.strTeamName	= _cIn.ReadString(nLen);

			info.sEmblem		= _cIn.ReadShort();
			info.sUniform		= _cIn.ReadShort();

			info.iTeamtype		= _cIn.ReadInt();
			info.iChallengeIndex= _cIn.ReadInt();		//8월 웹사인 연동 추가
			info.iContinent		= _cIn.ReadInt();
			info.iNation		= _cIn.ReadInt();
			info.iLevel			= _cIn.ReadInt();
			info.iItemID		= _cIn.ReadInt();
			info.sFund			= _cIn.ReadShort();
			info.sDPPoint		= _cIn.ReadShort();
			
			listWCTeamInfo.Add( info );
		}
			

		//클리어 정보
		BitArray flags = new BitArray ( pszWcInfo );
		for( int i =0 ; i < listWCTeamInfo.Count ; i++ )
		{
			int nChallengeIndex = listWCTeamInfo[i].iChallengeIndex;
			// BitArray built from bytes takes the low bit of byte 0 as index 0, so challenge index
			// 9 is bit 1 of byte 1. Indexes outside the bit range count as not cleared instead of
			// throwing.
			listWCTeamInfo[i].bClearInfo = nChallengeIndex >= 0 && nChallengeIndex < flags.Count && flags[nChallengeIndex];
		}

		// These two shorts follow the last team entry in the team-list buffer and are read from
		// there, not from pszWcInfo.
		int nTotalSeasonID			= _cIn.ReadShort();
		int nTotalAchievementNum	= _cIn.ReadShort();

		if( SChallengeNation._this != null) {
			// The total count is passed along with the received list, so the screen knows the full
			// size even when fewer teams arrive.
			SChallengeNation._this.ResponseWcTeamInfo( nTotalTeamCnt, listWCTeamInfo );
		}

		return true;
	}

	//-------------------------------------------------------------------------------------------------------
	public override bool NotifyEndMatch2(int nGamesId, int nScheduleId, int nLenBuff, byte[] pszBuff)
	//-------------------------------------------------------------------------------------------------------
	{
		// An empty buffer only shows a three-second error toast and stops before any parsing.
		if(nLenBuff == 0) {
			BaseScene.Toast("ERROR : NotifyEndMatch2 Length = "+nLenBuff, 3);
			return false;
		}

		_cIn.SetBuffer( pszBuff );

		STLeagueMatch stLeagueMatch = new STLeagueMatch();

		// The two teams are read interleaved: base data for both, then colours for both, then the
		// second block for both. This order must match the sender.
		stLeagueMatch.stTeam1.Set( ref _cIn );
		stLeagueMatch.stTeam2.Set( ref _cIn );

		stLeagueMatch.stTeam1.SetTeamColor( ref _cIn );
		stLeagueMatch.stTeam2.SetTeamColor( ref _cIn );

		stLeagueMatch.stTeam1.Set2( ref _cIn );
		stLeagueMatch.stTeam2.Set2( ref _cIn );

		// Goal counts are single bytes, so at most 255 entries each.
		int nGoalCount = _cIn.ReadByte();
		for ( int i = 0; i < nGoalCount; i++ )
		{
			stLeagueMatch.listGoal.Add( new STLeagueMatch.STLeagueMatchGoal( ref _cIn ) );
		}

		int nExtraGoalCount = _cIn.ReadByte();
		for ( int i = 0; i < nExtraGoalCount; i++)
		{
			stLeagueMatch.listExtraGoal.Add( new STLeagueMatch.STLeagueMatchExtraGoal( ref _cIn ) );

			// Only extra goals flagged 1 add to the penalty tally. Any team id that is not team
			// 1's is credited to team 2.
			if ( stLeagueMatch.listExtraGoal[i].byISGOAL == 1 )
			{
				if ( stLeagueMatch.stTeam1.iTeamID == stLeagueMatch.listExtraGoal[i].iTEAMID )
				{
					stLeagueMatch.stTeam1.iGoalPK ++;
				} else {
					stLeagueMatch.stTeam2.iGoalPK ++;
				}
			}
		}

		// Maps player id to licence number so goal entries can be named once all players are read.
		// Dictionary.Add throws on a duplicate player id.
		Dictionary<ulong, int> dicPlayerLicense = new Dictionary<ulong, int>();

		STLeagueMatch.STMatchPlayer matchPlayerMan1 = null;
		STLeagueMatch.STMatchPlayer matchPlayerMan2 = null;

		int nPlayerCount = _cIn.ReadByte();
		for ( int i = 0; i < nPlayerCount; ++i )
		{
			STPlayer stPlayer = new STPlayer();
			stPlayer.iTeamID = _cIn.ReadInt();
			stPlayer.iLicenseNumber = _cIn.ReadInt();
			stPlayer.ui64PlayerID = _cIn.ReadUint64();
			int nFormation = _cIn.ReadShort();
			// One formation value is applied to all three lineups.
			stPlayer.SetTeamFormation( E_LINEUP.FIRST, nFormation );
			stPlayer.SetTeamFormation( E_LINEUP.SECOND, nFormation );
			stPlayer.SetTeamFormation( E_LINEUP.THIRD, nFormation );
			stPlayer.eBestPosAbType = (E_PLAYER_POS_AB)_cIn.ReadByte();
			stPlayer.iCostLevel = _cIn.ReadByte();
			stPlayer.iMaxCostLevel = _cIn.ReadByte();
			stPlayer.iAge = _cIn.ReadByte();
			stPlayer.iHeight = _cIn.ReadByte();
			stPlayer.iWeight = _cIn.ReadByte();

			stPlayer.ePlayerNationID = (E_NATION)_cIn.ReadShort();
			stPlayer.byPlayingClubID = _cIn.ReadByte();
			stPlayer.ePlayerCardGrade = (E_CARDGRADE) _cIn.ReadByte();

			stPlayer.iNationality = _cIn.ReadShort();
			stPlayer.iResID = _cIn.ReadInt();

			dicPlayerLicense.Add( stPlayer.ui64PlayerID, stPlayer.iLicenseNumber );

			int[] aiEnChantAddStat4 = new int[24];

			AMiscGame.SetPlayerStat( stPlayer.eBestPosAbType, ref stPlayer.aiAbValues, ref _cIn);
			AMiscGame.SetPlayerPosition( ref stPlayer.afPosAbValues, ref _cIn );
			AMiscGame.SetPlayerStat( stPlayer.eBestPosAbType, ref stPlayer.aiAbValuesEnchant, ref _cIn);
			// 인챈트 레벨
			//	앞에 4개(능력치 인챈트 레벨) 더한 값
			stPlayer.iEnchantLevel = stPlayer.aiAbValuesEnchant[0] + stPlayer.aiAbValuesEnchant[1] + stPlayer.aiAbValuesEnchant[2] + stPlayer.aiAbValuesEnchant[3];

			// These 40 bytes are read only to advance the reader past them.
			byte[] byEnchantParamNotUse = _cIn.ReadBytes( 20 );	// 현재 식에서 사용하지 않는 값 byEnchantParam

			byte[] byEnchantAvgRateNotUse = _cIn.ReadBytes( 20 );	// 현재 식에서 사용하지 않는 값 byEnchantAvgRate

			AMiscGame.SetPlayerStat( stPlayer.eBestPosAbType, ref aiEnChantAddStat4, ref _cIn);
			// 최종 인챈트 적용 능력치
			for ( int j = 0; j < 24; ++j )
			{
				stPlayer.aiAbValuesEnchant[j] += aiEnChantAddStat4[j];
			}

			//체험평가
			int nCountNotUse = _cIn.ReadInt(); // 개수 20
			// Every announced byte is read, even beyond the array's length, so the reader stays
			// aligned for the next field.
			for ( int j = 0; j < nCountNotUse; j++ )
			{
				if ( j < stPlayer.aiEvaluation.Length )
					stPlayer.aiEvaluation[j] = _cIn.ReadByte();
				else
					_cIn.ReadByte();
			}

			AMiscGame.SetPlayerStat( stPlayer.eBestPosAbType, ref stPlayer.aiAbValuesBuff, ref _cIn );

			STLeagueMatch.STMatchPlayer matchPlayer = new STLeagueMatch.STMatchPlayer();
			matchPlayer.Parser( ref _cIn );
			matchPlayer.stPlayer = stPlayer;
			matchPlayer.iTeamID = stPlayer.iTeamID;
			matchPlayer.uiPlayerID = stPlayer.ui64PlayerID;

			// The player's health is taken from the match condition just parsed.
			stPlayer.iHealth = matchPlayer.sCondition;

			if ( stLeagueMatch.stTeam1.iTeamID == matchPlayer.iTeamID )
			{
				if ( matchPlayerMan1 == null ) matchPlayerMan1 = matchPlayer;
				// Using <= means that on equal points the later player in the buffer becomes the
				// team's best.
				if ( matchPlayerMan1.fPoint <= matchPlayer.fPoint ) matchPlayerMan1 = matchPlayer;
				stLeagueMatch.listMatchPlayer1.Add( matchPlayer );
			}
			else {
				if ( matchPlayerMan2 == null ) matchPlayerMan2 = matchPlayer;
				if ( matchPlayerMan2.fPoint <= matchPlayer.fPoint ) matchPlayerMan2 = matchPlayer;
				stLeagueMatch.listMatchPlayer2.Add( matchPlayer );
			}
		}

		// Man of the match goes only when both teams have players. The winning side's best player
		// gets it. In a draw, the higher point total wins, and equal points go to team 2. For
		// example, a 2-1 result flags team 1's best, whatever the points.
		if ( matchPlayerMan1 != null && matchPlayerMan2 != null )
		{
			if(stLeagueMatch.stTeam1.byGOAL > stLeagueMatch.stTeam2.byGOAL )
			{
				matchPlayerMan1.bMom = true;
			}
			else if(stLeagueMatch.stTeam1.byGOAL < stLeagueMatch.stTeam2.byGOAL )
			{
				matchPlayerMan2.bMom = true;
			}
			else if(matchPlayerMan1.fPoint > matchPlayerMan2.fPoint )
			{
				matchPlayerMan1.bMom = true;
			}
			else
			{
				matchPlayerMan2.bMom = true;
			}
		}

		// Names are set only after the player loop, because the licence map is complete only then.
		for ( int i = 0; i < stLeagueMatch.listGoal.Count; i++ )
		{
			stLeagueMatch.listGoal[i].SetName( dicPlayerLicense );
		}
		for ( int i = 0; i < stLeagueMatch.listExtraGoal.Count; i++ )
		{
			stLeagueMatch.listExtraGoal[i].SetName( dicPlayerLicense );
		}

		stLeagueMatch.iReward1 = _cIn.ReadByte();

		stLeagueMatch.iReward2 = _cIn.ReadByte();

		stLeagueMatch.stTeam1.iUserNumber = _cIn.ReadInt();
		stLeagueMatch.stTeam2.iUserNumber = _cIn.ReadInt();

		stLeagueMatch.stTeam1.iEmblem = _cIn.ReadShort();
		stLeagueMatch.stTeam2.iEmblem = _cIn.ReadShort();

		// 시즌번호
		int iSeasonYear = _cIn.ReadInt();
		// 주차
		int iSeasonWeek = _cIn.ReadInt();

		// If this game and schedule are not in the cached schedule list, a fresh league schedule
		// is requested from the cache service. The result is still delivered below.
		STSchedule stSchedule = SharedData.listSchedule.Find((STSchedule element) => {
			return element.iGameID == nGamesId && element.iScheduleID == nScheduleId;
		});

		if (stSchedule == null) {
			BaseScene._loginNet._kProxyCache.RequestLeagueSchedule2( E_SERVICE.CACHE );
		}

		// Any exception thrown by the match scene is swallowed, so the handler still returns true.
		try {
			if ( null != SMatch._this ) {
				SMatch._this.NotifyEndMatch( nGamesId, nScheduleId, stLeagueMatch );
			}
		} catch {
		}
		return true;
	}

	//-------------------------------------------------------------------------------------------------------
	public override bool ResponseTrade(int lSize, byte [] pcBuffers)
	//-------------------------------------------------------------------------------------------------------
	{
		// A zero size returns false without touching the reader.
		if(lSize == 0) return false;
		
		_cIn.SetBuffer( pcBuffers);

		// 트레이드(드래프트) 로직에서는 반드시 일반리그 플레이어의 licenseID가 미리 설정돼있어야 한다.
		STPlayer stPlayer = AMiscGame.CreatePlayer( ref _cIn );

		// The term day and remaining time are read so that the two point values after them are
		// read at the right offset.
		int nTermDay = _cIn.ReadInt();
		int nRemainTime = _cIn.ReadInt();
		// Team points are updated in SharedData before the trade screen is notified, so the screen
		// sees the new values.
		SharedData.stTeamInfo.iFPoint = _cIn.ReadInt();
		SharedData.stTeamInfo.iDPoint = _cIn.ReadInt();

		if(InTrade._this != null) {
			InTrade._this.ResponseTradeCard(stPlayer, 0, 0);
		}
		
		return true;
	}
	//-------------------------------------------------------------------------------------------------------
	public override bool ResponseRankingRecordInfo(int lSize, byte [] pcBuffers)
	//-------------------------------------------------------------------------------------------------------
	{
		if(lSize == 0) return false;
		
		_cIn.SetBuffer( pcBuffers);

		// The totals are ints, while the rate and average fields below are single bytes limited to
		// 0–255.
		int total = _cIn.ReadInt();
		int win = _cIn.ReadInt();
		int draw = _cIn.ReadInt();
		int lose = _cIn.ReadInt();

		int winningPoint = _cIn.ReadByte();
		int getScore = _cIn.ReadByte();
		int loseScore = _cIn.ReadByte();
		int usefulShoot = _cIn.ReadByte();
		int passSuccess = _cIn.ReadByte();
		int avrTrapping = _cIn.ReadByte();
		
		Dictionary<PopStatisticsRecord.FONT_TEXT, int> dicVersusRecordInfo = new Dictionary<PopStatisticsRecord.FONT_TEXT, int>();

		dicVersusRecordInfo.Add(PopStatisticsRecord.FONT_TEXT.TOTAL		, total);
		dicVersusRecordInfo.Add(PopStatisticsRecord.FONT_TEXT.WIN		, win);
		dicVersusRecordInfo.Add(PopStatisticsRecord.FONT_TEXT.DRAW		, draw);
		dicVersusRecordInfo.Add(PopStatisticsRecord.FONT_TEXT.LOSE		, lose);
		dicVersusRecordInfo.Add(PopStatisticsRecord.FONT_TEXT.RATIO_WIN	, winningPoint);
		dicVersusRecordInfo.Add(PopStatisticsRecord.FONT_TEXT.GET_SCORE	, getScore);
		dicVersusRecordInfo.Add(PopStatisticsRecord.FONT_TEXT.LOSE_SCORE, loseScore);
		dicVersusRecordInfo.Add(PopStatisticsRecord.FONT_TEXT.USEF_SHOOT, usefulShoot);
		dicVersusRecordInfo.Add(PopStatisticsRecord.FONT_TEXT.PASS_SUC	, passSuccess);
		dicVersusRecordInfo.Add(PopStatisticsRecord.FONT_TEXT.AVR_TRAPPING, avrTrapping);


		// The whole dictionary replaces the stored one, and the popup is shown only if its owner
		// scene exists.
		SharedData.stVersusRecordInfo.TotalInfo = dicVersusRecordInfo;

		if(MP2._this != null)
		{
			MP2._this.ShowPopStatisticsRecord();
		}
		
		return true;
	}

	// -------------------------------------------------------------------------------------------------------
	public override bool ResponseChangeLineUp(int nResult, byte byLineUp)
	// -------------------------------------------------------------------------------------------------------
	{
		if ( null != SSchedule._this ) { // 해결 사항
			SSchedule._this.ResponseChangeLineUp(nResult, byLineUp);
		}

		return true;
	}
	
    //-------------------------------------------------------------------------------------------------------
    public override bool ResponseLineUpCheck(byte byLineUp)
    //-------------------------------------------------------------------------------------------------------
    {
		if( SSquad._this != null ) {	// 해결 사항
			SSquad._this.ResponseLineUpCheck(byLineUp);
		}
        
		return true;
    }

	//-------------------------------------------------------------------------------------------------------
	public override bool ResponseCoupon(int nLenCouponNumber, byte[] pszCouponNumber, int nResult)
	//-------------------------------------------------------------------------------------------------------
	{
		// Encoding.Default depends on the platform's default encoding. The decoded number is used
		// only in the log, and only the result code goes to the popup.
		string strCouponNumber = Encoding.Default.GetString( pszCouponNumber );
		Debug2.Log( ">>>> LoginNet.ResponseCoupon >> " + strCouponNumber + ", " + nResult );

		if ( null != PopupCoupon._this ) {
			PopupCoupon._this.ResponseCoupon( nResult );
		}

		return true;
	}

	//-------------------------------------------------------------------------------------------------------
	public override bool NotifyPromotionInfo(int nLenBuff, byte[] pszBuff)
	//-------------------------------------------------------------------------------------------------------
	{
		// An empty buffer returns before the clear, so the previous event list stays.
		if(nLenBuff == 0) return false;

		_cIn.SetBuffer( pszBuff );

		// Clearing first means the list holds only the latest notification's events, and it stays
		// empty when none match.
		EventImage._listEvent.Clear();

		int nEventCount = _cIn.ReadShort();
		for ( int i = 0; i < nEventCount; i++ )
		{
			STEvent stEvent = new STEvent();
			stEvent.iLanguageID = _cIn.ReadInt();
			stEvent.iPromotionID = _cIn.ReadByte();

			int nLen = _cIn.ReadInt();
			stEvent.strPromotionTitle = _cIn.ReadString(nLen);
			nLen = _cIn.ReadInt();
			stEvent.strPromotionImgUrl = _cIn.ReadString(nLen);
			nLen = _cIn.ReadInt();
			stEvent.strPromotionUrl = _cIn.ReadString(nLen);

			// 현재 언어와 같은 이벤트만 추가
			bool bAdd = false;
			// The language id is treated as a Unity SystemLanguage value. Only these seven
			// languages can match, and any other id is dropped.
			switch ( (SystemLanguage)stEvent.iLanguageID )
			{
			case SystemLanguage.English:
				bAdd = SharedData.GetCurrLanguage() == LanguageType.ENG;
				break;
			case SystemLanguage.Korean:
				bAdd = SharedData.GetCurrLanguage() == LanguageType.KOR;
				break;
			case SystemLanguage.German:
				bAdd = SharedData.GetCurrLanguage() == LanguageType.DEU;
				break;
			case SystemLanguage.French:
				bAdd = SharedData.GetCurrLanguage() == LanguageType.FRA;
				break;
			case SystemLanguage.Italian:
				bAdd = SharedData.GetCurrLanguage() == LanguageType.ITA;
				break;
			case SystemLanguage.Turkish:
				bAdd = SharedData.GetCurrLanguage() == LanguageType.TUR;
				break;
			case SystemLanguage.Russian:
				bAdd = SharedData.GetCurrLanguage() == LanguageType.RUS;
				break;
			default:
				bAdd = false;
				break;
			}

			if ( bAdd ) {
				EventImage._listEvent.Add( stEvent );
			}
		}

		return true;
	}
	

	/// <summary>
	/// Sorts league rows in descending order: points first, then goal difference, then goals
	/// scored. Weights of 100, 10 and 1 keep any points difference ahead of the others, since 100
	/// is larger than the 11 the lower keys can add up to. For example, with equal points and goal
	/// difference 5 against 3, the result is -10, so a sorts before b. Rows equal on all three give
	/// 0.
	/// </summary>
	public class sortRank : IComparer<STLeagueTable>
	{
		public int Compare(STLeagueTable a, STLeagueTable b)
		{
			int result = 0;
			if (a.sPts < b.sPts)		result = 100;
			else if (a.sPts > b.sPts)	result = -100;

			if (a.sGD < b.sGD)		result += 10;
			else if (a.sGD > b.sGD)	result += -10;

			if (a.sGoals < b.sGoals)	result += 1;
			else if (a.sGoals > b.sGoals)	result += -1;

			return result;
		}
	}

	/// <summary>
	/// Sorts history newest first: by season year, then by week within the same year. Equal year
	/// and week give 0.
	/// </summary>
	public class sortHistory : IComparer<STTeamHistory>
	{
		public int Compare(STTeamHistory a, STTeamHistory b)
		{
			int result = 0;
			if (a.sSeasonYear < b.sSeasonYear)	result = 100;
			else if (a.sSeasonYear > b.sSeasonYear)	result = -100;

			if (a.sSeasonWeek < b.sSeasonWeek)	result += 10;
			else if (a.sSeasonWeek > b.sSeasonWeek)	result += -10;

			return result;
		}
	}

    //-------------------------------------------------------------------------------------------------------
	private class STResponseBuyItems
	//-------------------------------------------------------------------------------------------------------
	{
		public DelegateResponseBuyItems _delResponseBuyItems;
		public List<object> _listParam;

		/// <summary>
		/// The params arguments are copied into a list in order. Passing none gives an empty list.
		/// </summary>
		public STResponseBuyItems(DelegateResponseBuyItems delResponseBuyItems, params object[] obj)
		{
			_delResponseBuyItems = delResponseBuyItems;

			_listParam = new List<object>();
			for (int i = 0; i < obj.Length; i++) {
				_listParam.Add(obj[i]);
			}
		}
		
		public void Response()
		{
			// The callback receives the whole stored list, not the separate arguments.
			_delResponseBuyItems(_listParam);
		}
		
	}

	//-------------------------------------------------------------------------------------------------------
	public delegate bool	DelegateRunResponseBuyItems();
	/// <summary>
	/// Callback signature used by STResponseBuyItems. It takes the packed argument list.
	/// </summary>
	private delegate void	DelegateResponseBuyItems( List<object> listParam );
	//-------------------------------------------------------------------------------------------------------
}
