/*
 * Packs integer fields into a bit stream, turns it into text with a 64-symbol alphabet at six bits
 * per character and back again, converts bytes to and from hex text, and declares plain data
 * records for services, sheets, shop items, inventory, league tables and schedules. A writer
 * creates a stream with BitStream_Create, appends fields with BitStream_AddToStream, then calls
 * BitStream_MakeEncodedStringFromBitStream. A reader rebuilds a stream with
 * BitStream_CreateBitStreamFromText and must pull the fields in the same order and widths with
 * BitStream_ExtractFromStream. Each stream keeps one bit per byte, plus a write count and a read
 * pointer that these methods share. Most record classes only hold data, while STItems derives its
 * shop kind and sell state from its inputs and STSchedule derives a match result from its score.
 */
using System;
using System.Collections.Generic;

public class BitStreamTextEncoding
{
	/// <summary>
	/// Bit stream state: acbuf holds one bit per byte (0 or 1), iCount is the number of bits
	/// written and also the next write index, iSizeBuf is the capacity in bits, iPtr is the next
	/// bit to read, and acTextEncoded keeps the last text made from the stream.
	/// </summary>
	public class BITSTREAM_T
	{
		public int			iCount;
		public int			iSizeBuf;
		public int			iPtr;
		public byte[]		acbuf;
		public byte[]		acTextEncoded;
	}

	public static int FMT_ENC_EFmtLocVertical = 3;
	public static int FMT_ENC_EFmtLocHorizontal = 3;
	public static int FMT_ENC_EFmtOverlapType = 2;
	public static int FMT_ENC_EFmtAttDefLineV1 = 2;
	public static int FMT_ENC_EFmtAttDefLine = 3;
	public static int FMT_ENC_VirticalDist = 7;
	public static int FMT_ENC_HundredFloat = 7;
	public static int FMT_ENC_DetailTacticOption = 4;
	public static int FMT_ENC_INT = 4;
	public static int FMT_ENC_KeyPlayerIndex = 32;
	public static int FMT_ENC_AutoChangeEnabled = 2;
	public static int FMT_ENC_AutoChangeOption = 6;

	/// <summary>
	/// The alphabet is four runs that give 64 symbols, one per 6-bit value: '0'-'9' map to 0-9,
	/// 'A'-'Z' to 10-35, 'a'-'z' to 36-61, and the two bytes starting at '+' ('+' and ',') map to
	/// 62 and 63.
	/// </summary>
	private static byte[] BstCharSetStart = { (byte)'0', (byte)'A', (byte)'a', (byte)'+' };
	private static byte[] BstCharSetLen = { 10, 26, 26, 2 };
	private static byte BST_ERRCHAR = (byte)'?';
	private static byte BST_ENCODING_NBITS = 6;

	private static int BST_NCHARSET()
	{
			return BstCharSetStart.Length;
	}

	/// <summary>
	/// Walks the runs in order, adding each run's length to base_ until c falls inside a run. For
	/// 'e' the first two runs add 36 and 'e' - 'a' is 4, giving 40. Bytes outside every run give
	/// -1.
	/// </summary>
	public static int CharToDecodedValue(byte c)
	{
		int i;
		int base_ = 0;

		for (i = 0; i < BST_NCHARSET(); i++) {
			if (c >= BstCharSetStart[i] && c < BstCharSetStart [i] + BstCharSetLen [i])
				return c - BstCharSetStart [i] + base_;
			base_ += BstCharSetLen [i];
		}
		return -1;
	}
	
	/// <summary>
	/// Works as the inverse of CharToDecodedValue. For 40, the first run fails (40 &lt; 10 is
	/// false) and so does the second (30 &lt; 26 is false), then the third gives 'a' + 4 = 'e'.
	/// Values of 64 or more pass every run and return '?'.
	/// </summary>
	public static byte ValueToEncodedChar(int v)
	{
		int i;
		int base_ = 0;

		for (i = 0; i < BST_NCHARSET(); i++) {
			if (v - base_ < BstCharSetLen [i])
				return (byte)(BstCharSetStart[i] + (byte)(v - base_));
			base_ += BstCharSetLen[i];
		}
		return BST_ERRCHAR;
	}

	//	생성함수
	public static BITSTREAM_T BitStream_Create(int maxStreamLen)
	{
		// maxStreamLen counts bits, because each buffer byte stores one bit; iCount and iPtr both
		// start at 0.
		BITSTREAM_T bst = new BITSTREAM_T ();

		bst.acbuf = new byte[maxStreamLen];
		bst.iSizeBuf = maxStreamLen;
	
		return bst;
	}

	/// <summary>
	/// Drops the buffers held by bst. Assigning null to the parameter leaves the caller's own
	/// reference unchanged, so the object remains reachable with null buffers.
	/// </summary>
	public static void BitStream_Destroy(BITSTREAM_T bst)
	{
		if (bst != null) {
			if (bst.acbuf != null) 
				bst.acbuf = null;
			if( bst.acTextEncoded != null )
				bst.acTextEncoded = null;
			
			bst = null;
		}
	}
	
	/// <summary>
	/// Rewinds only the read pointer, so the written bits and iCount stay and the stream can be
	/// read again from its start.
	/// </summary>
	public static void BitStream_ResetInputStream(BITSTREAM_T bst)
	{
		bst.iPtr = 0; 
	}
	
	/// <summary>
	/// Appends the low iBits bits of iValue, most significant first. If they would exceed iSizeBuf
	/// it returns false and writes nothing, so there are no partial writes.
	/// </summary>
	public static bool BitStream_AddToStream(BITSTREAM_T bst, int iValue, int iBits)
	{
		int i;
		uint uiValue;

		if( bst.iCount + iBits > bst.iSizeBuf )
			return false;

	
		// Shifting left and then right by 32 - iBits keeps only the low iBits bits: iValue 5 with
		// iBits 3 yields bits 1, 0, 1, and -1 with iBits 6 yields 63.
		uiValue = (uint)((uint)iValue << (32 - iBits));
		uiValue >>= 32 - iBits;
		
		for (i = 0; i < iBits; i++)
			bst.acbuf[bst.iCount++] = (byte)((uiValue >> (iBits - i - 1)) & 0x0001);
		
		return true;
	}
	
	/// <summary>
	/// Reads up to iBits bits from iPtr into iValue, most significant first. It returns false only
	/// when nothing is left to read. If the stream ends partway, the bits read sit in the high
	/// positions and the rest stay zero: with bits 1, 1 left and iBits 6 the result is 32 + 16 =
	/// 48.
	/// </summary>
	public static bool BitStream_ExtractFromStream(BITSTREAM_T bst, ref int iValue, int iBits)
	{
		int i;

		if (bst.iCount == bst.iPtr)
			return false;

		iValue = 0;
		
		for (i = 0; i < iBits; i++) {
			if (bst.iCount == bst.iPtr)
				return true;	// don't need all bits;

			iValue += bst.acbuf[bst.iPtr++] << (iBits - i - 1);
		}			
		
		return true;
	}

	/// <summary>
	/// Rewinds the stream and reads all of it in 6-bit groups, one character per group, then
	/// appends a zero byte. Afterwards the read pointer is left at the end of the stream.
	/// </summary>
	public static byte[] BitStream_MakeEncodedStringFromBitStream(BITSTREAM_T bst)
	{
		int iValue = 0;
		int iEncodingLen;
		int iIndex = 0;

		BitStream_ResetInputStream(bst);
		
		// Rounds the character count up. For example, 20 bits give 3 full groups plus one padding
		// character, so 4 characters and an array of 5 once the zero byte is added. An empty
		// stream gives an array holding only the zero byte.
		iEncodingLen = bst.iCount / BST_ENCODING_NBITS;

		if (bst.iCount % BST_ENCODING_NBITS != 0)
		   iEncodingLen++;	//padding char
		
		if (bst.acTextEncoded != null)
			bst.acTextEncoded = null;
		bst.acTextEncoded = new byte[iEncodingLen + 1];

		// The loop ends when the extraction reports nothing left. That happens after exactly
		// iEncodingLen characters, because a short last group still yields one character.
		while (BitStream_ExtractFromStream(bst, ref iValue, BST_ENCODING_NBITS)) {
			bst.acTextEncoded [iIndex++] = ValueToEncodedChar(iValue);
		}
		
		bst.acTextEncoded[iIndex] = (byte)'\0';
		
		return bst.acTextEncoded;
	}
	
	/// <summary>
	/// Rebuilds a stream from encoded text with a capacity of text.Length * 6 bits, so every append
	/// fits and reading starts at iPtr 0. Padding from the last character becomes real bits, so 4
	/// characters made from 20 bits come back as 24. A byte outside the alphabet decodes to -1,
	/// which the masking in BitStream_AddToStream stores as 63.
	/// </summary>
	public static BITSTREAM_T BitStream_CreateBitStreamFromText(byte[] text)
	{
		int i;	
		int iTextLen = text.Length;
		int iValue;

		
		int iMaxBitStreamSize = iTextLen * BST_ENCODING_NBITS;
		BITSTREAM_T bst = BitStream_Create(iMaxBitStreamSize);
		
		for (i = 0; i < iTextLen; i++) {
			iValue = CharToDecodedValue(text[i]);
			BitStream_AddToStream(bst, iValue, BST_ENCODING_NBITS);
		}
		
		return bst;
	}
	
	/// <summary>
	/// Upper- and lower-case letters give the same value. Any byte that is not a hex digit returns
	/// 0, so it decodes as if it were '0'.
	/// </summary>
	public static int HexCharToInt(byte hexChar)
	{
		if (hexChar >= '0' && hexChar <= '9')
			return hexChar - '0';

		if (hexChar >= 'A' && hexChar <= 'F')
			return 0x0a + (hexChar - 'A');

		if (hexChar >= 'a' && hexChar <= 'f')
			return 0x0a + (hexChar - 'a');

		return 0;
	}
	
	/// <summary>
	/// Writes two lowercase hex digits per byte of data: 0xAB becomes 'a' at textBuf[2i] and 'b' at
	/// textBuf[2i+1].
	/// </summary>
	public static void HexEncoding(ref byte[] textBuf, byte[] data, int dataLen)
	{
		int i;
		byte[] abBuf = data;
	
		for (i = 0; i < dataLen; i++)
		{
			string check = ((uint)abBuf[i]).ToString("x2");
			textBuf[i*2]	= (byte)check.ToCharArray()[0];
			textBuf[i*2+1]	= (byte)check.ToCharArray()[1];
		}

		// A terminating zero follows the last hex digit when textBuf has room for it, and textBuf
		// must hold at least dataLen * 2 bytes.
		if (i * 2 < textBuf.Length)
			textBuf[i * 2] = (byte)'\0';
	}
	
	/// <summary>
	/// Rebuilds textLen / 2 bytes from pairs of hex digits into data, which must hold that many
	/// bytes; an odd trailing digit is ignored. For example, "3f" gives 3 * 16 + 15 = 63.
	/// </summary>
	public static void HexDecoding(ref byte[] data, byte[] textBuf, int textLen)
	{
		byte[] abBuf = data;
		
		for (int i = 0; i < textLen / 2; i++)
			abBuf[i] = (byte)(HexCharToInt(textBuf[i * 2]) * 16 + HexCharToInt(textBuf[i * 2 + 1]));
	}
}

namespace Defines
{
	public class E_SERVICE
	{
		public static byte	MESSANGER	= 24;
		public static byte	MATCH		= 41;
		public static byte	CACHE		= 42;
		public static byte	LOGIN		= 43;

		public static byte	MESSAGE		= 82;
		public static byte	CHAT		= 130;
	}

	public class STAchievementStringSheet
	{
		public int		iAchievementID;
		public string	strAchievementTitle;
		public string	strAchievementDescription;
	}

	// 업적
	public class STAchievementSheet
	{
		public int	iIndex;
		public int	iAchievementID;
		public int	iAchievementIcon;
		public int	iCategory;
		public int	iCurrencyType;
		public int	iCurrencyValue;
		public int	iItemID;
		public int	iUseType;		// 0: 클리어 완전히 끝나는 업적, 1: 클리어해도 또 달성 가능한 업적
		/// <summary>
		/// 구글플레이 ID
		/// </summary>
		public string strGooglePlayID;

		/// <summary>
		/// 게임센터 ID
		/// </summary>
		public string strGameCenterID;

		public E_GAMESTYPE eGameType;

		// A-String
		public STAchievementStringSheet stAchievementStringSheet;
	}

	// 미션
	public class STMissionSheet
	{
		public int				iIndex;
		public int				iMissionID;
		public int				iMissionDay;
		public int				iMissionLevel;
		public int				iMissionLevelStep;
		public E_GAMESTYPE		eGameType;
		public int				iGameLevel;
		public string			strTitle;
		public string			strDesc;

		public string			strDesc2;

		public E_QUEST_REWARD	eRewardType;
		public int				iReward;
		public int				iResImageID;
		public int				iDemandQuest;
		public int              iQuestType;
				
	}

	// 상품
	public class STPackageItemSheet
	{
		public int		iIDNumber;

		public int		iPackageID;
		public int		iPackageType;

		public int		iItemID;
		public int		iProbability;
	}

	public class STFusionRateCard
	{
		public int _iPotenRate;			// 잠재치
		public int _iTargetEnchant;		// 강화단계
		public int _iCurrentEnchant;	// 강화도
		public int _iEnchantRate;		// 강화수치

		public STFusionRateCard(int iPotenRate, int iTargetEnchant, int iCurrentEnchant, int iEnchantRate)
		{
			_iPotenRate = iPotenRate;
			_iTargetEnchant = iTargetEnchant;
			_iCurrentEnchant = iCurrentEnchant;
			_iEnchantRate = iEnchantRate;
		}
	}

	/// <summary>
	/// Only the index is taken here; _bCheck and _iID stay false and 0 until they are set after
	/// construction.
	/// </summary>
	public class STAutoStrategy
	{
		public int		_iIndex;
		public bool		_bCheck;
		public int		_iID;

		public STAutoStrategy(int index)
		{
			_iIndex = index;
		}
	}

	public class STItems
	{
		public E_ITEMTYPE	_eShopType;
		public int			_iItemType;
		public int			_iItemCategory;
		public int			_iItemCategoryOption;
		public int			_iItemID;

		
		public int			_iShopIndex;
		public string		_strItemName;
		public string		_strItemGroupName;
		public string		_strItemDescription;
		public string		_strItemDescription2;
		public int			_iUseType;
		public int			_iSellType;
		public int			_iCurrencyType;
		public string		_strCurrencyValue;
		public string		_strCurrencyMark;
		public int			_iResImageID;
		public int			_iItemCount;
		public int			_iItemLevel;
		public int			_iBonusFPoint;
		public int			_iBonusDPoint;
		public int			_iItemParam1;
		public int			_iItemParam2;
		public int			_iItemParam3;
		public int			_iItemParam4;
		public int			_iBonusItemID;
		public string		_strPurchaseID_ios;
		public string		_strPurchaseID_android;
		public string		_strPurchaseID_naver;
		public DateTime		_timeSellStart;
		public DateTime		_timeSellFinish;
		public int			_iSaleType;
		public int			_iSaleTypeSheet;
		public DateTime		_timeSaleStart;
		public DateTime		_timeSaleFinish;

		public int			_iPriorityItemID;
		public string		_strCurrencyValueJPY;
		public string		_strCurrencyValueUSD;

		public int			_iUserType;
		public int			_iMarketType;
		public int			_iDailyType;

		public int			_iGroupType;	// 0000 0000
											// 0000 0001 : 네이버
		public bool			_bSelected;		// 선택/미선택 구분 - 선수카드 구매 시, 선택한 할인쿠폰 구별

		/// <summary>
		/// The parameterless constructor is private, so code outside the class has to go through
		/// the full constructor and its date parsing.
		/// </summary>
		private STItems()
		{
		}
		
		public STItems(int iItemType, int iItemID, int iShopIndex, string strItemName, string strItemGroupName, string strItemDescription, string strItemDescription2, int iDailyType,
					int iUseType, int iSellType, int iCurrencyType, string strCurrencyValue, int iResImageID, int iItemCount, int iItemLevel, int iBonusFPoint, int iBonusDPoint, 
					int iItemParam1, int iItemParam2, int iItemParam3, int iItemParam4, int iBonusItemID, string strPurchaseID_ios, string strPurchaseID_android, string strPurchaseID_naver, 
					string strSellStartDate, string strSellFinishDate, int iSaleType, string strCurrencyValueJPY, string strCurrencyValueUSD, int iGroupType)
		{
			_iItemType = iItemType;
			// The item type splits into tens and units: 93 gives category 9 and option 3, which
			// selects TICKET, and 15 gives category 1, which selects PLAYERCARD. Category 9 with
			// an option other than 1 to 3 leaves _eShopType at its default value.
			_iItemCategory = iItemType / 10;
			_iItemCategoryOption = iItemType % 10;

			switch (_iItemCategory)
			{
			case 1:
				_eShopType = E_ITEMTYPE.PLAYERCARD;
				break;
			case 9:
				switch (_iItemCategoryOption)
				{
				case 1:
					_eShopType = E_ITEMTYPE.GOLDENBALL;
					break;

				case 2:
					_eShopType = E_ITEMTYPE.GAMEMONEY;
					break;

				case 3:
					_eShopType = E_ITEMTYPE.TICKET;
					break;
				}
				break;
			default:
				_eShopType = E_ITEMTYPE.ITEM;
				break;
			}

			_iItemID						= iItemID;
			_iShopIndex						= iShopIndex;
			_strItemName					= strItemName;
			_strItemGroupName				= strItemGroupName;
			_strItemDescription				= strItemDescription;
			_strItemDescription2			= strItemDescription2;
			_iUseType						= iUseType;
			_iSellType						= iSellType;
			_iCurrencyType					= iCurrencyType;
			_strCurrencyValue				= strCurrencyValue;
			_strCurrencyMark				= string.Empty;
			_iResImageID					= iResImageID;
			_iItemCount						= iItemCount;
			_iItemLevel						= iItemLevel;
			_iBonusFPoint					= iBonusFPoint;
			_iBonusDPoint					= iBonusDPoint;
			_iItemParam1					= iItemParam1;
			_iItemParam2					= iItemParam2;
			_iItemParam3					= iItemParam3;
			_iItemParam4					= iItemParam4;
			_iBonusItemID					= iBonusItemID;
			_strPurchaseID_ios				= strPurchaseID_ios;
			_strPurchaseID_android			= strPurchaseID_android;
			_strPurchaseID_naver			= strPurchaseID_naver;
			_iSaleType						= iSaleType;
			_iSaleTypeSheet					= 0;
			// Sale times start at the DateTime default and _iSaleTypeSheet at 0. _iUserType and
			// _iMarketType are not assigned in this constructor.
			_timeSaleStart					= new DateTime();
			_timeSaleFinish					= new DateTime();
			_strCurrencyValueJPY			= strCurrencyValueJPY;
			_strCurrencyValueUSD			= strCurrencyValueUSD;

			// Both sell dates must follow the layout yyyy.MM.dd HH:mm:ss. Characters 0-9 hold the
			// date, split on '.', and characters 11-18 hold the time, split on ':'. A shorter
			// string makes Substring throw and a non-numeric part makes short.Parse throw, so
			// construction fails.
			string[] dateCutArray			= strSellStartDate.Substring(0, 10).Split('.');
			string[] timeCutArray			= strSellStartDate.Substring(11, 8).Split(':');
			_timeSellStart					= new DateTime(short.Parse(dateCutArray[0]), short.Parse(dateCutArray[1]), short.Parse(dateCutArray[2]),
															short.Parse(timeCutArray[0]), short.Parse(timeCutArray[1]), short.Parse(timeCutArray[2]));
					
			dateCutArray					= strSellFinishDate.Substring(0, 10).Split('.');
			timeCutArray					= strSellFinishDate.Substring(11, 8).Split(':');
			_timeSellFinish					= new DateTime(short.Parse(dateCutArray[0]), short.Parse(dateCutArray[1]), short.Parse(dateCutArray[2]),
															short.Parse(timeCutArray[0]), short.Parse(timeCutArray[1]), short.Parse(timeCutArray[2]));

			// 판매 기간 확인
			if (_iSellType != 0) {
				// Compares against the local clock once, at construction time. A sellable item
				// whose window has not yet started, or has already ended, gets _iSellType 0; an
				// item already at 0 is left as it is.
				if (DateTime.Now.Ticks < _timeSellStart.Ticks || _timeSellFinish.Ticks < DateTime.Now.Ticks)
					_iSellType = 0;
			}

			_iPriorityItemID = 0;
			_iDailyType = iDailyType;

			// 상품 소속 구분
			_iGroupType = iGroupType;
			_bSelected = false;
		}
	}

	public class STInven
	{
		public short		sInvenSlotID;
		public int			iItemID;
		public short		sItemType;
		public short		sItemCount;
		public int			iInvenRegDate;
		public byte			byIsuse;
		public short		sItemUseDay;
		public int			iItemUseStartDate;
		public int			iItemUseEndDate;

		public int			iParam1Value;
		public int			iParam2Value;
		public int			iParam3Value;
		public int			iParam4Value;
		public byte			iItemSeasonType;
		public int			iItemSeasonStart;
		public int			iItemSeasonEnd;

		public STInven(short sInvenSlotID, int iItemID, short sItemType, short sItemCount, int iInvenRegDate,
		               byte byIsuse, short sItemUseDay, int iItemUseStartDate, int iItemUseEndDate,
		               int iParam1Value, int iParam2Value, int iParam3Value, int iParam4Value, 
		               byte iItemSeasonType, int iItemSeasonStart, int iItemSeasonEnd)
		{
			this.sInvenSlotID			= sInvenSlotID;
			this.iItemID				= iItemID;
			this.sItemType				= sItemType;
			this.sItemCount				= sItemCount;
			this.iInvenRegDate			= iInvenRegDate;
			this.byIsuse				= byIsuse;
			this.sItemUseDay			= sItemUseDay;
			this.iItemUseStartDate		= iItemUseStartDate;
			this.iItemUseEndDate		= iItemUseEndDate;
			this.iParam1Value			= iParam1Value;
			this.iParam2Value			= iParam2Value;
			this.iParam3Value			= iParam3Value;
			this.iParam4Value			= iParam4Value;
			this.iItemSeasonType		= iItemSeasonType;
			this.iItemSeasonStart		= iItemSeasonStart;
			this.iItemSeasonEnd			= iItemSeasonEnd;
		}
	}

	public class STItemGroupList
	{
		public int					_iIndex;
		public int					_iParam1Value;
		public int					_iParam2Value;	// 선수카드(유니폼) 자세 타입
		public List<STInven>		_listInven;		// 인벤토리 슬롯
		public int					_iItemCount;	// ss+ 선수 몇장인지
		public int					_iItemType;
		public string				_strItemName;
		public string				_strDescription;
		public int					_iResImageID;

		public bool					_bSelect;
		public string				_strGameObjectName;
	}

	public class STUniformInfo
	{
		public int		iItemID;
		public int		iUniformHP;
		public int		iUniformHG;
		public int		iUniformAP;
		public int		iUniformAG;
		
		/// <summary>
		/// The arguments map in order: iUniform1 to HP, iUniform2 to HG, iUniform3 to AP and
		/// iUniform4 to AG.
		/// </summary>
		public STUniformInfo(int iItemID, int iUniform1, int iUniform2, int iUniform3, int iUniform4)
		{
			this.iItemID		= iItemID;
			this.iUniformHP		= iUniform1;
			this.iUniformHG		= iUniform2;
			this.iUniformAP		= iUniform3;
			this.iUniformAG		= iUniform4;
		}
	}

	public class STLeagueTable
	{
		public uint			uiTeamID;
		public int			iUserNumber;
		public string		strTeamName;
		public E_GAMESTYPE	eGamesType;
		public short		sGames;
		public short		sWin;
		public short		sDraw;
		public short		sLose;
		public short		sGoals;
		public short		sConc;
		public short		sGD;
		public short		sPts;
		public int			iEmblem;
		public int			iRank;
		public int			iUpDown;
		public int			iBJ;

		/// <summary>
		/// Only the team name is given a value here; every count, id and rank starts at 0.
		/// </summary>
		public STLeagueTable()
		{
			strTeamName		= string.Empty;
		}
	}
	
	public class STLeagueResult
	{
		public int			iGameID;
		public E_GAMESTYPE	eGameType;
		public int			iGameLevel;
		public short		sRank;
		public short		sMatchCount;
		public short		sWinCount;
		public short		sLoseCount;
		public short		sDrawCount;
		public short		sGSCount;
		public short		sGPCount;
		public short		sPoint;
	}

	public class STSchedule
	{
		public int			iGameID;
		public int			iScheduleID;

		public long			lTime;
		public T3Time		time;			// 라운드 시간 - 서버에서 accu 로 셋팅되어 내려옴 - Clnt 에서는 한국기준으로 셋팅 ( 일본 기준의 경기가 있더라도. )
		public T3Time		timeReal;		// 로컬 시간

		public E_GAMESTYPE	eGameType;
		public int			iGameLevel;
		public int			iGameNode;

		public ushort		usRound;

		public E_HOMEAWAY	eHomeAway;

		public string		strTeamName;
		public uint			uiTeamID;
		public int			iUserNumber;
		public int			iEmblem;

		public E_RESULT		eResult;

		public byte			byGoal1;
		public byte			byGoal2;

		public byte			byGoalPS1;
		public byte			byGoalPS2;

		public E_REWARD_ICON eReward;
		public byte			byLineUp1;
		public byte			byLineUp2;

		public int			iBJ;

		public E_MATCH_RESULT ePredict;

		/// <summary>
		/// eReward starts as HIDE; the other fields keep their default values.
		/// </summary>
		public STSchedule()
		{
			iGameID			= 0;
			eReward			= E_REWARD_ICON.HIDE;
		}
		
		/// <summary>
		/// Treats byGoal1 as the home side's goals and byGoal2 as the away side's, so an away
		/// schedule with byGoal1 2 and byGoal2 1 gives LOSE. Every path returns WIN, DRAW or LOSE,
		/// never NONE. The penalty goals byGoalPS1 and byGoalPS2 are not consulted.
		/// </summary>
		public E_MATCH_RESULT GetMatchResult()
		{
			E_MATCH_RESULT eRET = E_MATCH_RESULT.NONE;
			
			int iSelfGoal;
			int iOppGoal;
			
			if (eHomeAway == E_HOMEAWAY.HOME){
				iSelfGoal = (int)byGoal1;
				iOppGoal = (int)byGoal2;
			}else{
				iSelfGoal = (int)byGoal2;
				iOppGoal = (int)byGoal1;
			}
			
			if (iSelfGoal > iOppGoal)
				eRET = E_MATCH_RESULT.WIN;
			else if (iSelfGoal == iOppGoal)
				eRET = E_MATCH_RESULT.DRAW;
			else
				eRET = E_MATCH_RESULT.LOSE;
			
			return eRET;
		}
	}
	
	public class STPlayerPack
	{
		public int		_iIndex;
		public short	_sNation;
		public short	_sEmblem;
	}
}
