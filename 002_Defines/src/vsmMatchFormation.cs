/*
 * Describes a formation: where each of the 11 starters stands on a grid of 6 rows by 5 columns,
 * their overlap settings, and the strategy, set-piece, key-player and auto-change arrays, all
 * sized from vsmDetailTactics counts. FmtLocationToPositinIdx folds a grid cell into a 16-entry
 * position index (FMT_POS_IDX). It collapses the five columns to three, then computes row * 3 +
 * column through FMT_PLAYER_GET_IDX_POSABIL. Arrays of class types are allocated, but their
 * elements start null.
 */
using UnityEngine;

// Match 에서 선수들의 배치와 Formation 정보
public class vsmMatchFormation
{
	/// <summary>
	/// Added to vsmDetailTactics.FMT_MAX_NUM_STARTING to give FMT_MAX_NUM_PLAYER, 11 + 7 = 18.
	/// </summary>
	public const int				FMT_MAX_NUM_SUBST			=	7;		//	Server 최대교체선수 수
	public const int				FMT_MAX_FORMATION_NAME		=	30;
	/// <summary>
	/// Resolves to 6, the count of AutoChangeOption members including the reserved ones.
	/// </summary>
	public enum TACTIC_AUTO_CHANGE_CONST { CHANGE_SET_MAX_IND = (int)vsmDetailTactics.AutoChangeOption.eAutoChangeOption_total }

	//
	//	■ 포메이션 데이타
	//

	// 진영
	public enum EFmtLocVertical : int
	{
		/// <summary>
		/// Row index runs from 0 (FW) to 5 (GK). FMT_POS_IDX multiplies it by 3, so the GK row
		/// starts at 15.
		/// </summary>
		eFmtLocVerticalFW				=	0,			// From	Defence		To			Attack
		eFmtLocVerticalAM				,
		eFmtLocVerticalMF				,
		eFmtLocVerticalDM				,
		eFmtLocVerticalDF				,
		eFmtLocVerticalGK				,
		eFmtLocVerticalMax
	};
	// Define 5 X 5 Horizontal Postion
	public const int				LOCATION_DEFINE_5_BY_5		=	1;
	// 좌 중 우
	public enum EFmtLocHorizontal : int
	{
		/// <summary>
		/// Five columns, from Left (0) to Right (4). FmtLocationToPositinIdx maps the three middle
		/// columns to the same center column.
		/// </summary>
		eFmtLocLeft						=	0,			// From	Defence		To			Attack
		eFmtLocCenterLeft				,
		eFmtLocCenterCenter				,
		eFmtLocCenterRight				,
		eFmtLocRight					,
		eFmtLocHorizontalMax
	};

	/// <summary>
	/// Both fields default to 0, so a new FmtLocation means row FW, column Left.
	/// </summary>
	[System.Serializable]
	public class FmtLocation
	{
		public EFmtLocVertical			line			;
		public EFmtLocHorizontal		seq				;
	};

	// 포지션 어빌리티
	public const int				FMT_PLAYER_MAX_NUM_POSABIL	=	16	;
	/// <summary>
	/// Center is 0 here, while Left is 0 in EFmtLocHorizontal, so casting one enum to the other
	/// would change the column. FmtLocationToPositinIdx maps between them with a switch instead.
	/// </summary>
	public enum EFmtPosHorizontal : int
	{
		eFmtHorizonCenter	=	0,	// 중심
		eFmtHorizonLeft		,		// 왼쪽
		eFmtHorizonRight	,		// 오른쪽
		eFmtHorizonMax 
	};

	// 오버래핑
	public enum EFmtOverlapType : int
	{
		eFmtOvrTypeNone				=	0,					//Overlabb not make option
		/// <summary>
		/// Alias of eFmtOvrTypeNone: both are 0, so the next member is 1 and eFmtOvrMax ends at 3.
		/// </summary>
		eFmtOvrTypeNever			=	eFmtOvrTypeNone,
		eFmtOvrTypeSideDependant	,							// Overwrap depent
		eFmtOvrTypeAlways			,							// Always Overwrap
		eFmtOvrMax
	};

	// 스트레티지에서 수비 Line을 정할때 쓰는 공격속성
	public enum EFmtAttDefLine : int
	{
		/// <summary>
		/// Values run 0 to 5 with eFmtAttDef_max at 6, which fits the 3-wide
		/// FMT_ENC_EFmtAttDefLine.
		/// </summary>
		eFmtAttDef_OverFW		= 	0,							// ~~~  앞라인
		eFmtAttDef_underFW		,								// ~ 앞라인 후보
		eFmtAttDef_underAM		, 								// ~ 전공격수
		eFmtAttDef_underMF		,								// ~ 중미
		eFmtAttDef_underDM		,								// ~ 후미
		eFmtAttDef_underDF		,								// ~ 수비
		eFmtAttDef_max
	};

	// 수비라인 과 공격수 위치
	[System.Serializable]
	public class FmtOverlapping
	{
		public EFmtOverlapType			ovrType			; 
		/// <summary>
		/// Created inline so each new FmtOverlapping has a location object, unlike the array slots
		/// in FmtFormation.
		/// </summary>
		public	FmtLocation				ovrLoc	= new FmtLocation();		// 오버래퍼의 누구와 겹칠것이냐
	};

	// 수동팀전술
	
    [System.Serializable]
    public class PLAYER_AUTO_CHANGE_SET
    {
	    public int                               iChangeSetEnabled;
	    /// <summary>
	    /// Six slots, one per AutoChangeOption member.
	    /// </summary>
	    public int[]                             iChangeOption = new  int[ (int)vsmDetailTactics.AutoChangeOption.eAutoChangeOption_total];
    };

    [System.Serializable]
    public class PLAYER_AUTO_CHANGE
    {
        public	int								iIsAllOptionEnable;
	    /// <summary>
	    /// Six references that start null. No PLAYER_AUTO_CHANGE_SET is built here, so each slot
	    /// needs assigning before its fields are read.
	    /// </summary>
	    public	PLAYER_AUTO_CHANGE_SET[]                  astAutoChangeSet = new PLAYER_AUTO_CHANGE_SET[(int)vsmDetailTactics.AutoChangeOption.eAutoChangeOption_total];
    };

	// Formation.
    [System.Serializable]
	public class FmtFormation
	{
		public const int			MAX_NUM_OF_FIELD_PLAYERS = vsmDetailTactics.FMT_MAX_NUM_STARTING;
		public string				strName;									// Formation 이름
		public EFmtAttDefLine		attLine				;						// 공격라인
		public EFmtAttDefLine		defLine				;						// 수비라인
		public float				overlapLine			;						// 오버램하는 FW의 Line을 Middle 태세로 가져오는 CONDITION
		public float				defLineAttRate		;						// 수비라인 높낮이를 공격시튜에이션(공의위치)에 대비시킬 RATIO
		public float				widthRate			;						// 공격폭.?
		public int					iAtkSimpleStrategyOption;
		public int					iDefSimpleStrategyOption;
		/// <summary>
		/// Eleven slots that start null, as do those of overlap below; this initializer creates no
		/// FmtLocation or FmtOverlapping objects.
		/// </summary>
		public FmtLocation[]		loc_normal	= new FmtLocation [ vsmDetailTactics.FMT_MAX_NUM_STARTING ];	// Line, Sequence (FROM Defence TO Attack)
		public FmtOverlapping[]		overlap		= new FmtOverlapping[ vsmDetailTactics.FMT_MAX_NUM_STARTING ];

		// 팀전술
		public int[]				iDetailStrategyOption = new  int[ (int)vsmDetailTactics.StrategyOption.eStrategyOptionMax ];
		/// <summary>
		/// 11 x 40 entries: one row of strategy options per starting slot, the per-player
		/// counterpart of iDetailStrategyOption.
		/// </summary>
		public int[,]                iDetailStrategyOptionPersonal = new int[ vsmDetailTactics.FMT_MAX_NUM_STARTING, (int)vsmDetailTactics.StrategyOption.eStrategyOptionMax];

		// 세트피스팀전술
		public int[]				iDetailTeamSetPieceOption			= new  int[ (int)vsmDetailTactics.TeamSetPiece.eTeamSetPiece_Total ];
		public	int[,]				iDetailPersonalSetPieceOption		= new int[ vsmDetailTactics.FMT_MAX_NUM_STARTING, (int)vsmDetailTactics.PersonalSetPiece.ePersonalSetPiece_Total ];
		// 키플레이어
		public ulong[] 			iKeyPlayerUniqueIndex				= new ulong[ (int)vsmDetailTactics.KeyPlayer.eKeyPlayerKickerKind_Total ];
		// 자동교체
		public	PLAYER_AUTO_CHANGE  stAutoChange = new PLAYER_AUTO_CHANGE();								// 자동교체
	};

	// 포지션 인덱스
	public enum FMT_POS_IDX : int
	{
        /// <summary>
        /// Index = row * 3 + column, with Center 0, Left 1 and Right 2; for example DML is DM (3) *
        /// 3 + Left (1) = 10. GK has only a center entry, so the named values run 0 to 15, 16 in
        /// all, matching FMT_PLAYER_MAX_NUM_POSABIL.
        /// </summary>
        FMT_POS_FC      =   (int)EFmtLocVertical.eFmtLocVerticalFW   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonCenter)	    ,	//0
        FMT_POS_FL      =   (int)EFmtLocVertical.eFmtLocVerticalFW   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonLeft)	    ,	//1
        FMT_POS_FR      =   (int)EFmtLocVertical.eFmtLocVerticalFW   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonRight)	    ,	//2
        FMT_POS_AMC     =   (int)EFmtLocVertical.eFmtLocVerticalAM   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonCenter)	    ,	//3
        FMT_POS_AML     =   (int)EFmtLocVertical.eFmtLocVerticalAM   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonLeft)	    ,	//4
        FMT_POS_AMR     =   (int)EFmtLocVertical.eFmtLocVerticalAM   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonRight)	    ,	//5
        FMT_POS_MC      =   (int)EFmtLocVertical.eFmtLocVerticalMF   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonCenter)	    ,	//6
        FMT_POS_ML      =   (int)EFmtLocVertical.eFmtLocVerticalMF   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonLeft)	    ,	//7
        FMT_POS_MR      =   (int)EFmtLocVertical.eFmtLocVerticalMF   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonRight)	    ,	//8
        FMT_POS_DMC     =   (int)EFmtLocVertical.eFmtLocVerticalDM   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonCenter)	    ,	//9
        FMT_POS_DML     =   (int)EFmtLocVertical.eFmtLocVerticalDM   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonLeft)	    ,	//10
        FMT_POS_DMR     =   (int)EFmtLocVertical.eFmtLocVerticalDM   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonRight)	    ,	//11
        FMT_POS_DC      =   (int)EFmtLocVertical.eFmtLocVerticalDF   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonCenter)	    ,	//12
        FMT_POS_DL      =   (int)EFmtLocVertical.eFmtLocVerticalDF   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonLeft)	    ,	//13
        FMT_POS_DR      =   (int)EFmtLocVertical.eFmtLocVerticalDF   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonRight)	,	//14
        FMT_POS_GK      =   (int)EFmtLocVertical.eFmtLocVerticalGK   *   3  +  (int)(EFmtPosHorizontal.eFmtHorizonCenter)	    ,	//15
	};

	/// <summary>
	/// There is no range check: GK (5) with eFmtHorizonRight (2) gives 17, which has no FMT_POS_IDX
	/// name.
	/// </summary>
	public static int FMT_PLAYER_GET_IDX_POSABIL( EFmtLocVertical locVertical, EFmtPosHorizontal posHorizontal )
	{
		return ((int)locVertical * 3 +  (int)posHorizontal);
	}

	/// <summary>
	/// pLoc must not be null, since its seq is read at once.
	/// </summary>
	public static FMT_POS_IDX FmtLocationToPositinIdx( FmtLocation pLoc )
	{
		// CenterLeft, CenterCenter and CenterRight all fold to the center column. For example,
		// line MF (2) with seq CenterRight gives 2 * 3 + 0 = 6, FMT_POS_MC, and line DF (4) with
		// seq Left gives 4 * 3 + 1 = 13, FMT_POS_DL. A seq outside the five columns, such as
		// eFmtLocHorizontalMax, falls through to FMT_POS_FC (0).
		switch( pLoc.seq )
		{
		case EFmtLocHorizontal.eFmtLocLeft:			return (FMT_POS_IDX)FMT_PLAYER_GET_IDX_POSABIL( pLoc.line, EFmtPosHorizontal.eFmtHorizonLeft   );
		case EFmtLocHorizontal.eFmtLocCenterLeft:		return (FMT_POS_IDX)FMT_PLAYER_GET_IDX_POSABIL( pLoc.line, EFmtPosHorizontal.eFmtHorizonCenter );
		case EFmtLocHorizontal.eFmtLocCenterCenter:		return (FMT_POS_IDX)FMT_PLAYER_GET_IDX_POSABIL( pLoc.line, EFmtPosHorizontal.eFmtHorizonCenter );
		case EFmtLocHorizontal.eFmtLocCenterRight:	return (FMT_POS_IDX)FMT_PLAYER_GET_IDX_POSABIL( pLoc.line, EFmtPosHorizontal.eFmtHorizonCenter );
		case EFmtLocHorizontal.eFmtLocRight:		return (FMT_POS_IDX)FMT_PLAYER_GET_IDX_POSABIL( pLoc.line, EFmtPosHorizontal.eFmtHorizonRight  );
		}

		// Dummy
		return FMT_POS_IDX.FMT_POS_FC;
	}
};
