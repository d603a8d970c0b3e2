/*
 * Acts as the common base for a client network handler: it frames and sends outgoing packets
 * through a ClientSocket, keeps the current scene under a lock, and declares a long list of
 * virtual response and notify callbacks. Outgoing data goes through Send, which writes a header
 * word, a protocol id and the payload into the socket's cOut buffer, sends the buffered bytes as
 * one array, then resets the buffer. Every callback in the base does nothing and returns true, so
 * a subclass overrides only the messages it cares about. The scene is read and written only
 * through SetScene and GetScene, which share one lock object.
 */
using UnityEngine;

/// <summary>
/// Abstract with a protected constructor, so it is only usable through a subclass that supplies the
/// callback overrides it needs.
/// </summary>
public abstract class BaseNet
{
	/// <summary>
	/// Current scene; read and written only inside lock(_lock) so a setter and a getter on
	/// different threads see a whole assignment.
	/// </summary>
	BaseScene _scene = null;

	/// <summary>
	/// Public so the owner can attach or replace the socket; while it is null or disconnected, Send
	/// refuses to send and returns false.
	/// </summary>
	public ClientSocket		_socket = null;
	/// <summary>
	/// Guards only _scene; Send and the callbacks do not take it.
	/// </summary>
	object       _lock = new object();

	protected BaseNet()
	{
	}

	/// <summary>
	/// Returns false without writing anything when there is no socket or it is not connected;
	/// otherwise it frames the packet and returns true after calling _socket.Send, whose outcome is
	/// not checked here.
	/// </summary>
	public virtual bool Send( byte byServiceType, ushort shProtocol, byte[] abyte )
	{
		// Checked first so IsConnected is never called on a null socket.
		if (_socket == null)
		{
			return false;
		}
		
		// A disconnected socket is rejected before anything is pushed, so cOut is left untouched
		// for a failed call.
		if (!_socket.IsConnected())
		{
			return false;
		}

		// The size counts the 2-byte protocol id plus the payload but not the header word itself;
		// e.g. a 10-byte payload gives 2 + 10 = 12. A null abyte throws here, at abyte.Length.
		int nTotalSize = sizeof(ushort) + abyte.Length;

		// Header word: the service type goes in the top 8 bits and the size in the low 24 bits;
		// e.g. service 3 with size 12 gives 0x0300000C. Sizes must stay below 0x1000000, since
		// larger ones would reach into the service byte.
		_socket.cOut.Push((byServiceType << 24) | nTotalSize);
		// The protocol id follows the header, and the payload follows the protocol id; the size in
		// the header assumes this order.
		_socket.cOut.Push(shProtocol);
		_socket.cOut.Push(abyte);

		// The buffered header, protocol id and payload go out as one array, so the receiver gets
		// them together in a single Send call.
		_socket.Send(_socket.cOut.ToArray());
		// cOut belongs to the socket and is reused for every packet, so it is rewound after the
		// bytes have been taken with ToArray.
		_socket.cOut.ResetSeek();

		return true;
    }

    /// <summary>
    /// Virtual so a subclass can react to scene changes; an override that skips the base call
    /// leaves _scene unchanged.
    /// </summary>
    public virtual void SetScene(BaseScene scene)
    {
		lock (_lock)
		{
			_scene = scene;
		}
    }

	/// <summary>
	/// Uses 'as', so it returns null instead of throwing when no scene is set or the scene is not a
	/// T.
	/// </summary>
	public T GetScene<T>() where T : BaseScene
	{ return GetScene() as T; }

    /// <summary>
    /// Reads under the same lock as SetScene; the returned reference is used outside the lock.
    /// </summary>
    public virtual BaseScene GetScene()
    {
		lock (_lock)
		{
			return _scene;
		}
    }

    /// <summary>
    /// From here to the end of the class, every callback has an empty body that ignores its
    /// arguments and returns true. A subclass that does not override one effectively accepts that
    /// message and does nothing.
    /// </summary>
    public virtual bool ResponseLogin(int enumResult, int _LenToken, byte[] _pLoginToken)
    { return true; }

    /// <summary>
    /// Variable-length data arrives as a length followed by a byte array, here twice (login id,
    /// then token). The base does not check the length against the array.
    /// </summary>
    public virtual bool ResponseRegister(int enumResult, int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken)
    { return true; }

    public virtual bool DropNotiByLoginServer()
    { return true; }

    public virtual bool NotifyError(int enumResult)
    { return true; }

    /// <summary>
    /// Receives the result code plus several scalar fields and one length-prefixed buffer; decoding
    /// the buffer is left to the override.
    /// </summary>
    public virtual bool ResponseGameLogin(int lResult, int lTime, byte byAbnormalState, byte byNewSeasionFlag, int nLenPrevSeasionInfo, byte[] pszPrevSeasionInfo)
    { return true; }

    /// <summary>
    /// A callback may carry more than one length and byte-array pair; each length belongs to the
    /// array named right after it.
    /// </summary>
    public virtual bool ResponseReserveTeamName(int lResult, int nLenTeamName, byte[] pszName, int nLenPlayerPacInfo, byte[] pszPlayerPacInfo)
    { return true; }
    public virtual bool ResponsePreCreateTeam(int lResult, int nLenPlayerPacInfo, byte[] pszPlayerPacInfo)
    { return true; }
    /// <summary>
    /// ResponseCreateTeam is overloaded further down with (int, int, int); an override has to match
    /// the exact signature its caller uses, or the other overload keeps the empty default.
    /// </summary>
    public virtual bool ResponseCreateTeam(int lResult)
    { return true; }
    public virtual bool ResponseSimpleCreateTeam(int lResult) { return true; }
    /// <summary>
    /// Some buffers are described by int sizes and others, such as the league callbacks below, by
    /// uint lengths; an override should treat each length as the type declared here.
    /// </summary>
    public virtual bool ResponsePlayersInfo(byte byRevisionType, int lRevisionA, int lRevisionB, short uiCnt, int lSize, byte[] pcBuffers)
    { return true; }
    public virtual bool ResponseTeamBaseInfo(int lRevision, int lSize, byte[] pcBuffers)
    { return true; }

    /// <summary>
    /// Several callbacks take only a uint length and a buffer, so all of the message's structure is
    /// inside the bytes.
    /// </summary>
    public virtual bool ResponseLeagueSchedule(uint lLen, byte[] pcBuffers)
    { return true; }
    public virtual bool ResponseLeagueTable(uint lLen, byte[] pcBuffers)
    { return true; }

    /// <summary>
    /// Player ids are passed as long (64-bit), while team and user numbers are int throughout.
    /// </summary>
    public virtual bool ResponseReleasePlayer(int lDpoint, long i64PlayerID)
    { return true; }

    public virtual bool ResponseUpgradeStat(long i64PlayerID, byte byStat, byte byStatValue, int lDpoint)
    { return true; }

    public virtual bool ResponseUpgradePos(long i64PlayerID, byte byPos, float byPosValue, int lDpoint)
    { return true; }

    public virtual bool ResponseTeamTactic()
    { return true; }
    public virtual bool ResponsePersonalTactic()
    { return true; }
    public virtual bool ResponseChangePosition()
    { return true; }

    /// <summary>
    /// This and ResponseLeagueMatchResult2 further down have identical parameter lists; they are
    /// separate virtual methods, and overriding one does not affect the other.
    /// </summary>
    public virtual bool ResponseLeagueMatchResult(int nGamesId, int nScheduleId, int nGamesType, int nPrevSeasonRecord, uint lLen, byte[] pcBuffers)
    { return true; }
    public virtual bool ResponseMatchInfo(int nGamesId, int nScheduleId, int nGamesType, int lSizeMatchInfo, byte[] pcMatchInfoBuffers, short iUniform1, short iUniform2, byte byPredictedResult, int lSizeMatchTactics, byte[] pcMatchTacticsBuffers)
    { return true; }
    public virtual bool NotifyLeagueResult(int lSize, byte[] pcBuffers) { return true; }
    public virtual bool NotifyGamesType(int lSize, byte[] pcBuffers) { return true; }

    public virtual bool NotifyMatchStatus(int nGamesId, int nScheduleId, byte byStatus) { return true; }

    /// <summary>
    /// Two length-prefixed item buffers come in the middle of the scalar fields; each length refers
    /// to the array right after it, and the two trailing int values come after both buffers.
    /// </summary>
    public virtual bool ResponseMatchReward(int nGamesId, int nScheduleId, int nGamesType,
        byte byRet, int nFund, int nDPoint, int nTotalFund, int nTotalDPoint,
        uint lLenItems, byte[] pcItemsBuffer, uint lLenItemsToto, byte[] pcItemsBufferToto,
        int nFundBuff, int nDPointBuff)
    { return true; }

    /// <summary>
    /// Callbacks about another team take nUserNum and nTeamID as well as the buffer, so an override
    /// can tell which team the data describes.
    /// </summary>
    public virtual bool ResponseOtherTeamInfo(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers) { return true; }

    public virtual bool ResponseCurrentMatchInfo(int lSizeMatchInfoExt, byte[] pcMatchInfoExtBuffers) { return true; }

    public virtual bool ResponseTeamTacticAndPositionAndTeamColor(byte byLineUp) { return true; }

    public virtual bool ResponseTotalRecordInfo(uint lLen, byte[] pcBuffers) { return true; }

    public virtual bool ResponseOtherLeagueSchedule(int nUserNum, int nTeamID, short iNation, int nGamesType, uint lLen, byte[] pcBuffers) { return true; }

    public virtual bool ResponseOtherLeagueTable(int nUserNum, int nTeamID, short iNation, int nGamesType, uint lLen, byte[] pcBuffers) { return true; }

    public virtual bool ResponseOtherTotalRecordInfo(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers) { return true; }

    public virtual bool ResponseTeamHistory(uint lLen, byte[] pcBuffers) { return true; }

    public virtual bool ResponseOtherTeamHistory(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers) { return true; }

    /// <summary>
    /// Only a state byte and a time value; any meaning of the state codes is defined by the
    /// override, not here.
    /// </summary>
    public virtual bool ResponseMatching(byte byState, int tTime) { return true; }

    /// <summary>
    /// This callback has sixteen parameters in a fixed order, including one length and byte-array
    /// pair for a name; a caller passing them positionally must keep that order.
    /// </summary>
    public virtual bool ResponseMatchingResult(
        byte byHomeAway, int nOtherTeamID, int nLenOtherTeamName, byte[] pchOtherTeamName, int nOtherUserNum, short iOtherNation, int nOtherPoint, int nOtherRank,
        short iEmblem, int nGamesType, int nGamesLevel, int nGamesID, int nScheduleID, int nMatchTime,
        int nOtherTeamType, byte byLineUp) { return true; }

    public virtual bool ResponseLeagueRankingInfo(uint lLen, byte[] pcBuffers) { return true; }

    public virtual bool NotifyMissionCompletionInfo(uint lLen, byte[] pcBuffers) { return true; }

    public virtual bool NotifyQuestCompletionInfo(uint lLen, byte[] pcBuffers) { return true; }

    public virtual bool ResponseReserveQuest(int nIdx) { return true; }

    public virtual bool ResponseRewardQuest(int nIdx, int nTotalFund, int nTotalDPoint) { return true; }

    public virtual bool ResponseRewardMission(int nIdx, int nTotalFund, int nTotalDPoint) { return true; }

    /// <summary>
    /// The cup callbacks share nGamesId and nGamesType as identifiers, and the buffer-carrying ones
    /// pass a length followed by a byte array.
    /// </summary>
    public virtual bool ResponseCupInfo(byte byReqType, int nLenCupLeagueInfo, byte[] pcCupLeagueInfo) { return true; }
    public virtual bool ResponseParticipationInCup(int nGamesId, int nGamesType, int nCurrentTeamCount, int nFee) { return true; }
    public virtual bool ResponseCupMatchInfo(byte byReqType, int nLenCupMatchInfo, byte[] pcCupMatchInfo) { return true; }
    public virtual bool ResponseCupRoundInfo(int nGamesId, int nGamesType, int nRound, int nLenCupMatchInfo, byte[] pcCupMatchInfo) { return true; }

    /// <summary>
    /// Carries the remaining fund and DPoint totals along with the two player ids involved;
    /// ResponsePowerUp2 below adds a leading nResult and a trailing nBonusEnchant.
    /// </summary>
    public virtual bool ResponsePowerUp(int lLeftFund, int lLeftDPoint, long i64PlayerID, long i64PlayerIDConsumed, byte byEnchantLevel,
        int nLenEnchantInfo, byte[] pcEnchantInfo, byte byPlayerCardGrade, byte byMaxCostLevel)
    { return true; }

    public virtual bool ResponseInven(int nLenInvenInfo, byte[] pchInvenInfo) { return true; }

    /// <summary>
    /// Reports totals and bonuses after a purchase; the bonus item comes with its own
    /// length-prefixed info buffer after the purchase buffer.
    /// </summary>
    public virtual bool ResponseBuyItem(int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo,
        int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint,
        int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo, int nTotalGoldenBall)
    { return true; }

    public virtual bool ResponseUseItem(short iInvenSlotID, int nLenUseInfo, byte[] pchUseInfo) { return true; }

    /// <summary>
    /// Friend callbacks mostly carry only a team id; the list and search variants pass
    /// length-prefixed buffers instead.
    /// </summary>
    public virtual bool ResponseAddFriend(int nFriendTeamId) { return true; }
    public virtual bool ResponseAddPlatformFriend(int nLenResultPlatformFriendInfo, byte[] pszResultPlatformFriendInfo) { return true; }
    public virtual bool ResponseAllowFriend(int nFriendTeamId) { return true; }
    public virtual bool ResponseDelFriend(int nFriendTeamId) { return true; }
    public virtual bool ResponseListFriend(int nLenFriendInfo, byte[] pszFriendInfo) { return true; }
    public virtual bool ResponseListRFriend(int nLenRFriendInfo, byte[] pszRFriendInfo) { return true; }
    public virtual bool ResponseSendFriendPoint(int nFriendTeamId) { return true; }
    public virtual bool ResponseFriendMatch(int nTeamId1, int TeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime) { return true; }
    public virtual bool ResponseSearchFriend(int nLenFriendName, byte[] pszFriendName, int nLenFriendInfo, byte[] pszFriendInfo) { return true; }
    /// <summary>
    /// Overload of the earlier ResponseCreateTeam(int); this one also carries nFund and nDpoint.
    /// </summary>
    public virtual bool ResponseCreateTeam(int lResult, int nFund, int nDpoint) { return true; }
    public virtual bool ResponseTacticAutoChangeOption(byte byLineUp, int nLenChangeInfo, byte[] pszChangeInfo) { return true; }
    public virtual bool ResponseWtInfo(int lResult, int nLenAiTeamList, byte[] pszAiTeamList, int nLenWtInfo, byte[] pszWtInfo, int nLenWtDailyInfo, byte[] pszWtDailyInfo) { return true; }
    public virtual bool ResponseWorldTourMatch(int nTeamId1, int nTeamId2, int nWorldTourLevel, int nGamesId, int nScheduleId, int nGamesType, int nTime) { return true; }
    public virtual bool ResponseGetInfoTeamLetterBox(int _LenData, byte[] _pszData) { return true; }
    public virtual bool ResponsePopLetterTeamLetterBox(int _LenData, byte[] _pszData) { return true; }

    public virtual bool ResponseRkMatching(byte byState, int tTime) { return true; }
    public virtual bool ResponseCancelRkMatching() { return true; }
    public virtual bool ResponseRkMatch(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime) { return true; }
    public virtual bool NotifyMatchStart(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime) { return true; }

    public virtual bool ResponseInvenTicketInfo(int nCliTime, int nServerTime, int nSvrLastUpdateTime, int nLenInvenTicketInfo, byte[] pchInvenTicketInfo) { return true; }

    public virtual bool ResponseTutorialReward(int nIdx, int nTotalFund, int nTotalDPoint, uint lLenItems, byte[] pcItemsBuffer) { return true; }

    /// <summary>
    /// The billing callbacks carry a store item id, an app store item id and length-prefixed order
    /// data; the "_2" variants further down take the app store item id as a length-prefixed byte
    /// array instead of an int.
    /// </summary>
    public virtual bool ResponseBillingCheck(int nStoreItemID, int nAppStoreItemID, int nLenOrderNum, byte[] pszOrderNum) { return true; }
    public virtual bool ResponseBillingCharge(int nStoreItemID, int nAppStoreItemID,
        int nLenOrderNum, byte[] pszOrderNum, int nLenAcptNo, byte[] pszAcptNo, int nLenAcptEncrypt, byte[] pszAcptEncrypt,
        int nChargeGoldenBall, int nTotalGoldenBall, int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint,
        int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo) { return true; }
    /// <summary>
    /// The error variant carries only the result code and the two item ids, with no order buffers.
    /// </summary>
    public virtual bool ResponseBillingChargeError(int enumResult, int nStoreItemID, int nAppStoreItemID) { return true; }

    public virtual bool ResponseReserveTutorialQuest(int nIdx) { return true; }

    public virtual bool NotifyTutorialQuestCompletionInfo(uint lLen, byte[] pcBuffers) { return true; }

    public virtual bool ResponseNotice(int nNoticeIndex, int nLenBuff, byte[] pszBuff) { return true; }

    public virtual bool NotifyNewRegularLeagueInfo(int nGamesType, int nGamesLevel, int nLenPrevSeasionInfo, byte[] pszPrevSeasionInfo) { return true; }

    public virtual bool NotifyEventAttendanceInfo(int lAttendanceCount) { return true; }
    public virtual bool NotifyGoldenBallBonus(int nTotalGoldenBall, int nBonusGoldenBall, int nFund, int nDpoint) { return true; }
    /// <summary>
    /// Same parameter list as ResponseRegister, a login id followed by a token, each as a length
    /// and a byte array; ResponseAfricaLogin below has the same shape.
    /// </summary>
    public virtual bool ResponseGoogleLogin(int enumResult, int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken) { return true; }

    public virtual bool ResponseLetterBoxCount(int _Count) { return true; }

    public virtual bool NotifyRankInfo(uint lLen, byte[] pcBuffers) { return true; }
    public virtual bool NotifyEventCompletionInfo(uint lLen, byte[] pcBuffers) { return true; }
    public virtual bool ResponseFixKeyPlayer(byte byLineUp, int nLenKeyPlayerFormations, byte[] pchKeyPlayerFormations) { return true; }
    public virtual bool ResponseFrontBoard(int nType, int _LenData, byte[] _pszData) { return true; }

    /// <summary>
    /// Differs from ResponsePowerUp only by the leading nResult and the trailing nBonusEnchant;
    /// both remain virtual and independent.
    /// </summary>
    public virtual bool ResponsePowerUp2(int nResult, int lLeftFund, int lLeftDPoint, long i64PlayerID, long i64PlayerIDConsumed, byte byEnchantLevel,
        int nLenEnchantInfo, byte[] pcEnchantInfo, byte byPlayerCardGrade, byte byMaxCostLevel, int nBonusEnchant)
    { return true; }

    public virtual bool ResponseBest11(int nGamesId, int nGamesType, int nLenStatInfo, byte[] pszStatInfo) { return true; }
    public virtual bool ResponseBest11_2(int nGamesType, int nParam, int nLenStatInfo, byte[] pszStatInfo) { return true; }
    public virtual bool ResponsePlayersRank(int nGamesId, int nGamesType, int nLenStatInfo, byte[] pszStatInfo) { return true; }
    public virtual bool ResponsePlayersRank2(int nGamesType, int nGamesLevel, int nLenStatInfo, byte[] pszStatInfo) { return true; }

    /// <summary>
    /// Same parameters as ResponsePlayersInfo; the numbered variants from here on are separate
    /// virtuals with the same empty default.
    /// </summary>
    public virtual bool ResponsePlayersInfo2(byte byRevisionType, int lRevisionA, int lRevisionB, short uiCnt, int lSize, byte[] pcBuffers)
    { return true; }

    public virtual bool ResponseLeagueMatchResult2(int nGamesId, int nScheduleId, int nGamesType, int nPrevSeasonRecord, uint lLen, byte[] pcBuffers)
    { return true; }
    public virtual bool ResponseOtherTeamInfo2(int nUserNum, int nTeamID, uint lLen, byte[] pcBuffers) { return true; }
    /// <summary>
    /// Same parameter list as ResponseBillingCharge, kept as its own virtual so either can be
    /// overridden alone.
    /// </summary>
    public virtual bool ResponseBillingCharge2(int nStoreItemID, int nAppStoreItemID,
        int nLenOrderNum, byte[] pszOrderNum, int nLenAcptNo, byte[] pszAcptNo, int nLenAcptEncrypt, byte[] pszAcptEncrypt,
        int nChargeGoldenBall, int nTotalGoldenBall, int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint,
        int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo) { return true; }
    public virtual bool ResponseBillingChargeError2(int enumResult, int nStoreItemID, int nAppStoreItemID) { return true; }
    public virtual bool ResponseBuyItem2(int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo,
        int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint,
        int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo, int nTotalGoldenBall)
    { return true; }
    public virtual bool ResponseSimpleToTo(
        int nGamesId, int nScheduleId, int nGamesType, byte byPredictedResult)
    { return true; }
    /// <summary>
    /// Same shape as ResponseGoogleLogin and ResponseRegister.
    /// </summary>
    public virtual bool ResponseAfricaLogin(int enumResult, int _lenLoginID, byte[] _pLoginID, int _LenToken, byte[] _pLoginToken) { return true; }
    public virtual bool ResponseBuyGachaItem(int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo,
        int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint,
        int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo, int nTotalGoldenBall)
    { return true; }

    /// <summary>
    /// Six-argument overload; a seven-argument ResponseProperty further down adds nRealDPoint, and
    /// each overload needs its own override.
    /// </summary>
    public virtual bool ResponseProperty(int nGoldenBall, int nRealGoldenBall, int nFund, int nRealFund, int nDPoint, int nSocialPoint)
    { return true; }

    public virtual bool ResponseBuyGachaItem2(int nStoreItemID, int nLenBuyInfo, byte[] pchBuyInfo,
        int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint,
        int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo, int nTotalGoldenBall)
    { return true; }

    public virtual bool ResponseSendPresendToFriend(int nFriendTeamId) { return true; }
    public virtual bool ResponseInviteToFriend(int nFriendLoginId) { return true; }

    public virtual bool ResponsePopLetterTeamLetterBox2(int _LenData, byte[] _pszData) { return true; }

    /// <summary>
    /// Overload of ResponseInviteToFriend(int); this one takes a length-prefixed login id and an
    /// invite count instead of a single int.
    /// </summary>
    public virtual bool ResponseInviteToFriend(int nLenLoginId, byte[] pchLoginId, int nTotalInviteCount) { return true; }
    public virtual bool ResponseListFriend2(int nLenFriendInfo, byte[] pszFriendInfo) { return true; }

    /// <summary>
    /// Takes the app store item id as a length and a byte array, where ResponseBillingCheck takes
    /// an int.
    /// </summary>
    public virtual bool ResponseBillingCheck_2(int nStoreItemID, int nLenAppStoreItemID, byte[] pszAppStoreItemID, int nLenOrderNum, byte[] pszOrderNum) { return true; }
    public virtual bool ResponseBillingCharge_2(int nStoreItemID, int nLenAppStoreItemID, byte[] pszAppStoreItemID,
        int nLenOrderNum, byte[] pszOrderNum, int nLenAcptNo, byte[] pszAcptNo, int nLenAcptEncrypt, byte[] pszAcptEncrypt,
        int nChargeGoldenBall, int nTotalGoldenBall, int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint,
        int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo) { return true; }
    public virtual bool ResponseBillingChargeError_2(int enumResult, int nStoreItemID, int nLenAppStoreItemID, byte[] pszAppStoreItemID) { return true; }

    /// <summary>
    /// Differs from ResponseBillingCharge2 only in the app store item id, which is passed here as a
    /// length-prefixed byte array.
    /// </summary>
    public virtual bool ResponseBillingCharge2_2(int nStoreItemID, int nLenAppStoreItemID, byte[] pszAppStoreItemID,
        int nLenOrderNum, byte[] pszOrderNum, int nLenAcptNo, byte[] pszAcptNo, int nLenAcptEncrypt, byte[] pszAcptEncrypt,
        int nChargeGoldenBall, int nTotalGoldenBall, int nBonusFund, int nTotalFund, int nBonusDPoint, int nTotalDPoint,
        int nBonusItemID, int nLenBonusItemInfo, byte[] pchBonusItemInfo)
    { return true; }
    public virtual bool ResponseBillingChargeError2_2(int enumResult, int nStoreItemID, int nLenAppStoreItemID, byte[] pszAppStoreItemID)
    { return true; }

    public virtual bool ResponseDelPlatformFriend(int nLenLoginId, byte[] pchLoginId) { return true; }

    /// <summary>
    /// Same parameters as ResponseTeamBaseInfo; the "2" schedule, table and cup callbacks that
    /// follow also repeat their earlier counterparts.
    /// </summary>
    public virtual bool ResponseTeamBaseInfo2(int lRevision, int lSize, byte[] pcBuffers)
    { return true; }

    public virtual bool ResponseLeagueSchedule2(uint lLen, byte[] pcBuffers)
    { return true; }
    public virtual bool ResponseLeagueTable2(uint lLen, byte[] pcBuffers)
    { return true; }
    public virtual bool ResponseOtherLeagueSchedule2(int nUserNum, int nTeamID, short iNation, int nGamesType, uint lLen, byte[] pcBuffers) { return true; }
    /// <summary>
    /// Same as ResponseMatchInfo except for the added nTeamType1 and nTeamType2, which come before
    /// the tactics buffer.
    /// </summary>
    public virtual bool ResponseMatchInfo2(int nGamesId, int nScheduleId, int nGamesType, int lSizeMatchInfo, byte[] pcMatchInfoBuffers,
        short iUniform1, short iUniform2, byte byPredictedResult,
        int nTeamType1, int nTeamType2,
        int lSizeMatchTactics, byte[] pcMatchTacticsBuffers)
    { return true; }

    public virtual bool ResponseOtherLeagueTable2(int nUserNum, int nTeamID, short iNation, int nGamesType, uint lLen, byte[] pcBuffers) { return true; }
    public virtual bool ResponseCupRoundInfo2(int nGamesId, int nGamesType, int nRound, int nLenCupMatchInfo, byte[] pcCupMatchInfo) { return true; }

    public virtual bool NotifyPromotionInfo(int nLenBuff, byte[] pszBuff) { return true; }

    public virtual bool NotifyAppQuit(int nLenBuff, byte[] pszBuff) { return true; }

    public virtual bool ResponseSkipWtMatch(int nGamesId, int nScheduleId) { return true; }

    public virtual bool ResponseListMissionPreceed(uint lLen, byte[] pcBuffers) { return true; }

    public virtual bool ResponseUpdateTeamName(int lResult, uint lLen, byte[] pcBuffers) { return true; }
    public virtual bool ResponseCupSeasonTopRecord(uint lLen, byte[] pcBuffers) { return true; }
    /// <summary>
    /// Seven-argument overload of ResponseProperty; the extra trailing nRealDPoint is what
    /// separates it from the six-argument one.
    /// </summary>
    public virtual bool ResponseProperty(int nGoldenBall, int nRealGoldenBall, int nFund, int nRealFund, int nDPoint, int nSocialPoint, int nRealDPoint)
    { return true; }

    public virtual bool NotifyMenuDisplayInfo(int nLenBuff, byte[] pszBuff) { return true; }
    public virtual bool ResponsePlayerEvaluation(long i64PlayerID, int nTotalGoldenBall, int nTotalFund, int nTotalDPoint, int nLenBuff, byte[] pszBuff) { return true; }
    public virtual bool ResponsePlayerEvaluationCheck(long i64PlayerID, int nLenBuff, byte[] pszBuff, int nTotalGoldenBall, int nTotalFund, int nTotalDPoint) { return true; }

    public virtual bool ResponseDailyRankInfo(int nLenRankLeagueInfo, byte[] pcRankLeagueInfo) { return true; }
    public virtual bool ResponseDailyRkMatch(int nTeamId1, int nTeamId2, int nGamesId, int nScheduleId, int nGamesType, int nTime) { return true; }
    public virtual bool ResponseLeagueDailyRankingInfo(uint lLen, byte[] pcBuffers) { return true; }
    public virtual bool ResponseRankingSeasonTopRecord(uint lLen, byte[] pcBuffers) { return true; }

    public virtual bool NotifyDailyRankingResult(int lLenResultInfo, byte[] pcResultInfo) { return true; }

    public virtual bool ResponseEventInfo(uint lLen, byte[] pcBuffers) { return true; }

    /// <summary>
    /// Channel list as a count plus one length-prefixed buffer; the base does not check the count
    /// against the buffer.
    /// </summary>
    public virtual bool ResponseChannelList(int nCount, int nLenChannelList, byte[] pchChannelList) { return true; }
    public virtual bool ResponseEnterChannel(int lResult, int nChannelID) { return true; }
    public virtual bool NotifyChatMsg(int nLenChatMsg, byte[] pchChatMsg) { return true; }

    public virtual bool NotifyBoardMsgCount(int nCount) { return true; }
    public virtual bool NotifyBoardMsg(int nLenBoardMsg, byte[] pchBoardMsg) { return true; }

    /// <summary>
    /// The only callback with no parameters besides a few response stubs; the base still just
    /// returns true.
    /// </summary>
    public virtual bool NotifyConnectedServer() { return true; }

    /// <summary>
    /// Takes a server id, game and schedule ids, a client time and a server frame count, then one
    /// buffer and the two line-up bytes.
    /// </summary>
    public virtual bool ResponseMatchPlayStatus(int nServerId, int nGamesID, int nScheduleID, int nClientTime, int nServerCurrFrameCount, int nLenBuff, byte[] pszBuff,
        byte byLineUp1, byte byLineUp2)
    { return true; }
    /// <summary>
    /// Carries client and server frame counts plus the server frame at which the change applies,
    /// and two length-prefixed buffers; it ends with nResult, which NotifyChangeTactics below
    /// lacks.
    /// </summary>
    public virtual bool ResponseChangeTactics(int nServerId, int nGamesID, int nScheduleID, int nClientTime, int nClientFrameCount, int nServerCurrFrameCount,
        int nServerApplyingFrameCount, byte bySide, int nLenBuff, byte[] pszBuff, int nLenSqBox, byte[] pszSqBox, int nResult)
    { return true; }
    /// <summary>
    /// Same parameters as ResponseChangeTactics minus the final nResult.
    /// </summary>
    public virtual bool NotifyChangeTactics(int nServerId, int nGamesID, int nScheduleID, int nClientTime, int nClientFrameCount, int nServerCurrFrameCount,
        int nServerApplyingFrameCount, byte bySide, int nLenBuff, byte[] pszBuff, int nLenSqBox, byte[] pszSqBox)
    { return true; }
    /// <summary>
    /// Overload of ResponseSkipWtMatch(int, int) with a leading server id; each overload needs its
    /// own override.
    /// </summary>
    public virtual bool ResponseSkipWtMatch(int nServerId, int nGamesId, int nScheduleId) { return true; }
    public virtual bool NotifyEndMatch(int nGamesId, int nScheduleId, int nLenBuff, byte[] pszBuff) { return true; }
    /// <summary>
    /// The Wc callbacks return a result code with one or two length-prefixed lists, and the match
    /// variant carries challenge indices plus game ids.
    /// </summary>
    public virtual bool ResponseWcTeamInfo(int lResult, int nNation, int nLenAiTeamList, byte[] pszAiTeamList, int nLenWcInfo, byte[] pszWcInfo) { return true; }
    public virtual bool ResponseWcMatch(int nTeamId1, int nTeamId2, int nChallengeIndex, int nChallengeContinent, int nChallengeNation, int nChallengeLevel, int nGamesId, int nScheduleId, int nGamesType, int nTime) { return true; }
    public virtual bool ResponseWcNationInfo(int lResult, int nContinent, int nLenNationList, byte[] pszNationList, int nLenWcInfo, byte[] pszWcInfo) { return true; }
    public virtual bool ResponseWcContinentInfo(int lResult, int nLenContinentList, byte[] pszContinentList, int nLenWcInfo, byte[] pszWcInfo) { return true; }

    public virtual bool ResponseListQuestPreceed(uint lLen, byte[] pcBuffers) { return true; }
    public virtual bool ResponseListTutorialPreceed(uint lLen, byte[] pcBuffers) { return true; }

    public virtual bool ResponseWtPreceedInfo(int lResult, int nGamesType, int nMaxTeamCount, int nCurIndex, int nNextIndex) { return true; }

    public virtual bool NotifyPlayersAbCondition(uint lLen, byte[] pcBuffers) { return true; }
    /// <summary>
    /// Same parameters as NotifyEndMatch, kept as a separate virtual.
    /// </summary>
    public virtual bool NotifyEndMatch2(int nGamesId, int nScheduleId, int nLenBuff, byte[] pszBuff) { return true; }

    public virtual bool ResponseInven2(int nLenInvenInfo, byte[] pchInvenInfo) { return true; }

    public virtual bool ResponseInvenTicketInfo2(int nCliTime, int nServerTime, int nSvrLastUpdateTime, int nLenInvenTicketInfo, byte[] pchInvenTicketInfo) { return true; }

    /// <summary>
    /// Trade and ranking record data arrive as an int size plus one buffer.
    /// </summary>
    public virtual bool ResponseTrade(int lSize, byte[] pcBuffers) { return true; }
    public virtual bool ResponseRankingRecordInfo(int lSize, byte[] pcBuffers) { return true; }

    public virtual bool ResponseChangeLineUp(int nResult, byte byLineUp) { return true; }
    public virtual bool ResponseLineUpCheck(byte byLineUp) { return true; }

    /// <summary>
    /// The coupon number is echoed back as a length-prefixed byte array, and the result code comes
    /// last.
    /// </summary>
    public virtual bool ResponseCoupon(int nLenCouponNumber, byte[] pszCouponNumber, int nResult) { return true; }

    public virtual bool ResponseGoldenBallBonus(int nTotalGoldenBall, int nBonusGoldenBall, int nFund, int nDpoint) { return true; }
    /// <summary>
    /// Takes one attendance count, like NotifyEventAttendanceInfo, and returns true like every
    /// other default callback.
    /// </summary>
    public virtual bool ResponseAttendceCount(int lAttendanceCount) { return true; }
}
