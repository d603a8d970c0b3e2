/*
 * Holds the tactic constants and enumerations that vsmMatchFormation uses to size and fill a
 * formation's tactic arrays. Enums number their members from 0, and most end in a _Total or Max
 * member equal to their member count. FmtFormation uses those counts as array lengths:
 * StrategyOption gives 40, TeamSetPiece and PersonalSetPiece 6, KeyPlayer 23, and AutoChangeOption
 * 6. The FMT_ENC_ constants give the widths of encoded fields. Each option enum defines integer
 * codes, so reordering its members changes the number every later member stands for.
 */
using UnityEngine;

public class vsmDetailTactics
{
	/// 
	/// Definition of Player List counts
	/// 
	public const int	FMT_MAX_NUM_STARTING									=	11;
	/// <summary>
	/// Total player slots are 11 starters plus vsmMatchFormation.FMT_MAX_NUM_SUBST (7), which gives
	/// 18, so changing either constant changes this one.
	/// </summary>
	public const int	FMT_MAX_NUM_PLAYER										=	FMT_MAX_NUM_STARTING + vsmMatchFormation.FMT_MAX_NUM_SUBST;
	/// 
	/// Definition of Formation Encode Length using 64Bits
	/// 
	public const int	FMT_ENC_EFmtLocVertical									=	3;
	/// <summary>
	/// A width of 3 gives 8 codes, which covers EFmtLocHorizontal's values 0 to 5.
	/// </summary>
	public const int	FMT_ENC_EFmtLocHorizontal								=	3;
	/// <summary>
	/// A width of 2 gives 4 codes, and EFmtOverlapType only reaches 3 because eFmtOvrTypeNever
	/// shares 0 with eFmtOvrTypeNone.
	/// </summary>
	public const int	FMT_ENC_EFmtOverlapType									=	2;
	/// <summary>
	/// A width of 2 gives only 4 codes (0 to 3), while EFmtAttDefLine runs 0 to 6, so this width
	/// carries only the first four of its values.
	/// </summary>
	public const int	FMT_ENC_EFmtAttDefLineV1								=	2;
	/// <summary>
	/// A width of 3 gives 8 codes, covering EFmtAttDefLine's values 0 to 6.
	/// </summary>
	public const int	FMT_ENC_EFmtAttDefLine									=	3;
    public const int    FMT_ENC_VirticalDist                                    =   7;
    public const int    FMT_ENC_HundredFloat                                    =   7;
    public const int    FMT_ENC_DetailTacticOption                              =   4;   //   2^4=16
    public const int FMT_ENC_INT = 4;
    public const int FMT_ENC_KeyPlayerIndex = 32;
    /// <summary>
    /// A width of 2 gives 4 codes, enough for AutoChangeSet's values 0 to 2.
    /// </summary>
    public const int FMT_ENC_AutoChangeEnabled = 2;
    public const int FMT_ENC_AutoChangeOption = 6;
	/// <summary>
	/// Derived as 3 + 3 = 6: one vertical field plus one horizontal field, the same pair that
	/// FmtLocation holds.
	/// </summary>
	public const int	FMT_ENC_FmtLocation										=	FMT_ENC_EFmtLocVertical +		FMT_ENC_EFmtLocHorizontal;
	/// <summary>
	/// Derived as 2 + 6 = 8: an overlap type plus a location, matching the two members of
	/// FmtOverlapping.
	/// </summary>
	public const int	FMT_ENC_FmtOverlapping									=	FMT_ENC_EFmtOverlapType	+		FMT_ENC_FmtLocation;
	/// <summary>
	/// This is a literal, not a sum of the widths above, so changing any width leaves this value as
	/// it is.
	/// </summary>
	public const int    FMT_ENC_TOTAL_LEN                                       =	3363;
	/// <summary>
	/// This is also a literal and does not follow changes to the widths above.
	/// </summary>
	public const int FMT_ENC_FMT_LEN = 66;
	/// <summary>
	/// Holds the on/off value for an auto-change set; eAutoChangeSet_Total is the count, 2.
	/// </summary>
	public enum AutoChangeSet : int
	{
		eAutoChangeSet_Disabled = 0,
		eAutoChangeSet_Enabled,
		eAutoChangeSet_Total
	}
	/// <summary>
	/// eAutoChangeOption_total is 6, counting the two reserved entries. It sizes
	/// PLAYER_AUTO_CHANGE_SET.iChangeOption and PLAYER_AUTO_CHANGE.astAutoChangeSet, and it sets
	/// TACTIC_AUTO_CHANGE_CONST.CHANGE_SET_MAX_IND, so adding a member here grows all three.
	/// </summary>
	public enum AutoChangeOption : int
	{
		eAutoChangeOption_TIME = 0,
		eAutoChangeOption_HP,
		eAutoChangeOption_POSITION,
		eAutoChangeOption_POSITION_ABILITY,
		eAutoChangeOption_5_reserved,
		eAutoChangeOption_6_reserved,
		eAutoChangeOption_total
	}

	public enum Auto : int
	{
		eAutoChangeSet	=	6,
	}



	/// <summary>
	/// Each auto-change sub-enum starts at 0 and ends in a _Total count: 6 here, and 5 for HP,
	/// POSITION and POSITION_ABILITY. Inserting a member before _Total shifts the code of every
	/// member after it.
	/// </summary>
	public enum AutoChangeOption_TIME : int
	{
		eAutoChangeOption_TIME_1stHalf10Min = 0,
		eAutoChangeOption_TIME_1stHalf20Min,
		eAutoChangeOption_TIME_1stHalf30Min,
		eAutoChangeOption_TIME_2ndHalf10Min,
		eAutoChangeOption_TIME_2ndHalf20Min,
		eAutoChangeOption_TIME_2ndHalf30Min,
		eAutoChangeOption_TIME_Total
	}
	public enum AutoChangeOption_HP : int
	{
		eAutoChangeOption_HP_90 = 0,
		eAutoChangeOption_HP_80,
		eAutoChangeOption_HP_70,
		eAutoChangeOption_HP_60,
		eAutoChangeOption_HP_50,
		eAutoChangeOption_HP_Total
	}
	public enum AutoChangeOption_POSITION : int
	{
		eAutoChangeOption_POSITION_ALL = 0,
		eAutoChangeOption_POSITION_FW,
		eAutoChangeOption_POSITION_MF,
		eAutoChangeOption_POSITION_DF,
		eAutoChangeOption_POSITION_GK,
		eAutoChangeOption_POSITION_Total
	}
	public enum AutoChangeOption_POSITION_ABILITY : int
	{
		eAutoChangeOption_POSITION_ABILITY_A = 0,
		eAutoChangeOption_POSITION_ABILITY_B,
		eAutoChangeOption_POSITION_ABILITY_C,
		eAutoChangeOption_POSITION_ABILITY_D,
		eAutoChangeOption_POSITION_ABILITY_E,
		eAutoChangeOption_POSITION_ABILITY_Total
	}

	/// <summary>
	/// eStrategyOptionMax (40) is the length of FmtFormation.iDetailStrategyOption and the second
	/// dimension of iDetailStrategyOptionPersonal. With the Dummy entries counted,
	/// eStrategyOption_PressDefence sits at 20 and the last Dummy at 39. Removing or inserting any
	/// entry moves every index after it.
	/// </summary>
	public enum StrategyOption : int
	{
		eStrategyOption_PassType = 0,
		eStrategyOption_PassDirection,
		eStrategyOption_CrossFrom,
		eStrategyOption_CrossTarget,
		eStrategyOption_TargeterPassType,
		eStrategyOption_MidShoot,
		eStrategyOption_Dribble,
		eStrategyOption_ThroughPass,
		eStrategyOption_Overlapping,
		eStrategyOption_Cross,
		eStrategyOption_WidePlay,
		eStrategyOption_OffensiveLineDepth,
		eStrategyOption_OffensiveTempo,
		eStrategyOption_OffensiveWidth,
		eStrategyOption_Dummy6,
		eStrategyOption_Dummy7,
		eStrategyOption_Dummy8,
		eStrategyOption_Dummy9,
		eStrategyOption_Dummy10,
		eStrategyOption_Dummy11,
		eStrategyOption_PressDefence,
		eStrategyOption_LocalOrMantoManDefence,
		eStrategyOption_DefenceLine,
		eStrategyOption_Tackle,
		eStrategyOption_TacklePower,
		eStrategyOption_FormationWidth,
		eStrategyOption_PlayTempo,
		eStrategyOption_OffsideTrap,
		eStrategyOption_CounterAttack,
		eStrategyOption_Dummy12,
		eStrategyOption_Dummy13,
		eStrategyOption_Dummy14,
		eStrategyOption_Dummy15,
		eStrategyOption_Dummy16,
		eStrategyOption_Dummy17,
		eStrategyOption_Dummy18,
		eStrategyOption_Dummy19,
		eStrategyOption_Dummy20,
		eStrategyOption_Dummy21,
		eStrategyOption_Dummy22,
		eStrategyOptionMax
	}
	/// <summary>
	/// FollowTeam is 0, which is also the value each element of a new int array starts with, so an
	/// unset option reads as FollowTeam. The same holds for every Strategy_ enum here except
	/// Strategy_WidePlay.
	/// </summary>
	public enum Strategy_Common : int
	{
		eStrategy_Common_FollowTeam = 0,
		eStrategy_Common_Always,
		eStrategy_Common_Often,
		eStrategy_Common_AlmostNot,
		eStrategy_Common_Total
	}
	public enum Strategy_PassType : int
	{
		eStrategy_PassType_FollowTeam = 0,
		eStrategy_PassType_Short,
		eStrategy_PassType_Normal,
		eStrategy_PassType_Long,
		eStrategy_PassType_Direct,
		eStrategy_PassType_Mix,
		eStrategy_PassType_Total
	}
	public enum Strategy_AttackDirection : int
	{
		eStrategy_AttackDirection_FollowTeam = 0,
		eStrategy_AttackDirection_Left,
		eStrategy_AttackDirection_Right,
		eStrategy_AttackDirection_Center,
		eStrategy_AttackDirection_Side,
		eStrategy_AttackDirection_Mix,
		eStrategy_AttackDirection_Total
	}
	public enum Strategy_CrossFrom : int
	{
		eStrategy_CrossFrom_FollowTeam = 0,
		eStrategy_CrossFrom_Side,
		eStrategy_CrossFrom_Far,
		eStrategy_CrossFrom_Mix,
		eStrategy_CrossFrom_Total
	}
	public enum Strategy_CrossTarget : int
	{
		eStrategy_CrossTarget_FollowTeam = 0,
		eStrategy_CrossTarget_CloseGoalPost,
		eStrategy_CrossTarget_ParGoalPost,
		eStrategy_CrossTarget_CenterPenalty,
		eStrategy_CrossTarget_Mix,
		eStrategy_CrossTarget_Total
	}
	public enum Strategy_TargeterPassType : int
	{
		eStrategy_TargeterPassType_FollowTeam = 0,
		eStrategy_TargeterPassType_Head,
		eStrategy_TargeterPassType_Foot,
		eStrategy_TargeterPassType_Close,
		eStrategy_TargeterPassType_Mix,
		eStrategy_TargeterPassType_Total
	}
	public enum Strategy_MidShoot : int
	{
		eStrategy_MidShoot_FollowTeam = 0,
		eStrategy_MidShoot_Always,
		eStrategy_MidShoot_Chance,
		eStrategy_MidShoot_AlmostNot,
		eStrategy_MidShoot_Total
	}
	public enum Strategy_Dribble : int
	{
		eStrategy_Dribble_FollowTeam = 0,
		eStrategy_Dribble_Always,
		eStrategy_Dribble_Often,
		eStrategy_Dribble_AlmostNot,
		eStrategy_Dribble_Total
	}
	public enum Strategy_ThroughPass : int
	{
		eStrategy_ThroughPass_FollowTeam = 0,
		eStrategy_ThroughPass_Always,
		eStrategy_ThroughPass_Often,
		eStrategy_ThroughPass_AlmostNot,
		eStrategy_ThroughPass_Total
	}
	public enum Strategy_Overlapping : int
	{
		eStrategy_Overlapping_FollowTeam	= 	0,
		eStrategy_Overlapping_Always,
		eStrategy_Overlapping_Often,
		eStrategy_Overlapping_AlmostNot,
		eStrategy_Overlapping_Total
	}
	/// <summary>
	/// This enum has no FollowTeam member: 0 is eStrategy_WidePlay_CenterToSide, so a zero-filled
	/// entry reads as that choice.
	/// </summary>
	public enum Strategy_WidePlay : int
	{
		eStrategy_WidePlay_CenterToSide	=	0,
		eStrategy_WidePlay_SideToCenter,
		eStrategy_WidePlay_SideOnly,
		eStrategy_WidePlay_Basic,
		eStrategy_WidePlay_Mix,
		eStrategy_WidePlay_Total
	}
	/// <summary>
	/// Numbered the same as StrategyOption_PressDefence further down, FollowTeam 0 through Total 6,
	/// so an int code names the same position in either enum.
	/// </summary>
	public enum Strategy_PressDefence : int
	{
		eStrategy_PressDefence_FollowTeam = 0,
		eStrategy_PressDefence_Penalty,
		eStrategy_PressDefence_40,
		eStrategy_PressDefence_60,
		eStrategy_PressDefence_80,
		eStrategy_PressDefence_100,
		eStrategy_PressDefence_Total
	}
	/// <summary>
	/// Matches StrategyOption_LocalOrMantoManDefence member for member, 0 through Total 3.
	/// </summary>
	public enum Strategy_LocalOrMantoManDefence : int
	{
		eStrategy_LocalOrMantoManDefence_FollowTeam = 0,
		eStrategy_LocalOrMantoManDefence_Local,
		eStrategy_LocalOrMantoManDefence_ManToMan,
		eStrategy_LocalOrMantoManDefence_Total
	}
	public enum Strategy_DefenceLine : int
	{
		eStrategy_DefenceLine_FollowTeam	=	0,
		eStrategy_DefenceLine_MostDefencive,
		eStrategy_DefenceLine_Defencive,
		eStrategy_DefenceLine_Normal,
		eStrategy_DefenceLine_Offencive,
		eStrategy_DefenceLine_MostOffencive,
		eStrategy_DefenceLine_Total
	}
	public enum Strategy_Tackle : int
	{
		eStrategy_Tackle_FollowTeam		=	0,
		eStrategy_Tackle_Always,
		eStrategy_Tackle_Often,
		eStrategy_Tackle_AlmostNot,
		eStrategy_Tackle_Total
	}
	public enum Strategy_TacklePower : int
	{
		eStrategy_TacklePower_FollowTeam	=	0,
		eStrategy_TacklePower_Powerful,
		eStrategy_TacklePower_Normal,
		eStrategy_TacklePower_Weak,
		eStrategy_TacklePower_Total,
	}
	public enum Strategy_FormationWidth : int
	{
		eStrategy_FormationWidth_FollowTeam	=	0,
		eStrategy_FormationWidth_VeryWide,
		eStrategy_FormationWidth_Wide,
		eStrategy_FormationWidth_Normal,
		eStrategy_FormationWidth_Narrow,
		eStrategy_FormationWidth_VeryNarrow,
		eStrategy_FormationWidth_Total
	}
	public enum Strategy_PlayTempo : int
	{
		eStrategy_PlayTempo_FollowTeam = 0,
		eStrategy_PlayTempo_Fast,
		eStrategy_PlayTempo_Slow,
		eStrategy_PlayTempo_Normal,
		eStrategy_PlayTempo_Total
	}
	public enum Strategy_OffsideTrap : int
	{
		eStrategy_OffsideTrap_FollowTeam	=	0,
		eStrategy_OffsideTrap_Use,
		eStrategy_OffsideTrap_NotUse,
		eStrategy_OffsideTrap_Total
	}
	public enum Strategy_CounterAttack : int
	{
		eStrategy_CounterAttack_FollowTeam	=	0,
		eStrategy_CounterAttack_Use,
		eStrategy_CounterAttack_NotUse,
		eStrategy_CounterAttack_Total
	}

	/// <summary>
	/// eTeamSetPiece_Total (6) is the length of FmtFormation.iDetailTeamSetPieceOption, with
	/// separate L and R entries for each kind of set piece.
	/// </summary>
	public enum TeamSetPiece : int
	{
		eTeamSetPiece_FreeKickL	=	0,			
		eTeamSetPiece_FreeKickR,		
		eTeamSetPiece_CornerKickL,	
		eTeamSetPiece_CornerKickR,	
		eTeamSetPiece_ThrowInKickL,
		eTeamSetPiece_ThrowInKickR,
		eTeamSetPiece_Total
	}
	/// <summary>
	/// ePersonalSetPiece_Total (6) is the second dimension of
	/// FmtFormation.iDetailPersonalSetPieceOption. That gives 11 x 6 entries, one row per starting
	/// slot.
	/// </summary>
	public enum PersonalSetPiece : int
	{
		ePersonalSetPiece_FreeKickAtk = 0,	
		ePersonalSetPiece_FreeKickDef,		
		ePersonalSetPiece_CornerKickAtk,		
		ePersonalSetPiece_CornerKickDef,		
		ePersonalSetPiece_ThrowInKickAtk,	
		ePersonalSetPiece_ThrowInKickDef,	
		ePersonalSetPiece_Total							
	}
	/// <summary>
	/// In this and the other set-piece choice enums, 0 is a real choice (ShortPass here) rather
	/// than a follow-team value, so a zero-filled entry selects it.
	/// </summary>
	public enum TeamSetPiece_CornerKick : int
	{
		eTeamSetPiece_CornerKick_ShortPass = 0,
		eTeamSetPiece_CornerKick_CloseGoalPost,
		eTeamSetPiece_CornerKick_FarGoalPost,
		eTeamSetPiece_CornerKick_Penalty,
		eTeamSetPiece_CornerKick_GoalArea,
		eTeamSetPiece_CornerKick_Mix,
		eTeamSetPiece_CornerKick_Total
	}
	public enum TeamSetPiece_FreeKick : int
	{
		eTeamSetPiece_FreeKick_ShortPass = 0,
		eTeamSetPiece_FreeKick_LongPass,
		eTeamSetPiece_FreeKick_CloseGoalPost,
		eTeamSetPiece_FreeKick_FarGoalPost,
		eTeamSetPiece_FreeKick_Center,
		eTeamSetPiece_FreeKick_HeadingTarget,
		eTeamSetPiece_FreeKick_Mix,
		eTeamSetPiece_FreeKick_Total
	}
	public enum TeamSetPiece_ThrowIn : int
	{
		eTeamSetPiece_ThrowIn_Short = 0,
		eTeamSetPiece_ThrowIn_Long,
		eTeamSetPiece_ThrowIn_Fast,
		eTeamSetPiece_ThrowIn_Mix,
		eTeamSetPiece_ThrowIn_Total
	}

	public enum PersonalSetPiece_FreeKickAtk : int
	{
		ePersonalSetPiece_FreeKickAtk_Defence = 0,
		ePersonalSetPiece_FreeKickAtk_ReadyAttack,
		ePersonalSetPiece_FreeKickAtk_FakeWall,
		ePersonalSetPiece_FreeKickAtk_DisturbGK,
		ePersonalSetPiece_FreeKickAtk_BehindKicker,
		ePersonalSetPiece_FreeKickAtk_Total
	}
	public enum PersonalSetPiece_FreeKickDef : int
	{
		ePersonalSetPiece_FreeKickDef_Mark = 0,
		ePersonalSetPiece_FreeKickDef_HalfLine,
		ePersonalSetPiece_FreeKickDef_Wall,
		ePersonalSetPiece_FreeKickDef_CloseGoalPost,
		ePersonalSetPiece_FreeKickDef_FarGoalPost,
		ePersonalSetPiece_FreeKickDef_InPenaltyBox,
		ePersonalSetPiece_FreeKickDef_Total
	}
	public enum PersonalSetPiece_CornerKickAtk : int
	{
		ePersonalSetPiece_CornerKickAtk_Defence = 0,
		ePersonalSetPiece_CornerKickAtk_ReadyAttack,
		ePersonalSetPiece_CornerKickAtk_DisturbGK,
		ePersonalSetPiece_CornerKickAtk_BehindKicker,
		ePersonalSetPiece_CornerKickAtk_ClosePost,
		ePersonalSetPiece_CornerKickAtk_FarPost,
		ePersonalSetPiece_CornerKickAtk_LooseBall,
		ePersonalSetPiece_CornerKickAtk_Penalty,
		ePersonalSetPiece_CornerKickAtk_Total
	}
	public enum PersonalSetPiece_CornerKickDef : int
	{
		ePersonalSetPiece_CornerKickDef_Mark = 0,
		ePersonalSetPiece_CornerKickDef_HalfLine,
		ePersonalSetPiece_CornerKickDef_CloseGoalPost,
		ePersonalSetPiece_CornerKickDef_FarGoalPost,
		ePersonalSetPiece_CornerKickDef_CloseKicker,
		ePersonalSetPiece_CornerKickDef_Penalty,
		ePersonalSetPiece_CornerKickDef_Total
	}
	/// <summary>
	/// The count member here is named ePersonalSetPiece_ThrowIn_Total, and its value is 3.
	/// </summary>
	public enum PersonalSetPiece_ThrowInAtk : int
	{
		ePersonalSetPiece_ThrowInAtk_NearThrower = 0,
		ePersonalSetPiece_ThrowInAtk_ReadyAttack,
		ePersonalSetPiece_ThrowInAtk_Defence,
		ePersonalSetPiece_ThrowIn_Total
	}
	public enum PersonalSetPiece_ThrowInDef : int
	{
		ePersonalSetPiece_ThrowInDef_NearThrower = 0,
		ePersonalSetPiece_ThrowInDef_Defence,
		ePersonalSetPiece_ThrowInDef_MarkPlayer,
		ePersonalSetPiece_ThrowInDef_Total
	}

	/// <summary>
	/// eKeyPlayerKickerKind_Total (23) is the length of FmtFormation.iKeyPlayerUniqueIndex.
	/// PenaltyKicker is at 3, while PenaltyKicker2 to PenaltyKicker9 sit at 10 to 17, so the
	/// penalty takers do not form one contiguous range.
	/// </summary>
	public enum KeyPlayer : int
	{
		eKeyPlayerKind_Captain = 0						,	
		eKeyPlayerKind_PlayerMaker						,
		eKeyPlayerKickerKind_Targeter					,
		eKeyPlayerKickerKind_PenaltyKicker				,
		eKeyPlayerKickerKind_FreeKickerL					,
		eKeyPlayerKickerKind_FreeKickerR					,
		eKeyPlayerKickerKind_CornerKickerL				,
		eKeyPlayerKickerKind_CornerKickerR				,
		eKeyPlayerKickerKind_ThrowerL						,
		eKeyPlayerKickerKind_ThrowerR						,
		eKeyPlayerKickerKind_PenaltyKicker2				,
		eKeyPlayerKickerKind_PenaltyKicker3				,
		eKeyPlayerKickerKind_PenaltyKicker4				,
		eKeyPlayerKickerKind_PenaltyKicker5				,
		eKeyPlayerKickerKind_PenaltyKicker6				,
		eKeyPlayerKickerKind_PenaltyKicker7				,
		eKeyPlayerKickerKind_PenaltyKicker8				,
		eKeyPlayerKickerKind_PenaltyKicker9				,
		eKeyPlayerKickerKind_Reserved1				,
		eKeyPlayerKickerKind_Reserved2				,
		eKeyPlayerKickerKind_Reserved3				,
		eKeyPlayerKickerKind_Reserved4				,
		eKeyPlayerKickerKind_Reserved5				,
		eKeyPlayerKickerKind_Total			,																	
	}

    /// <summary>
    /// 11 equals FMT_MAX_NUM_STARTING, one past the last starting slot index (10), so it cannot
    /// clash with a slot in 0 to 10.
    /// </summary>
    public enum KeyPlayerIndex
    {
        eKeyPlayerIndex_None = 11
    }

    /// <summary>
    /// SSAtkOption and SSDefOption end in a _Total of 5. SSAtkOption2 and SSDefOption2 each have
    /// five members but no count member.
    /// </summary>
    public enum SSAtkOption
    {
        eStrategySimpleAtkOption_AllAttack = 0,
        eStrategySimpleAtkOption_CenterPress,
        eStrategySimpleAtkOption_Normal,
        eStrategySimpleAtkOption_AllPress,
        eStrategySimpleAtkOption_Technical,
        eStrategySimpleAtkOption_Total
    }

    public enum SSAtkOption2
    {
        eStrategySimpleAtkOption_All = 0,
        eStrategySimpleAtkOption_Side,
        eStrategySimpleAtkOption_Center,
        eStrategySimpleAtkOption_Air,
        eStrategySimpleAtkOption_Control
    }

    public enum SSDefOption
    {
        eStrategySimpleDefOption_LockDefence = 0,
        eStrategySimpleDefOption_AllDefence,
        eStrategySimpleDefOption_Normal,
        eStrategySimpleDefOption_Counter,
        eStrategySimpleDefOption_PressDef,
        eStrategySimpleDefOption_Total
    }

    public enum SSDefOption2
    {
        eStrategySimpleDefOption_All = 0,
        eStrategySimpleDefOption_Press,
        eStrategySimpleDefOption_Local,
        eStrategySimpleDefOption_ManToMan,
        eStrategySimpleDefOption_DoubleTeam
    }


    public enum StrategyOption_PressDefence
    {
        eStrategyOption_PressDefence_FollowTeam = 0,
        eStrategyOption_PressDefence_Penalty,
        eStrategyOption_PressDefence_40,
        eStrategyOption_PressDefence_60,
        eStrategyOption_PressDefence_80,
        eStrategyOption_PressDefence_100,
        eStrategyOption_PressDefence_Total
    }

    public enum StrategyOption_LocalOrMantoManDefence
    {
        eStrategyOption_LocalOrMantoManDefence_FollowTeam = 0,
        eStrategyOption_LocalOrMantoManDefence_Local,
        eStrategyOption_LocalOrMantoManDefence_ManToMan,
        eStrategyOption_LocalOrMantoManDefence_Total
    }
}
