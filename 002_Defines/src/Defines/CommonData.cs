/*
 * Holds the game's shared data records for players, teams, league matches and team history.
 * STPlayer keeps a player's ability arrays and derives per-category sums, a cost level and a
 * progress fraction from them, reading lookup tables through T3Lua. STTeamInfo groups players,
 * formations and team colours per lineup, and these lists are indexed by casting an E_LINEUP to
 * int. The match, record and history classes fill themselves field by field from a CIn stream.
 * Their Set and Parser methods must read fields in exactly the order the stream was written, or
 * every later field shifts.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Defines {
	#region Define Script Classes

	/// <summary>
	/// Per-player record. The int arrays are sized by enum COUNT values and indexed by casting
	/// those enums to int. Several category methods also rely on fixed index ranges of four
	/// abilities each.
	/// </summary>
	[Serializable]
	public class STPlayer
	{
		public UInt64 		ui64PlayerID;
		/// <summary>
		/// Private name cache. GetPlayerName fills it on demand, and SetPlayerName overrides or
		/// resets it.
		/// </summary>
		string				strName;
		public string 		strPlayerShort;
		public string 		strPlayerName;
		public int			iAge;
		public int			iHeight;
		public int			iWeight;
		public E_NATION		ePlayerNationID;						//	selected
		public int			iNationality;							
		public int			iHairStyle;
		public int			iHairColor;
		public int			iRace;									//	not use
		public int			iLicenseNumber;
		public int			iCostLevel;
		public int			iMaxCostLevel;	
		public Int64		lSeasonDate;
		public int			iExperience;
		public int			iResID;
		public int			iOriginID;
		public int 			iSeasonYear;
		public int 			iSeasonWeek;
		public int 			iSeasonID;
		public int			iHealth;
		public int 			iDailyCondition;
		public int			iPlayerPrice;
		public E_PLAYER_POS_AB	eBestPosAbType;
		public byte			byBestPosValue;
		public byte			byFootType;
		public byte			byPlayingClubID;				
		public int 			iPlayerGrade;							
		public int 			iEnchantLevel;	
		public int			iBonusEnchant;
		public int 			iBuffSeasonID;
		public E_CARDGRADE	ePlayerCardGrade;
		public int			iTeamID;
		public int 			iIndex;
		/// <summary>
		/// Base ability values, one per E_PLAYER_AB_TYPE. The category methods group indices 0-3,
		/// 4-7, 8-11, 12-15, 16-19 and 20-23 as OFF, DEF, PHY, TEC, MEN and GK.
		/// </summary>
		public int[]		aiAbValues = new int[(int)E_PLAYER_AB_TYPE.COUNT];
		public int[]		afPosAbValues = new int[(int)E_PLAYER_POS_AB.COUNT];
		public int[]		aiAbValuesEnchant = new int[(int)E_PLAYER_AB_TYPE.COUNT];
		public int[]		aiAbValuesFirstTeamColor = new int[(int)E_PLAYER_AB_TYPE.COUNT];
		public int[]		aiAbValuesSecondTeamColor = new int[(int)E_PLAYER_AB_TYPE.COUNT];
		public int[]		aiAbValuesThirdTeamColor = new int[(int)E_PLAYER_AB_TYPE.COUNT];
		/// <summary>
		/// Four triples of ints. GetAbCategoryEnchant reads the second of each triple as an
		/// E_PLAYER_AB_TYPE and the third as the bonus to add; the first element is not read in
		/// this class.
		/// </summary>
		public int[]		aiEvaluation = new int[4*3];
		public int[]		aiAbValuesBuff = new int[(int)E_PLAYER_AB_TYPE.COUNT];
		/// <summary>
		/// One formation index per lineup, read and written by (int)E_LINEUP. The constructor seeds
		/// it so those indexers have entries to hit.
		/// </summary>
		public List<int>	listTeamFormatIdx = new List<int>();

		public bool	bSelected;
		public bool bEnableTouch;
		
		public int iSelectType;
		
		public float fRate;
		           
		public object obj;

		/// <summary>
		/// Adds three entries of 100 so that lineups whose int value is 0, 1 or 2 can be indexed
		/// immediately. Any higher value makes the List indexer throw ArgumentOutOfRangeException.
		/// </summary>
		public STPlayer()
		{
			listTeamFormatIdx.Add(100);
			listTeamFormatIdx.Add(100);
			listTeamFormatIdx.Add(100);
		}

		~STPlayer()
		{
			listTeamFormatIdx.Clear();
			listTeamFormatIdx = null;
		}

		/// <summary>
		/// MemberwiseClone copies field references, so the ability arrays are shared between the
		/// copy and the original, and writing to one changes the other. Only listTeamFormatIdx is
		/// replaced, with the result of ExtensionMethod.DeepCopy.
		/// </summary>
		public STPlayer Clone()
		{
			STPlayer stPlayer = (STPlayer)this.MemberwiseClone();
			stPlayer.listTeamFormatIdx = ExtensionMethod.DeepCopy(listTeamFormatIdx);
			return stPlayer;
		}

		public void SetPlayerName(string strName){ this.strName = strName; }

		/// <summary>
		/// Resolves the name lazily. When no name is stored, it looks up iLicenseNumber in
		/// StringData.dicLicensePlayer and caches the result. If there is no entry, strName stays
		/// empty and the lookup runs again on the next call. Any exception is logged, and whatever
		/// strName holds at that point is returned.
		/// </summary>
		public string GetPlayerName()
		{
			try
			{
				if(strName == null || strName == string.Empty)
				{
					strName = string.Empty;
					if(StringData.dicLicensePlayer.ContainsKey(iLicenseNumber))
						strName = StringData.dicLicensePlayer[iLicenseNumber].GetName();
				}
			}
			catch ( Exception e )
			{
				Debug.Log("ex " + e.ToString());
			}
				return strName;
		}
		/// <summary>
		/// Scans the PlayerRelease table rows 1..PlayerRelease_count. Column 1 is matched against
		/// iEnchantLevel, column 2 against iCostLevel, and column 3 of the first matching row is
		/// returned. If no row matches both, the result is 0. Rows are 1-based, hence iRow = i + 1.
		/// </summary>
		public int GetReleaseMoney()
		{
			int iCount = T3Lua.GetInt("PlayerRelease_count");
			for(int i = 0 ; i < iCount ; i ++)
			{
				int iRow = i+1;
				int iEnchantLevel = T3Lua.GetInt("PlayerRelease", iRow, 1);
				if(this.iEnchantLevel == iEnchantLevel)
				{
					int iCostLevel = T3Lua.GetInt("PlayerRelease", iRow, 2);
					if(this.iCostLevel == iCostLevel)
						return T3Lua.GetInt("PlayerRelease", iRow, 3);
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns an empty string when iNationality is 0 or has no entry in
		/// StringData.dicPlayingNation.
		/// </summary>
		public string GetNationName()
		{
			string strNation = string.Empty;
			if(iNationality != 0 && StringData.dicPlayingNation.ContainsKey(iNationality))
				strNation = StringData.dicPlayingNation[iNationality].GetNation();
			return strNation;
		}

		public string GetPosAbName()
		{
			// The enum member name, lower-cased (for example ST gives "st").
			return eBestPosAbType.ToString().ToLower();
		}

		/// <summary>
		/// Collapses the best position into four groups. Every value not listed, including GK,
		/// falls to the default and returns GK.
		/// </summary>
		public E_PLAYER_POS_SIMPLE GetPosAbCategory()
		{
			switch(eBestPosAbType)
			{
			case E_PLAYER_POS_AB.ST:
			case E_PLAYER_POS_AB.LWF:
			case E_PLAYER_POS_AB.RWF:
				return E_PLAYER_POS_SIMPLE.FW;
			case E_PLAYER_POS_AB.CAM:
			case E_PLAYER_POS_AB.LWM:
			case E_PLAYER_POS_AB.RWM:
			case E_PLAYER_POS_AB.CM:
			case E_PLAYER_POS_AB.LM:
			case E_PLAYER_POS_AB.RM:
			case E_PLAYER_POS_AB.CDM:
				return E_PLAYER_POS_SIMPLE.MF;
			case E_PLAYER_POS_AB.LWB:
			case E_PLAYER_POS_AB.RWB:
			case E_PLAYER_POS_AB.CB:
			case E_PLAYER_POS_AB.LB:
			case E_PLAYER_POS_AB.RB:
				return E_PLAYER_POS_SIMPLE.DF;
			default :
				return E_PLAYER_POS_SIMPLE.GK;
			}
		}

		/// <summary>
		/// Same grouping as GetPosAbCategory, with one fixed colour per group given as 0-255
		/// channels divided by 255. The default colour covers GK and any unlisted value.
		/// </summary>
		public Color GetPosAbColor()
		{
			switch(eBestPosAbType)
			{
			case E_PLAYER_POS_AB.ST:
			case E_PLAYER_POS_AB.LWF:
			case E_PLAYER_POS_AB.RWF:
				return new Color(231f/255f, 0f, 60f/255f);
			case E_PLAYER_POS_AB.CAM:
			case E_PLAYER_POS_AB.LWM:
			case E_PLAYER_POS_AB.RWM:
			case E_PLAYER_POS_AB.CM:
			case E_PLAYER_POS_AB.LM:
			case E_PLAYER_POS_AB.RM:
			case E_PLAYER_POS_AB.CDM:
				return new Color(47f/255f, 127f/255f, 60f/255f);
			case E_PLAYER_POS_AB.LWB:
			case E_PLAYER_POS_AB.RWB:
			case E_PLAYER_POS_AB.CB:
			case E_PLAYER_POS_AB.LB:
			case E_PLAYER_POS_AB.RB:
				return new Color(60f/255f, 94f/255f, 188f/255f);
			default :
				return new Color(178f/255f, 125f/255f, 49f/255f);
			}
		}

		/// <summary>
		/// Indexes listTeamFormatIdx by the lineup's int value, so it throws for values past the
		/// list's three seeded entries.
		/// </summary>
		public void SetTeamFormation(E_LINEUP eLineUp, int idx)
		{
			listTeamFormatIdx[(int)eLineUp] = idx;
		}

		public int GetTeamFormationIdx(E_LINEUP eLineUp)
		{
			int iIdx = 0;
			iIdx = listTeamFormatIdx[(int)eLineUp];
			return iIdx;
		}

		/// <summary>
		/// For FIRST, SECOND and THIRD this returns the stored array itself, not a copy, so a
		/// caller's writes change the player. For any other lineup it returns the freshly allocated
		/// all-zero array.
		/// </summary>
		public int[] GetAbValueTeamColor(E_LINEUP eLineUp)
		{
			int[] aAbValues = new int[(int)E_PLAYER_AB_TYPE.COUNT];
			switch(eLineUp)
			{
			case E_LINEUP.FIRST :
				aAbValues = aiAbValuesFirstTeamColor;
				break;
			case E_LINEUP.SECOND :
				aAbValues = aiAbValuesSecondTeamColor;
				break;
			case E_LINEUP.THIRD :
				aAbValues = aiAbValuesThirdTeamColor;
				break;
			}
			return aAbValues;
		}
		
		/// <summary>
		/// Sums aiAbValues into six category totals by fixed index range. Indices outside 0-23
		/// match no range and are ignored. For example, abilities 0-3 holding 60, 70, 50 and 40
		/// give OFF = 220.
		/// </summary>
		public int[] GetAbCategory()
		{
			int[] aAbCategory	= new int[(int)E_PLAYER_AB_TYPE_CATEGORY.COUNT];
			for(int i = 0 ; i < (int)E_PLAYER_AB_TYPE.COUNT ; i ++)
			
			{
				if(0<= i && i <=3)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.OFF ] += aiAbValues[i];
				else if(12<= i && i <=15)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.TEC ] += aiAbValues[i];
				else if(20<= i && i <=23)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.GK  ] += aiAbValues[i];
				else if(4<= i && i <=7)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.DEF ] += aiAbValues[i];
				else if(16<= i && i <=19)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.MEN ] += aiAbValues[i];
				else if(8<= i && i <=11)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.PHY ] += aiAbValues[i];
			}
			
			return aAbCategory;
		}
		/// <summary>
		/// Sums the enchant ability values by the same index ranges as GetAbCategory, then adds the
		/// evaluation bonuses.
		/// </summary>
		public int[] GetAbCategoryEnchant()
		{
			int[] aAbCategory	= new int[(int)E_PLAYER_AB_TYPE_CATEGORY.COUNT];
			for(int i = 0 ; i < (int)E_PLAYER_AB_TYPE.COUNT ; i ++)
			{
				if(0<= i && i <=3)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.OFF ] += aiAbValuesEnchant[i];
				else if(12<= i && i <=15)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.TEC ] += aiAbValuesEnchant[i];
				else if(20<= i && i <=23)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.GK  ] += aiAbValuesEnchant[i];
				else if(4<= i && i <=7)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.DEF ] += aiAbValuesEnchant[i];
				else if(16<= i && i <=19)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.MEN ] += aiAbValuesEnchant[i];
				else if(8<= i && i <=11)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.PHY ] += aiAbValuesEnchant[i];
			}
			// Each of the four evaluation triples starts at i*3. Only positive bonuses are added,
			// and to the category of the ability type stored in the triple. For example, a triple
			// of {x, OFF_PASS, 5} adds 5 to OFF. An ability value that matches no case is skipped.
			for(int i = 0 ; i < 4 ; i ++)
			{
				int iIdx			= i*3;
				int iAbValue		= aiEvaluation[iIdx+1];
				int iEvaluation	= aiEvaluation[iIdx+2];
				if(iEvaluation > 0 )
				{
					switch((E_PLAYER_AB_TYPE)iAbValue)
					{
					case E_PLAYER_AB_TYPE.OFF_SHOOT:
					case E_PLAYER_AB_TYPE.OFF_PASS:
					case E_PLAYER_AB_TYPE.OFF_OFFTHEBALL:
					case E_PLAYER_AB_TYPE.OFF_FINISH:
						aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.OFF ] += iEvaluation;
						break;
					case E_PLAYER_AB_TYPE.DEF_TACKLE:
					case E_PLAYER_AB_TYPE.DEF_POSITIONING:
					case E_PLAYER_AB_TYPE.DEF_MARKING:
					case E_PLAYER_AB_TYPE.DEF_CONCENTRATION:
						aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.DEF ] += iEvaluation;
						break;
					case E_PLAYER_AB_TYPE.PHY_VELOCITY:
					case E_PLAYER_AB_TYPE.PHY_AGILITY:
					case E_PLAYER_AB_TYPE.PHY_STAMINA:
					case E_PLAYER_AB_TYPE.PHY_STRENGTH:
						aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.PHY ] += iEvaluation;
						break;
					case E_PLAYER_AB_TYPE.TEC_DRIBBLE:
					case E_PLAYER_AB_TYPE.TEC_HEADING:
					case E_PLAYER_AB_TYPE.TEC_TECHNIQUE:
					case E_PLAYER_AB_TYPE.TEC_CROSS:
						aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.TEC ] += iEvaluation;
						break;
					case E_PLAYER_AB_TYPE.MEN_DECISION:
					case E_PLAYER_AB_TYPE.MEN_ANTICIPATION:
					case E_PLAYER_AB_TYPE.MEN_DETERMINATION:
					case E_PLAYER_AB_TYPE.MEN_LEADERSHIP:
						aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.MEN ] += iEvaluation;
						break;
					case E_PLAYER_AB_TYPE.GK_HANDLING:
					case E_PLAYER_AB_TYPE.GK_COMMUNICATION:
					case E_PLAYER_AB_TYPE.GK_REFLEX:
					case E_PLAYER_AB_TYPE.GK_GOALKICK:
						aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.GK ] += iEvaluation;
						break;
					default : break;
					}
				}
			}

			return aAbCategory;
		}
		/// <summary>
		/// Same range grouping as GetAbCategory, applied to the season buff values.
		/// </summary>
		public int[] GetAbCategorySeasonBuff()
		{
			int[] aAbCategory	= new int[(int)E_PLAYER_AB_TYPE_CATEGORY.COUNT];
			for(int i = 0 ; i < (int)E_PLAYER_AB_TYPE.COUNT ; i ++)
			{
				if(0<= i && i <=3)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.OFF ] += aiAbValuesBuff[i];
				else if(12<= i && i <=15)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.TEC ] += aiAbValuesBuff[i];
				else if(20<= i && i <=23)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.GK  ] += aiAbValuesBuff[i];
				else if(4<= i && i <=7)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.DEF ] += aiAbValuesBuff[i];
				else if(16<= i && i <=19)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.MEN ] += aiAbValuesBuff[i];
				else if(8<= i && i <=11)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.PHY ] += aiAbValuesBuff[i];
			}
			
			return aAbCategory;
		}

		/// <summary>
		/// Groups the lineup's team-colour array by the same ranges. For a lineup other than FIRST,
		/// SECOND or THIRD, the source array is all zeros, so every total is 0.
		/// </summary>
		public int[] GetAbCategoryTeamColor(E_LINEUP eLineUp)
		{
			int[] aiTeamColorValues = GetAbValueTeamColor(eLineUp);

			int[] aAbCategory	= new int[(int)E_PLAYER_AB_TYPE_CATEGORY.COUNT];
			for(int i = 0 ; i < (int)E_PLAYER_AB_TYPE.COUNT ; i ++)
			
			{
				if(0<= i && i <=3)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.OFF ] += aiTeamColorValues[i];
				else if(12<= i && i <=15)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.TEC ] += aiTeamColorValues[i];
				else if(20<= i && i <=23)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.GK  ] += aiTeamColorValues[i];
				else if(4<= i && i <=7)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.DEF ] += aiTeamColorValues[i];
				else if(16<= i && i <=19)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.MEN ] += aiTeamColorValues[i];
				else if(8<= i && i <=11)
					aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.PHY ] += aiTeamColorValues[i];
			}
			
			return aAbCategory;
		}

		/// <summary>
		/// Single-category version of GetAbCategory. It walks every index and adds only those
		/// inside the requested category's range. A category value not handled by the switch
		/// returns 0.
		/// </summary>
		public int GetAbCategoryValue(E_PLAYER_AB_TYPE_CATEGORY e_PlayerAbTypeCategory)
		{
			int i_AbCategory = 0;
			for(int i = 0 ; i < (int)E_PLAYER_AB_TYPE.COUNT ; i ++)
			{
				switch(e_PlayerAbTypeCategory)
				{
				case E_PLAYER_AB_TYPE_CATEGORY.OFF:
					if(0<= i && i <=3)
						i_AbCategory += aiAbValues[i];
					break;
				case E_PLAYER_AB_TYPE_CATEGORY.TEC:
					if(12<= i && i <=15)
						i_AbCategory += aiAbValues[i];
					break;
				case E_PLAYER_AB_TYPE_CATEGORY.GK:
					if(20<= i && i <=23)
						i_AbCategory  += aiAbValues[i];
					break;
				case E_PLAYER_AB_TYPE_CATEGORY.DEF :
					if(4<= i && i <=7)
						i_AbCategory += aiAbValues[i];
					break;
				case E_PLAYER_AB_TYPE_CATEGORY.MEN :
					if(16<= i && i <=19)
						i_AbCategory += aiAbValues[i];
					break;
				case E_PLAYER_AB_TYPE_CATEGORY.PHY:
					if(8<= i && i <=11)
						i_AbCategory += aiAbValues[i];
					break;
				}
			}
			
			return i_AbCategory;
		}
		
		/// <summary>
		/// Integer-divides five category sums by 4, their ability count, truncating (for example
		/// 221 / 4 = 55). The GK entry is left as the raw sum of its four abilities.
		/// </summary>
		public int[] GetAbCategoryAverage()
		{
			int[] aAbCategory			= GetAbCategory();
			
			aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.OFF]	/= 4;
			aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.DEF]	/= 4;
			aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.PHY]	/= 4;
			aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.TEC]	/= 4;
			aAbCategory[(int)E_PLAYER_AB_TYPE_CATEGORY.MEN]	/= 4;
			
			return aAbCategory;
		}
		
		/// <summary>
		/// Plain sum of every base ability value.
		/// </summary>
		public int GetAbTotal()
		{
			int iAbValue			= 0;
			
			for(int i = 0 ; i < (int)E_PLAYER_AB_TYPE.COUNT ; i ++)
				iAbValue			+= aiAbValues[i];
			
			return iAbValue;
		}
		
		/// <summary>
		/// Recomputes iCostLevel and returns progress within a level as a fraction. Each category
		/// sum is weighted through GetAbWeight. DEF is skipped when the best position is GK, and GK
		/// is skipped for every other position.
		/// </summary>
		public float GetLevelExp()
		{
			int iTotalValue			= 0;
			
			int[] ai_AbCategory		= GetAbCategory();
			for(int i = 0 ; i < (int)E_PLAYER_AB_TYPE_CATEGORY.COUNT ; i ++)
			{
				if(eBestPosAbType == E_PLAYER_POS_AB.GK)
				{
					if(i == (int)E_PLAYER_AB_TYPE_CATEGORY.DEF)
						continue;
				}
				else
				{
					if(i == (int)E_PLAYER_AB_TYPE_CATEGORY.GK)
						continue;
				}
				iTotalValue			+= GetAbWeight(ai_AbCategory[i]);
			}
			
			// Finds the first PlayerLevel_idx row from 1 to 10 whose [min, max] range contains the
			// weighted total. If none does, the loop ends with iResult at 11.
			int iResult	= 1;
			for(; iResult <= 10 ; iResult ++)
			{
				int iMin = T3Lua.GetInt("PlayerLevel_idx", iResult, 1);
				int iMax = T3Lua.GetInt("PlayerLevel_idx", iResult, 2);
				
				if(iMin <= iTotalValue && iTotalValue <= iMax)
					break;
			}
			
			// The fraction uses the row of the cost level held before this call, because
			// iCostLevel is only updated afterwards. Adding 1 to the maximum makes the span
			// inclusive. For example, with min 100 and max 149, a total of 125 gives (125 - 100) /
			// 50 = 0.5.
			int iMin_Level = T3Lua.GetInt("PlayerLevel_idx", iCostLevel, 1);
			int iMax_Level = T3Lua.GetInt("PlayerLevel_idx", iCostLevel, 2)+1;
			
			float fResult		= iTotalValue - iMin_Level;
			fResult				/= iMax_Level - iMin_Level;
			
			if(this.iCostLevel != iResult)
				this.iCostLevel	= iResult;
			
			// Clamps the new level. At or above iMaxCostLevel it is pinned there with the fraction
			// forced to 1; below 1 it becomes 1 with the fraction 0. Otherwise the fraction
			// computed above is returned as is.
			if(this.iCostLevel >= iMaxCostLevel)
			{
				this. iCostLevel 	= iMaxCostLevel;
				fResult		= 1.0f;
			}
			else if(this.iCostLevel < 1)
			{
				this. iCostLevel 	= 1;
				fResult		= 0.0f;
			}
			
			return fResult;
		}

		/// <summary>
		/// Category sums above 80 weigh 0. Any other value is used directly as the row of
		/// PlayerStatWeight_idx, and column 1 of that row is the weight.
		/// </summary>
		private int GetAbWeight(int iValue)
		{
			int iWeight  = 0;
			if(80 < iValue)
				return iWeight;
			else
				return T3Lua.GetInt("PlayerStatWeight_idx", iValue, 1);
		}

		static int[] aiAbPosIndex =
		{
			2,
			0,	0,	0,
			1,
			5,
			3,	3,	3,
			4,
			8,
			6,
			6,
			6,
			7,
			11,
			9,	9,	9,
			10,
			14,
			12,	12,	12,
			13,
			-1,
			-1,
			15,
		};

		/// <summary>
		/// Returns the table entry for an in-range index, including any -1 entries, unchanged. For
		/// an index outside the table it logs an error and returns 0, so callers cannot tell that
		/// result from a real 0 entry.
		/// </summary>
		public static int GetAB(int iPos)
		{
			if(0<= iPos && iPos < aiAbPosIndex.Length)
				return aiAbPosIndex[iPos];
			else
				Debug2.Log("!!!! ERROR !!!! - GetAB : " + iPos);
			
			return 0;
		}
		
		/// <summary>
		/// Returns the sum, not a mean, of the position values in the chosen group. For example,
		/// the DF branch adds five entries. The first branch is taken for the enum's zero value. A
		/// type matching no branch returns 0.
		/// </summary>
		public int GetPosAbAverage(E_PLAYER_POS_SIMPLE type)
		{
			int iResult	= 0;
			
			if(type == 0)
			{
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.ST];
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.LWF];
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.RWF];
			}
			else if( type == E_PLAYER_POS_SIMPLE.MF)
			{
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.CM];
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.CAM];
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.CDM];
				
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.RM];
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.LM];
				
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.RWM];
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.LWM];
			}
			else if(type == E_PLAYER_POS_SIMPLE.DF)
			{
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.LWB];
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.RWB];
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.CB];
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.LB];
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.RB];
			}
			else if( type == E_PLAYER_POS_SIMPLE.GK)
			{
				iResult	+= afPosAbValues[(int)E_PLAYER_POS_AB.GK];
			}
			
			return iResult;
		}
		static Encoding _encoder;
	}

	/// <summary>
	/// Team-level state. Several lists are indexed by (int)E_LINEUP, and they start empty.
	/// </summary>
	[Serializable]
	public class STTeamInfo
	{
		public int					iBeforeWeekCount;							//	CUnionUIManager
		public int					iSeasonYear;
		public int					iSeasonWeek;
		public int					iSeasonID;
		public int					iDayOfSeasonStart;
		public int					iDayOfSeason;
		public int					iLastDayOfSeason;
		public int					iTeamID;
		public int					iUserNumber;
		public string				strTeamName;
		public string				strTeamNameChange;
		public bool					bTeamNameChange;
		public E_NATION 			eNationID;
		public int					iCityID;
		public E_GAMESTYPE			eGameType;
		public int					iGameLevel;
		public int 					iGameNode;
		public int					iGPoint;
		public int					iFPoint;									//	CUnionUIManager
		public int					iRealFPonint;
		public int					iDPoint;									//	CUnionUIManager
		public int					iMaxPlayerCount;							//	CUnionUIManager
		public int					iMaxInvenSlotCount;							//	CUnionUIManager
		public List<vsmMatchFormation.FmtFormation>		listFmtFormation;
		/// <summary>
		/// Formation flags stored as bits. Nothing in this class reads or writes them.
		/// </summary>
		public BitArray 			abitFomation;								//	CUnionUIManager
		
		public int					iEmblem;
		public int					iUniform;
		
		public int					iSeasonGames;								//	not use
		public int					iSeasonWins;								//	CUnionUIManager
		public int					iSeasonDraws;								//	CUnionUIManager
		public int					iTotalGames;								//	CUnionUIManager
		public int					iTotalWins;									//	CUnionUIManager
		public int					iTotalDraws;

		public List<int>			listTeamColor;								//	CLadderData
		
		public List<STPlayer>		listPlayer;		
		
		public int					iTeamRank;									//	CUnionUIManager
		public int					iWin;										//	CUnionUIManager
		public int					iDraw;										//	CUnionUIManager
		public int					iLoss;										//	CUnionUIManager
		public int					iPoint;										//	CUnionUIManager
		
		public int					iSocialPoint;								//	not use
		public int					iSocialTeamCount;							//	CUnionUIManager
		public int					iFamePoint;									//	CUnionUIManager
		public byte					byIsFriend;
		public int					iBJ;										//	CUnionUIManager
		
		public byte					byWTLineUp;										//	CUnionUIManager
		public byte					byWCLineUp;										//	CUnionUIManager
		public byte					byRankLineUp;									//	CUnionUIManager
		public byte					byFriendLineUp;									//	CUnionUIManager
		
		/// <summary>
		/// Creates all three lists empty. GetFmtFormation, GetTeamColor and SetTeamColor throw
		/// until entries exist for the lineup index used.
		/// </summary>
		public STTeamInfo()
		{
			listPlayer		= new List<STPlayer>();
			listFmtFormation	= new List<vsmMatchFormation.FmtFormation>();
			listTeamColor	= new List<int>();
		}
		
		
		~STTeamInfo()
		{
			listPlayer.Clear();
			listPlayer		= null;
			listFmtFormation.Clear();
			listFmtFormation	= null;
			listTeamColor.Clear();
			listTeamColor	= null;
		}
		
		/// <summary>
		/// Clears each player's cached name, so the next GetPlayerName call looks it up again from
		/// the license table.
		/// </summary>
		public void DeletePlayerNameAll()
		{	
			for(int i = 0 ; i < listPlayer.Count ; i ++)
			{
				STPlayer pi		= listPlayer[i];
				pi.SetPlayerName(string.Empty);
			}
		}
		
		public vsmMatchFormation.FmtFormation GetFmtFormation(E_LINEUP eLineUp)
		{
			return listFmtFormation[(int)eLineUp];
		}
		public int GetTeamColor(E_LINEUP eLineUp)
		{
			return listTeamColor[(int)eLineUp];
		}
		/// <summary>
		/// Replaces an existing entry only. The list indexer cannot grow listTeamColor, so the slot
		/// must already exist.
		/// </summary>
		public void SetTeamColor(E_LINEUP eLineUp, int TeamColor)
		{
			listTeamColor[(int)eLineUp]	= TeamColor;
		}
	}
	

	/// <summary>
	/// One count per E_PLAYER_POS_AB value, indexed by (int)position and initialised to zero.
	/// </summary>
	public class STPositionCount
	{
		public int[]				iPos = new int[(int)E_PLAYER_POS_AB.COUNT];
		
		public STPositionCount()
		{
		}
	}

	
	/// <summary>
	/// Result of one league match: two team summaries, goal and shoot-out lists, per-side player
	/// stats and per-side rewards.
	/// </summary>
	public class STLeagueMatch
	{
		public STLeagueMatchResult				stTeam1;
		public STLeagueMatchResult				stTeam2;
		public List<STLeagueMatchGoal>			listGoal;
		public List<STLeagueMatchExtraGoal>		listExtraGoal;
		public List<STMatchPlayer>				listMatchPlayer1;
		public List<STMatchPlayer>				listMatchPlayer2;
		public int								iReward1;
		public int								iReward2;

		public STLeagueMatch()
		{
			stTeam1				= new STLeagueMatchResult();
			stTeam2				= new STLeagueMatchResult();
			listGoal			= new List<STLeagueMatchGoal>();
			listExtraGoal		= new List<STLeagueMatchExtraGoal>();
			listMatchPlayer1	= new List<STMatchPlayer>();
			listMatchPlayer2	= new List<STMatchPlayer>();
		}

		/// <summary>
		/// Empties only the goal lists. The team results, player lists and rewards keep their
		/// contents.
		/// </summary>
		public void Clear()
		{
			listGoal.Clear();
			listExtraGoal.Clear();
		}

		public class STLeagueMatchResult
		{
			public int 				iTeamID;	
			public string 			strTeamName;
			public byte[]			abyFormation;
			public vsmMatchFormation.FmtFormation stFmtFormation;
			public byte				byGOAL;					//	득점 
			public byte				byCONC;					//	실점 
			public short			sPOSS;					//	총공격횟수 (POS)
			public short			sPOSSSECTOR0;
			public short			sPOSSSECTOR1;
			public short			sPOSSSECTOR2;
			public short			sPASS;					//	총패스성공횟수 
			public short			sPASSTRY;					//	총패스시도횟수 
			public byte				byTACKLE;				//	태클성공횟수 
			public short			sINTERCEPT;				//	인터셉트성공횟수 
			public byte				bySHOOT;				//	슈팅횟수 
			public byte				bySHOOTOT;				//	유효슈팅횟수 
			public byte				byCORNERKICK;			//	코너킥횟수 
			public byte				byFREEKICK;				//	프리킥횟수 
			public byte				byPENALTYKICK;			//	페널티킥횟수 
			public byte				byFOUL;					//	파울횟수 
			public byte				byMATCHRESULT;			//	승패 
			public byte				byEXTRAGOAL;			//	연장 골수
		
			public int				iTeamColor1;
			public int				iTeamColor2;
			public int				iTeamColor3;
			public int				iDpoint;
			public int				iFund;
			
			public int				iUserNumber;
			public int 				iEmblem;
			public int				iGoalPK;
			
			public STLeagueMatchResult(){}
			/// <summary>
			/// Reads one team's summary in a fixed stream order. Strings and the formation bytes
			/// are each preceded by an int length. The formation is decoded from those bytes
			/// immediately after they are read, so stFmtFormation always matches abyFormation.
			/// </summary>
			public void Set(ref CIn cIn)
			{
				this.iTeamID					= cIn.ReadInt();
				this.strTeamName				= cIn.ReadString(cIn.ReadInt());
				int iLength						= cIn.ReadInt();
				this.abyFormation				= cIn.ReadBytes(iLength);

				this.stFmtFormation				= AMiscGame.FmtDecodeFormation(abyFormation, false);

				this.byGOAL						= cIn.ReadByte();					//	득점 
				this.byCONC						= cIn.ReadByte();					//	실점 
				this.sPOSS						= cIn.ReadShort();					//	총공격횟수 (POS)
				this.sPOSSSECTOR0				= cIn.ReadShort();
				this.sPOSSSECTOR1				= cIn.ReadShort();
				this.sPOSSSECTOR2				= cIn.ReadShort();
				this.sPASS						= cIn.ReadShort();					//	총패스성공횟수 
				this.sPASSTRY					= cIn.ReadShort();					//	총패스시도횟수 
				this.byTACKLE					= cIn.ReadByte();					//	태클성공횟수 
				this.sINTERCEPT					= cIn.ReadShort();					//	인터셉트성공횟수 
				this.bySHOOT					= cIn.ReadByte();					//	슈팅횟수 
				this.bySHOOTOT					= cIn.ReadByte();					//	유효슈팅횟수 
				this.byCORNERKICK				= cIn.ReadByte();					//	코너킥횟수 
				this.byFREEKICK					= cIn.ReadByte();					//	프리킥횟수 
				this.byPENALTYKICK				= cIn.ReadByte();					//	페널티킥횟수 
				this.byFOUL						= cIn.ReadByte();					//	파울횟수 
				this.byMATCHRESULT				= cIn.ReadByte();					//	승패 
				this.byEXTRAGOAL				= cIn.ReadByte();					//	연장 골수
			}
			
			/// <summary>
			/// The leading int is read but not used. Exactly three colour ints follow, whatever
			/// that count says.
			/// </summary>
			public void SetTeamColor(ref CIn cIn)
			{
				int iLength						= cIn.ReadInt();
				this.iTeamColor1				= cIn.ReadInt();
				this.iTeamColor2				= cIn.ReadInt();
				this.iTeamColor3				= cIn.ReadInt();
			}
			
			/// <summary>
			/// Reads the two ints that follow in the stream, in the order iDpoint then iFund.
			/// </summary>
			public void Set2(ref CIn cIn)
			{
				this.iDpoint					= cIn.ReadInt();
				this.iFund						= cIn.ReadInt();
			}
		}
		
		public class STLeagueMatchGoal
		{
			public int				iTEAMID;
			public byte				byTIMEMIN;
			public byte				byTIMESEC;
			public UInt64			uiGoal;
			public string			strGoal;
			public UInt64			uiAssistID;
			public string			strAssist;
			public byte 			byISOG;
			
			/// <summary>
			/// Parses straight from the stream, so the object is populated as soon as it is
			/// constructed.
			/// </summary>
			public STLeagueMatchGoal(ref CIn cIn)
			{
				Set(ref cIn);
			}
			public void Set(ref CIn cIn)
			{
				this.iTEAMID					= cIn.ReadInt();
				this.byTIMEMIN					= cIn.ReadByte();
				this.byTIMESEC					= cIn.ReadByte();
				this.uiGoal						= cIn.ReadUint64();
				this.strGoal					= cIn.ReadString(cIn.ReadInt());
				this.uiAssistID					= cIn.ReadUint64();
				this.strAssist					= cIn.ReadString(cIn.ReadInt());
				this.byISOG						= cIn.ReadByte();
			}
			/// <summary>
			/// Swaps the scorer and assister names for local ones when their IDs are keys in
			/// dicPlayer. IDs not found keep the names read from the stream.
			/// </summary>
			public void SetName(Dictionary<UInt64, int> dicPlayer)
			{
				if(dicPlayer.ContainsKey(this.uiGoal))
				{
					this.strGoal	= AMiscGame.GetPlayerName(dicPlayer[this.uiGoal]);
				}
				
				if(dicPlayer.ContainsKey(this.uiAssistID))
				{
					this.strAssist	= AMiscGame.GetPlayerName(dicPlayer[this.uiAssistID]);
				}
			}
		}
		public class STLeagueMatchExtraGoal
		{
			public int				iTEAMID;
			public byte				byKICKNUM;
			public UInt64			uiKICKPLAYERID;
			public string			strKICKPLAYERNAME;
			public byte 			byISGOAL;
			
			/// <summary>
			/// Parses one shoot-out kick straight from the stream on construction.
			/// </summary>
			public STLeagueMatchExtraGoal(ref CIn cIn)
			{
				Set(ref cIn);
			}
			public void Set(ref CIn cIn)
			{
				this.iTEAMID					= cIn.ReadInt();
				this.byKICKNUM					= cIn.ReadByte();
				this.uiKICKPLAYERID				= cIn.ReadUint64();
				this.strKICKPLAYERNAME			= cIn.ReadString(cIn.ReadInt());
				this.byISGOAL					= cIn.ReadByte();
			}
			/// <summary>
			/// Replaces the kicker's streamed name only when the ID is present in dicPlayer.
			/// </summary>
			public void SetName(Dictionary<UInt64, int> dicPlayer)
			{
				if(dicPlayer.ContainsKey(this.uiKICKPLAYERID))
				{
					this.strKICKPLAYERNAME	= AMiscGame.GetPlayerName(dicPlayer[this.uiKICKPLAYERID]);
				}
			}
		}

		/// <summary>
		/// Per-player match statistics. Parser fills only the counters from sGoal to sCondition.
		/// stPlayer, iTeamID, uiPlayerID, byPosition, the injury fields and bMom are left for the
		/// caller to set.
		/// </summary>
		public class STMatchPlayer
		{
			public STPlayer 			stPlayer;
			public int					iTeamID;
			public UInt64				uiPlayerID;
			public short				sGoal;					//	골 
			public short				sConc;					//	실점 
			public short				sAssist;				//	도움 
			public short				sIntercept;				//	차단 
			public short				sTackle;				//	태클 
			public short				sPassTry;				//	패스시도 
			public short				sPass;					//	패스성공 
			public short				sShoot;					//	슈팅 
			public short				sShootOt;				//	유효슈팅 
			public float				fPoint;					//	TPS평점 
			public short				sSubInMin;				//	교체IN 
			public short				sSubOutMin;				//	교체OUT 
			public short				sCondition;				//	경기후	부상 -1 , 다음주 loop
			public byte					byPosition;				//	포지션	
			
			public short				sPlayerInjuryType;		//	부상종류
			public short				sPlayerInjuryLength;	//	부상기간

			public bool					bMom;
			public STMatchPlayer(){}
			/// <summary>
			/// Reads twelve shorts and one float in the order listed. Changing the order would
			/// misassign every following field.
			/// </summary>
			public void Parser(ref CIn cIn)
			{
				this.sGoal						= cIn.ReadShort();					//	골 
				this.sConc						= cIn.ReadShort();					//	실점 
				this.sAssist					= cIn.ReadShort();					//	도움 
				this.sIntercept					= cIn.ReadShort();					//	차단 
				this.sTackle					= cIn.ReadShort();					//	태클 
				this.sPassTry					= cIn.ReadShort();					//	패스시도 
				this.sPass						= cIn.ReadShort();					//	패스성공 
				this.sShoot						= cIn.ReadShort();					//	슈팅 
				this.sShootOt					= cIn.ReadShort();					//	유효슈팅 
				this.fPoint						= cIn.ReadFloat();					//	TPS평점 
				this.sSubInMin					= cIn.ReadShort();					//	교체IN 
				this.sSubOutMin					= cIn.ReadShort();					//	교체OUT 
				this.sCondition					= cIn.ReadShort();					//	경기후	부상 -1 , 다음주 loop
			}
		}
	}
	
	/// <summary>
	/// Holds one day's entry: byDay, a game count and a schedule list. The constructor does not
	/// create listSchedule, so it is null until assigned.
	/// </summary>
	public class STOtherLeagueSchedule
	{
		public byte						byDay;
		public int 						iGames;
		public List<STSchedule>			listSchedule;

		public STOtherLeagueSchedule()
		{
		}
	}
	/// <summary>
	/// Another team's record summary. The two lists start empty and are filled by the caller with
	/// entries parsed from the stream.
	/// </summary>
	public class STOtherTotalRecord
	{
		public class STOtherTotalRecordVictory
		{
			public	short 					sGameType ;                // 상대방한테 받은 정보에서 방은 경기타입
			public	short 					sGameLevel ;               // 상대방한테 받은 정보에서 방은 레벨
			public	short					sRank1Count ;
			public	short					sRank2Count ;
			
			/// <summary>
			/// The private parameterless constructor means outside code can only build this from a
			/// stream.
			/// </summary>
			private STOtherTotalRecordVictory(){}
			public STOtherTotalRecordVictory(ref CIn cIn)
			{
				Set(ref cIn);
			}
			public void Set(ref CIn cIn)
			{
				this.sGameType					= cIn.ReadShort();
				this.sGameLevel					= cIn.ReadShort();
				this.sRank1Count				= cIn.ReadShort();
				this.sRank2Count				= cIn.ReadShort();
			}
		}
		
		public class STOtherTotalRecordAccrueRecord
		{
			public	short		sGamesType;                       // 경기타입
			public	short		sGamesLevel;                      // 경기레벨
			public	short		sTotalGames;                      // 총 경기 수
			public	short		sTotalWins;                       // 총 경기 승
			public	short		sTotalDraws;                      // 총 경기 무
			public	short		sTotalGoal;                       // 총 득점 수
			public	short		sTotalConc;                       // 총 실점 수
			public	short		sTotalPoint;						// 총 승점
			
			/// <summary>
			/// The private parameterless constructor means outside code can only build this from a
			/// stream.
			/// </summary>
			private STOtherTotalRecordAccrueRecord(){}
			public STOtherTotalRecordAccrueRecord(ref CIn cIn)
			{
				Set(ref cIn);
			}
			/// <summary>
			/// Eight shorts read in field order: type, level, then the totals.
			/// </summary>
			public void Set(ref CIn cIn)
			{
				this.sGamesType					= cIn.ReadShort();
				this.sGamesLevel					= cIn.ReadShort();
				this.sTotalGames				= cIn.ReadShort();
				this.sTotalWins					= cIn.ReadShort();
				this.sTotalDraws				= cIn.ReadShort();
				this.sTotalGoal					= cIn.ReadShort();
				this.sTotalConc					= cIn.ReadShort();
				this.sTotalPoint				= cIn.ReadShort();
			}
		}
		
		public List <STOtherTotalRecordVictory>		_listOtherTotalRecordVictory;
		public List<STOtherTotalRecordAccrueRecord>	_listOtherTotalRecordAccrueRecord;
		
		public STOtherTotalRecord()
		{
			_listOtherTotalRecordVictory		= new List<STOtherTotalRecordVictory>(); 
			_listOtherTotalRecordAccrueRecord	= new List<STOtherTotalRecordAccrueRecord>(); 
		}
		
		public void Clear()
		{
			_listOtherTotalRecordVictory.Clear();
			_listOtherTotalRecordAccrueRecord.Clear();
		}
	}
	
	public class STTeamHistory
	{
		public short					sSeasonYear;
		public short					sSeasonWeek;
		public E_GAMESTYPE				eGameType;
		public int						iNationID;
		public byte						byCityID;
		public int						iGameLevel;
		public int						iGameNode;
		public int						iRank;
		public short					sWin;
		public short					sDraw;
		public short					sLose;
		public float					fPoint;
		public short					sGoal;
		public short					sConc;
		public int						iIndex;
		
		/// <summary>
		/// The private parameterless constructor forces outside code to use the stream constructor.
		/// </summary>
		private STTeamHistory(){ }
		
		public STTeamHistory(ref CIn cIn ) { Set( ref cIn) ; }
		
		/// <summary>
		/// Reads one season row. The game type arrives as an int and is cast to E_GAMESTYPE without
		/// a range check. iIndex is not part of the stream and stays 0 unless set afterwards.
		/// </summary>
		public void Set(ref CIn cIn)
		{
			this.sSeasonYear			= cIn.ReadShort();
			this.sSeasonWeek			= cIn.ReadShort();
			this.eGameType				= (E_GAMESTYPE)cIn.ReadInt();
			this.iNationID				= cIn.ReadInt();
			this.byCityID				= cIn.ReadByte();
			this.iGameLevel				= cIn.ReadInt();
			this.iGameNode				= cIn.ReadInt();
			this.iRank					= cIn.ReadInt();
			this.sWin					= cIn.ReadShort();
			this.sDraw					= cIn.ReadShort();
			this.sLose					= cIn.ReadShort();
			this.fPoint					= cIn.ReadFloat();
			this.sGoal					= cIn.ReadShort();
			this.sConc					= cIn.ReadShort();
		}
	}
	#endregion
}
