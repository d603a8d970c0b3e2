/*
 * Loads numbered text tables into static dictionaries and looks strings up from them. Init resets
 * the loading flags. LoadEach walks _astrTables with _iCurrLoading; Load reads each table's file
 * and splits it into lines and tab fields, and Add stores one entry per id in that table's
 * dictionary. Lookups fall back to a placeholder or to the key itself when an id is missing.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Defines;

/// <summary>
/// The game's text tables by number, read from tab-separated files under Resources/Strings
/// (one entry a line: id, then its fields; "\n" in a field is a line break; '#' starts a comment):
/// the current language's folder (Strings/Korean/...) where it has the table, else English (Strings/...).
/// Init opens the loading gate that SRoot.Update drives (the patch step would open it too);
/// LoadEach reads the tables from the given one on and marks the loading complete.
/// </summary>
public static class StringData
{
	/// <summary>
	/// Each dictionary is keyed by the id in a line's first column; Add fills them and ClearInstall
	/// empties them.
	/// </summary>
	public static Dictionary<int, STNetworkMsg> dicNetworkMsg = new Dictionary<int, STNetworkMsg>();
	public static Dictionary<int, STErrorInfo> dicErrorInfo = new Dictionary<int, STErrorInfo>();
	public static Dictionary<int, STGameText> dicGameText = new Dictionary<int, STGameText>();
	public static Dictionary<int, STPopupMsg> dicPopupMsg = new Dictionary<int, STPopupMsg>();
	public static Dictionary<int, STTutorial> dicTutorial = new Dictionary<int, STTutorial>();
	public static Dictionary<int, STLicensePlayer> dicLicensePlayer = new Dictionary<int, STLicensePlayer>();
	public static Dictionary<int, STItemInfo> dicItemInfo = new Dictionary<int, STItemInfo>();
	public static Dictionary<int, STAdviceText> dicAdviceText = new Dictionary<int, STAdviceText>();
	public static Dictionary<int, STAutoStrategyText> dicAutoStrategyText = new Dictionary<int, STAutoStrategyText>();
	public static Dictionary<int, STFcmmQuest> dicFcmmQuest = new Dictionary<int, STFcmmQuest>();
	public static Dictionary<int, STQuestString> dicQuestString = new Dictionary<int, STQuestString>();
	public static Dictionary<int, STMissionMsg> dicMissionMsg = new Dictionary<int, STMissionMsg>();
	public static Dictionary<int, STFilteringText> dicFilteringText = new Dictionary<int, STFilteringText>();
	public static Dictionary<int, STPlayingNation> dicPlayingNation = new Dictionary<int, STPlayingNation>();
	public static Dictionary<int, STBroadcastMsg> dicBroadcastMsg = new Dictionary<int, STBroadcastMsg>();

	public static string FpTopImgPath = "Images/Common/currency_fp_top";
	public static string DpTopImgPath = "Images/Common/currency_dp_top";
	public static string FpBottomImgPath = "Images/Common/currency_fp";
	public static string DpBottomImgPath = "Images/Common/currency_dp";
	public static string GbBottomImgPath = "Images/Common/currency_gb";
	public static string SpBottomImgPath = "Images/Common/currency_sp";

	/// <summary>
	/// Init sets these flags; _bCompleteLoading only becomes true at the end of LoadEach.
	/// </summary>
	public static bool _bProcessLoading;
	public static bool _bStartLoading;
	public static bool _bCompleteLoading;
	/// <summary>Only English text is shipped, so there is no language to pick at the first start.</summary>
	public static bool _bShowLanguagePopup;
	/// <summary>
	/// Holds the index of the table being read; after a full load it equals the table count.
	/// </summary>
	public static int _iCurrLoading;

	/// <summary>
	/// Load order. LoadEach(i) starts at index i. Each name is both the file name and the key Add
	/// switches on, so a new table needs a name here, a dictionary and a case in Add.
	/// </summary>
	private static readonly string[] _astrTables = {
		"NetworkMsg", "ErrorInfo", "GameText", "PopupMsg", "Tutorial", "LicensePlayer", "ItemInfo", "AdviceText",
		"AutoStrategyText", "FcmmQuest", "QuestString", "MissionMsg", "FilteringText", "PlayingNation", "BroadcastMsg",
	};

	/// <summary>
	/// Init only sets the language and the flags; no table is read here.
	/// </summary>
	public static void Init()
	{
		// The language chosen earlier (LanguagePopup) picks the tables again at each start.
		SharedData.SetCurrLanguage((LanguageType)SharedData.GetCurrLanguageNumber());
		_bProcessLoading = true;
		_bStartLoading = true;
		_bCompleteLoading = false;
		_bShowLanguagePopup = false;
		_iCurrLoading = 0;
	}

	/// <summary>
	/// The loading flags are left as they are.
	/// </summary>
	public static void ClearInstall()
	{
		dicNetworkMsg.Clear();
		dicErrorInfo.Clear();
		dicGameText.Clear();
		dicPopupMsg.Clear();
		dicTutorial.Clear();
		dicLicensePlayer.Clear();
		dicItemInfo.Clear();
		dicAdviceText.Clear();
		dicAutoStrategyText.Clear();
		dicFcmmQuest.Clear();
		dicQuestString.Clear();
		dicMissionMsg.Clear();
		dicFilteringText.Clear();
		dicPlayingNation.Clear();
		dicBroadcastMsg.Clear();
	}

	public static void LoadInstall()
	{
		LoadEach(0);
	}

	public static void LoadEach(int iIndex)
	{
		// The static field is the loop counter, so it can be read during the load to show
		// progress.
		for (_iCurrLoading = iIndex; _iCurrLoading < _astrTables.Length; _iCurrLoading++)
		{ Load(_astrTables[_iCurrLoading]); }

		_bCompleteLoading = true;
	}

	public static string GetStringFromGameText(int iIndex)
	{
		if (dicGameText.ContainsKey(iIndex))
		{ return dicGameText[iIndex].GetDesc(); }
		// A missing id gives "gn" plus the id, for example 42 gives "gn42", so the gap shows on
		// screen instead of empty text.
		return string.Format("gn{0}", iIndex);
	}

	/// <summary>The value of a Lua text key: a game text id, or else the text itself.</summary>
	public static string GetStringFromGameText(string strIndex)
	{
		int iIndex;
		// "42" is looked up as id 42; a key such as "Hello" is returned unchanged.
		if (int.TryParse(strIndex, out iIndex))
		{ return GetStringFromGameText(iIndex); }
		return strIndex;
	}

	public static string GetStringFromBroadcastMsg(string strIndex)
	{
		int iIndex;
		// Unlike game text, a missing or non-numeric id returns the key itself and not a "gn"
		// placeholder.
		if (int.TryParse(strIndex, out iIndex) && dicBroadcastMsg.ContainsKey(iIndex))
		{ return dicBroadcastMsg[iIndex].GetMsg(); }
		return strIndex;
	}

	private static void Load(string strTable)
	{
		TextAsset text = null;
		// Other languages try their own folder first; when that asset is absent, the root Strings
		// path is used.
		if (LanguageType.ENG != SharedData.GetCurrLanguage())
		{ text = Resources.Load("Strings/" + SharedData.GetLanguageName(SharedData.GetCurrLanguage()) + "/" + strTable, typeof(TextAsset)) as TextAsset; }
		if (null == text)
		{ text = Resources.Load("Strings/" + strTable) as TextAsset; }
		// A missing file adds nothing, and entries already in the dictionary stay.
		if (null == text || null == text.text)
		{ return; }

		foreach (string strLine in text.text.Split('\n'))
		{
			// Removes the carriage return that files with CRLF line endings leave at the end of
			// each line.
			string strRow = strLine.TrimEnd('\r');
			if (0 == strRow.Length || strRow.StartsWith("#"))
			{ continue; }

			string[] astr = strRow.Split('\t');
			int iIndex;
			// Lines whose first field is not an integer, such as a header row, are skipped.
			if (!int.TryParse(astr[0], out iIndex))
			{ continue; }

			// A repeated id replaces the earlier entry, because Add assigns through the indexer.
			Add(strTable, iIndex, astr);
		}
	}

	private static byte[] Field(string[] astr, int i)
	{
		// A missing trailing field becomes an empty byte array. The two characters backslash and n
		// become a real line break, and the text is stored as UTF-8 bytes.
		return Encoding.UTF8.GetBytes(i < astr.Length ? astr[i].Replace("\\n", "\n") : string.Empty);
	}

	private static void Add(string strTable, int i, string[] a)
	{
		switch (strTable)
		{
		// A table name that matches no case stores nothing.
		case "NetworkMsg": dicNetworkMsg[i] = new STNetworkMsg { iIndex = i, abyDesc = Field(a, 1) }; break;
		case "ErrorInfo": dicErrorInfo[i] = new STErrorInfo { iIndex = i, abyName = Field(a, 1), abyDesc = Field(a, 2) }; break;
		case "GameText": dicGameText[i] = new STGameText { iIndex = i, abyDesc = Field(a, 1) }; break;
		case "PopupMsg": dicPopupMsg[i] = new STPopupMsg { iIndex = i, abyName = Field(a, 1), abyDesc = Field(a, 2) }; break;
		case "Tutorial": dicTutorial[i] = new STTutorial { iIndex = i, abyDesc = Field(a, 1) }; break;
		case "LicensePlayer": dicLicensePlayer[i] = new STLicensePlayer { iIndex = i, abyName = Field(a, 1), abyFullName = Field(a, 2), abyTeamName = Field(a, 3) }; break;
		case "ItemInfo": dicItemInfo[i] = new STItemInfo { iIndex = i, abyName = Field(a, 1), abyGroupName = Field(a, 2), abyDesc = Field(a, 3), abyDesc1 = Field(a, 4) }; break;
		case "AdviceText": dicAdviceText[i] = new STAdviceText { iIndex = i, abyAdviceDescription = Field(a, 1) }; break;
		case "AutoStrategyText": dicAutoStrategyText[i] = new STAutoStrategyText { iIndex = i, abyName = Field(a, 1), abyDescription = Field(a, 2) }; break;
		// The second field is parsed as a number and is 0 when absent; a non-numeric value makes
		// int.Parse throw FormatException.
		case "FcmmQuest": dicFcmmQuest[i] = new STFcmmQuest { iIndex = i, iQuestMsgId = 1 < a.Length ? int.Parse(a[1]) : 0 }; break;
		case "QuestString": dicQuestString[i] = new STQuestString { iIndex = i, abyQuestMsg = Field(a, 1) }; break;
		case "MissionMsg": dicMissionMsg[i] = new STMissionMsg { iIndex = i, abyMissionName = Field(a, 1), abyMissionDescription = Field(a, 2) }; break;
		case "FilteringText": dicFilteringText[i] = new STFilteringText { iIndex = i, abyFilter = Field(a, 1) }; break;
		case "PlayingNation": dicPlayingNation[i] = new STPlayingNation { iIndex = i, abyNation = Field(a, 1) }; break;
		case "BroadcastMsg": dicBroadcastMsg[i] = new STBroadcastMsg { iIndex = i, abyMsg = Field(a, 1) }; break;
		}
	}
}
