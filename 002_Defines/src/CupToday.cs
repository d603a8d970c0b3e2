/*
 * Builds a grid of cup cards inside a vertical scroll view. Init must run first: it finds the
 * scroll view, hides its scroll bar sprite and loads the cell prefab. ResponseCupInfo appends
 * incoming cups to the shared list held by SCup, skipping FA cups whose real state is 0. It then
 * creates one card for every entry in that shared list, including entries added by earlier calls,
 * with three cards to a row. Texts depend on SCup's cup type, and each card gets a join-count
 * gauge. Finally it sets the scroll height and moves the list so the cup with the latest start
 * time is in view.
 */
using UnityEngine;

public class CupToday
{
	/// <summary>
	/// Loaded in Init and instantiated once per card in ResponseCupInfo.
	/// </summary>
	private GameObject				_prefabCellToday;
	
	public T3ScrollViewVertical 	_svToday;

	public void Init()
	{
		_svToday = GameObject.Find("SCup/L/ListToday").GetComponent<T3ScrollViewVertical>();
		_svToday.SetScrollBar(string.Empty);
		_svToday.GetScrollBarSprite().enabled = false;
		
		_prefabCellToday = (GameObject) Resources.Load("Prefab/Cup/CellToday");
	}
	
	public void ResponseCupInfo(ref System.Collections.Generic.List<Defines.STCupInfo> listCup)
	{
		Debug2.Log(">>>> ResponseCupInfo >> " + listCup.Count);

		for (int i = 0; i < listCup.Count; i++)
		{
			Defines.STCupInfo stCup = listCup[i];
			if (SCup._eCupType == Defines.E_CUP_TYPE.FA)
			{
				// 예선 대진표가 만들어지지 않은 상태에서는 무시
				if ((byte)stCup.eRealState != 0)
				{
					SCup._this._listCup.Add(stCup);
				}
			}
			else
			{
				SCup._this._listCup.Add(stCup);
			}
		}
		
		GameObject goCellParent = GameObject.Find("ListToday");
		GameObject goList = GameObject.Find("ListToday/Scroll");
		
		// Starts the content at the parent's height; the jump to the latest cup at the end
		// overrides this when that cell is found.
		goList.transform.localPosition = new Vector3(0, goCellParent.transform.localPosition.y, 0);
		
		bool bSetJoin = false;
		for (int i = 0; i < SCup._this._listCup.Count; i++)
		{
			Defines.STCupInfo stCup = SCup._this._listCup[i];
			if (stCup.bJoin == true)
			{
				bSetJoin = true;
				break;
			}
		}
		for (int i = 0; i < SCup._this._listCup.Count; i++)
		{
			Defines.STCupInfo stCup = SCup._this._listCup[i];
			
			GameObject goCell = (GameObject) GameObject.Instantiate(_prefabCellToday);
			
			// Column i % 3 gives x of -335, 0 or 335 and row i / 3 steps down 550 from -90; e.g. i
			// = 4 gives x 0, y -640 and the name Cell5.
			int iPosX = (i % 3) * 335 - 335;
			int iPosY = -90 - (i / 3) * 550;

			goCell.name = "Cell" + (1 + i);
			
			T3BaseObject.SetParent(goCell, goList, new Vector3(iPosX, iPosY, goCell.transform.localPosition.z - 1));
			
			// Lookups go by scene path, so they resolve to the first object named Cell plus this
			// number under any parent. The button keeps the cup so its handler can read it.
			T3BaseButton btnJoin = GameObject.Find(goCell.name + "/Body/btnJoin").GetComponent<T3BaseButton>();
			btnJoin._obj = stCup;
			
			T3Time timeStart = new T3Time(stCup.iSTARTTIME);
			T3Time timeEnd = new T3Time(stCup.iFINISHTIME);
			T3SpriteButton stButton = GameObject.Find(goCell.name + "/Body/btnJoin").GetComponent<T3SpriteButton>();
			
			AMisc.SetTextDynamic(goCell.name + "/Body/dfontJoinCondition", AMiscGame.GetGameText(535));
			AMisc.SetTextDynamic(goCell.name + "/Body/dfontJoinUser", AMiscGame.GetGameText(537));
			AMisc.SetTextDynamic(goCell.name + "/Body/dfontReward", AMiscGame.GetGameText(536));
			
			switch (SCup._eCupType)
			{
				case Defines.E_CUP_TYPE.SYSTEM:
					{
						// SYSTEM cups always leave the join button clickable and show only the red
						// game type text and a fixed line-up image.
						stButton.SetCollide(true);
						
						AMisc.SetTextDynamic(goCell.name + "/Body/btnJoin/dfont", AMiscGame.GetGameText(538));
						string strGameTypeLG = string.Format("<c:ff0000ff>{0}</c>", StringData.GetStringFromGameText(T3Lua.GetString("GAMETYPE2", (int) stCup.eGAMESTYPE)));
						AMisc.SetTextDynamic(goCell.name + "/Body/fontQ1", strGameTypeLG);
						AMisc.SetImage(goCell.name + "/Body/LineUp", "Images/Cup/linpup_1", false);
					} break;
				case Defines.E_CUP_TYPE.FA:
					{
						// A card counts as joined when any cup in the shared list with the same
						// group ID is joined, so every card of a joined group gets the same button
						// state.
						bSetJoin = IsJoinedGroup(stCup.iGAMESIDGROUP);
						SCup._this.SetButton(goCell.name, stCup, bSetJoin);
						
						string strDayOfSeason = string.Empty;
						// Each game text is read only if its key exists; a missing key leaves the
						// label empty, or null for the fee.
						if (StringData.dicGameText.ContainsKey(265))
						{
							strDayOfSeason = StringData.dicGameText[265].GetDesc();
							strDayOfSeason = string.Format(strDayOfSeason, stCup.iDayOfSeason.ToString("n0"));
						}
						AMisc.SetTextDynamic(goCell.name + "/Top/fontDayOfSeason", strDayOfSeason);

						string strStartDate = string.Empty;
						if (StringData.dicGameText.ContainsKey(1045))
						{
							strStartDate = StringData.dicGameText[1045].GetDesc();
						}
						AMisc.SetTextDynamic(goCell.name + "/Top/font11", strStartDate);
						// Month, day, hour and minute are zero-padded to two digits, e.g. month 3
						// prints as 03.
						AMisc.SetTextDynamic(goCell.name + "/Top/font12", string.Format("{0}.{1:00}.{2:00}", timeStart.Year, timeStart.Month, timeStart.Day));
						AMisc.SetTextDynamic(goCell.name + "/Top/font13", string.Format("{0:00}:{1:00}", timeStart.Hour, timeStart.Minute));

						string strFinishDate = string.Empty;
						if (StringData.dicGameText.ContainsKey(1046))
						{
							strFinishDate = StringData.dicGameText[1046].GetDesc();
						}
						AMisc.SetTextDynamic(goCell.name + "/Top/font21", strFinishDate);
						AMisc.SetTextDynamic(goCell.name + "/Top/font22", string.Format("{0}.{1:00}.{2:00}", timeEnd.Year, timeEnd.Month, timeEnd.Day));
						AMisc.SetTextDynamic(goCell.name + "/Top/font23", string.Format("{0:00}:{1:00}", timeEnd.Hour, timeEnd.Minute));
						
						string strGameType = string.Empty;
						// This exact set of four min and max values shows a single red all-users
						// line; any other set shows two lines, the minimum with the above text and
						// the maximum with the and-less text.
						if ((stCup.iMINTEAMGAMESTYPE == 11) && (stCup.iMINTEAMGAMESLEVEL == 3) &&
							(stCup.iMAXTEAMGAMESTYPE == 21) && (stCup.iMAXTEAMGAMESLEVEL == 2))
						{
							strGameType = string.Format("<c:ff0000ff>{0}</c>", StringData.GetStringFromGameText(T3Lua.GetString("ALLUSER")));
						}
						else
						{
							strGameType = string.Format("{0}{1}<c:ff0000ff>{2}</c>\n{3}{4}<c:ff0000ff>{5}</c>",
								StringData.GetStringFromGameText(T3Lua.GetString("GAMETYPE", stCup.iMINTEAMGAMESTYPE)),
							stCup.iMINTEAMGAMESLEVEL,
							StringData.GetStringFromGameText(T3Lua.GetString("ABOVE")),
							StringData.GetStringFromGameText(T3Lua.GetString("GAMETYPE", stCup.iMAXTEAMGAMESTYPE)),
							stCup.iMAXTEAMGAMESLEVEL,
							StringData.GetStringFromGameText(T3Lua.GetString("ANDLESS")));
						}
						AMisc.SetTextDynamic(goCell.name + "/Body/fontQ1", strGameType);

						string strFee = null;
						if (StringData.dicGameText.ContainsKey(1042))
						{
							strFee = StringData.dicGameText[1042].GetDesc();
						}
						AMisc.SetTextDynamic(goCell.name + "/Body/fontFee", strFee);
						AMisc.SetVisible(goCell.name + "/Body/Cover", false);

						AMisc.SetTextDynamic(goCell.name + "/Body/fontF", stCup.iENTRANCEFEE.ToString("n0"));
					} break;
			}
			
			string strImgCup = GetImgCup(stCup.eGAMESTYPE);
			AMisc.SetImage(goCell.name + "/Top", "Images/Cup/" + strImgCup, false);
			
			// Only rank index 0 is shown: the golden ball count with its icon when it is positive,
			// otherwise the fund with the fund icon; the point figure is always shown.
			int iRankFund = stCup.aiRankFund[0];
			int iRankDP = stCup.aiRankDPoint[0];
			int iRankBall = stCup.aiRankGoldenBall[0];

			if (0 < iRankBall)
			{
				AMisc.SetTextDynamic(goCell.name + "/Body/fontPr2", iRankBall.ToString("n0"));
				AMisc.SetImage(goCell.name + "/Body/btnReward", "Images/GlobalCommon/home_bot_gb", false);
			}
			else
			{
				AMisc.SetTextDynamic(goCell.name + "/Body/fontPr2", iRankFund.ToString("n0"));
				AMisc.SetImage(goCell.name + "/Body/btnReward", "Images/GlobalCommon/home_bot_fp", false);
			}
			AMisc.SetTextDynamic(goCell.name + "/Body/fontPr3", iRankDP.ToString("n0"));

			// Types other than SYSTEM and FA keep this default limit. SYSTEM uses 2 to the power
			// of iLGTOSPECCOUNT, e.g. 5 gives 32. FA uses its max team limit and, below the
			// minimum team count, greys the count and turns the gauge red.
			int iMaxLimit = 16384; // 1<<14;
			Color colorGaugeFT = new Color(36 / 255.0f, 43 / 255.0f, 66 / 255.0f);
			Color colorGaugeOK = new Color(2 / 255.0f, 174 / 255.0f, 255 / 255.0f);
			Color colorGaugeMax= Color.red;
			switch (SCup._eCupType)
			{
				case Defines.E_CUP_TYPE.SYSTEM:
					iMaxLimit = (int) Mathf.Pow(2, (int) stCup.iLGTOSPECCOUNT);
					break;
				case Defines.E_CUP_TYPE.FA:
					iMaxLimit = stCup.iMAXTEAMCOUNTLIMIT;
					
					if (stCup.iJOINEDTEAMCOUNT < stCup.iMINTEAMCOUNTLIMIT)
					{
						colorGaugeFT = new Color(125 / 255.0f, 126 / 255.0f, 131 / 255.0f);
						colorGaugeOK = colorGaugeMax;
					}
					break;
			}

			T3DynamicFont font2 = AMisc.SetTextDynamic(goCell.name + "/Body/fontPl2", "/" + iMaxLimit);
			T3DynamicFont font1 = AMisc.SetTextDynamic(goCell.name + "/Body/fontPl1", stCup.iJOINEDTEAMCOUNT.ToString(), colorGaugeFT);
			// Places the joined count 3 units left of the width of the "/limit" text, so the two
			// read as one string; font2 must be set first for its width to be current.
			font1.transform.localPosition = new Vector3(font2.transform.localPosition.x - (font2.GetLineWidth() + 3), font1.transform.localPosition.y, font1.transform.localPosition.z);

			float fPercentage = 0.0f;
			// The gauge is scaled to a 270 maximum, e.g. 8 of 32 teams gives 67.5, and is capped
			// at 270 when the count exceeds the limit; the floor of 2 keeps an empty gauge
			// visible.
			if (stCup.iJOINEDTEAMCOUNT != 0)
			{
				fPercentage = Mathf.Min(270.0f, 270.0f * ((float) stCup.iJOINEDTEAMCOUNT / iMaxLimit));
			}
			AMisc.SetGauge(goCell.name + "/Body/Gauge", Mathf.Max(fPercentage, 2.0f), colorGaugeOK);
		}
		
		// Height is 20 plus 550 per row, with rows rounded up, e.g. 7 cups give 2 + 1 = 3 rows and
		// 1670.
		_svToday.SetTotalHeight(20 + 550 * ((SCup._this._listCup.Count / 3) + (SCup._this._listCup.Count % 3 == 0 ? 0 : 1)));
		
		// With an empty list the index is 0 and no Cell1 exists, so the position set earlier
		// stays.
		int iLastIndexCup = GetLastIndexCupInfo();
		GameObject goLast = GameObject.Find("ListToday/Scroll/Cell" + (1 + iLastIndexCup));
		if (null != goLast)
		{
			// Negating the cell's y and subtracting 60 scrolls it near the top, e.g. a cell at
			// -640 gives 580.
			float fPosY = ((goLast.transform.localPosition.y) * -1) - 60; 
			goList.transform.localPosition = new Vector3(0, fPosY, 0);					
		}
	}
	
	/// <summary>
	/// Linear scan that stops at the first joined cup in the shared list with the given group ID;
	/// false when none matches or the list is empty.
	/// </summary>
	private bool IsJoinedGroup(int iGroupID)
	{
		bool bRtn = false;
		
		for (int i = 0; i < SCup._this._listCup.Count; i++)
		{
			Defines.STCupInfo stCup = SCup._this._listCup[i];
			if (stCup.bJoin && (stCup.iGAMESIDGROUP == iGroupID))
			{
				bRtn = true;
				break;
			}
		}
		
		return bRtn;
	}
	
	/// <summary>
	/// Returns the index of the largest start time; because the comparison is strict, ties keep the
	/// earliest index, and when no start time is above 0 the result is 0.
	/// </summary>
	private int GetLastIndexCupInfo()
	{
		int idx = 0;
		int iLastSTARTTIME = 0;
		
		for (int i = 0; i < SCup._this._listCup.Count; i++)
		{
			Defines.STCupInfo stCup = SCup._this._listCup[i];
			
			if (null != stCup)
			{
				if (iLastSTARTTIME < stCup.iSTARTTIME)
				{
					iLastSTARTTIME = stCup.iSTARTTIME;
					idx = i;
				}
			}
		}
		
		return idx;
	}
	
	/// <summary>
	/// Four cup types map to fixed image names; every other type is resolved through the
	/// GAMETYPE_FILE Lua table keyed by the enum's integer value.
	/// </summary>
	private string GetImgCup(Defines.E_GAMESTYPE eGamesType)
	{
		string strImgCup = null;
		switch (eGamesType)
		{
			case Defines.E_GAMESTYPE.FREECUP:	// White
				strImgCup = "cup_free";
				break;
			case Defines.E_GAMESTYPE.SILVERCUP:	// Blue
				strImgCup = "cup_silver";
				break;
			case Defines.E_GAMESTYPE.GOLDCUP:	// Red
				strImgCup = "cup_gold";
				break;
			case Defines.E_GAMESTYPE.CHAMPIONCUP:	// Purple
				strImgCup = "cup_champion";
				break;
			default:	// AMA, PRO
				strImgCup = T3Lua.GetString("GAMETYPE_FILE", (int) eGamesType);
				break;
		} // switch (eGamesType)
		
		return strImgCup;
	}
}
