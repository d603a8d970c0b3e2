/*
 * Shows a popup with goal and assist rankings side by side, plus a rotating card for a chosen
 * player. InstantiatePrefab creates a single instance through SMainMenu. PreStart resets the
 * layout and calls Request, which shows a wait indicator and asks the cache service for data of
 * the given type and level. A response handler parses the byte buffer into _listGoal and
 * _listAssist, InitPlayerData builds cells from them, and TweenIn slides both panels in. Touching
 * a cell opens the card frame for that entry, and tweening out returns the bottom menu to
 * whichever of SRank, SRegular or SCup is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class SPlayerRank : PopupScene
{
	public enum E_SHOW_TYPE { NONE = 0 }	// game type 0: no single competition
	/// <summary>
	/// Set in Awake and cleared by DeDestroy; while it is non-null, InstantiatePrefab refuses to
	/// create another popup.
	/// </summary>
	public static SPlayerRank _this;
	/// <summary>
	/// The prefabs are cached across instances: they load on the first creation and are dropped by
	/// DeDestroy.
	/// </summary>
	static GameObject _goPrefab;
	static GameObject _goCell;

	/// <summary>
	/// These are button tags dispatched in OnTouchUp; the cell buttons get the goal or assist tag
	/// in InitPlayerData.
	/// </summary>
	const int IDX_CARD_CLOSE = 8002;
	const int IDX_CARD_SHOW_FOR_GOAL = 8704;
	const int IDX_CARD_SHOW_FOR_ASSIST = 8705;
	const int IDX_CARD_RIGHT_ROTATION = 8706;
	const int IDX_CARD_LEFT_ROTATION = 8707;

	public GameObject _goCardFrame;
	public GameObject _goCard;
	public CardPlayerRotation _scrCardPlayerRotation;
	public GameObject _goBodyL;
	public GameObject _goBodyR;
	public T3DynamicFont _fontTitleL;
	public T3DynamicFont _fontTitleR;
	/// <summary>
	/// Holds one ranking entry parsed from the response; its 24 aiTeamColor values are added into
	/// the player's enchant values.
	/// </summary>
	public class STRanker
	{
		public int iPoint;
		public int iRoundCount;
		public string strTeamName;
		public int iTeamID;
		public Defines.STPlayer stPlayer = new Defines.STPlayer();
		public int[] aiTeamColor = new int[24];
	}

	/// <summary>
	/// Filled in buffer order by the response handler; InitPlayerData shows at most the first ten
	/// of each list.
	/// </summary>
	List<STRanker> _listGoal;
	List<STRanker> _listAssist;
	bool _bCardFront;

	// Start
	public static void DeDestroy()
	{
		// Clearing the statics makes the next InstantiatePrefab reload both prefabs.
		_this = null;
		_goPrefab = null;
		_goCell = null;
	}

	public static SPlayerRank InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		// Returns null without creating anything when this popup or SBest11 is already open, so
		// callers must check the result.
		if (null != _this)
		{
			return null;
		}
		if (null != SBest11._this)
		{
			return null;
		}
		if (null == _goPrefab)
		{
			_goPrefab = (GameObject)Resources.Load("Prefab/League/SPlayerRank");
			_goCell = (GameObject)Resources.Load("Prefab/League/CellPlayerRank");
		}
		// aParam reaches Request through PreStart, so its first two entries must be ints (type,
		// then level) or the casts there throw.
		SPlayerRank obj = (SPlayerRank)SMainMenu._this.AddSubScene(goParent, _goPrefab);
		obj.SetPreStartParams(aParam);
		return obj;
	}

	public override void Awake()
	{
		base.Awake();

		_this = this;
		_bCardFront = true;

		_listGoal = new List<STRanker>();
		_listAssist = new List<STRanker>();
	}

	protected override void PreStart(object[] aoParam)
	{
		// The card camera's viewport is scaled to the current screen size before the popup starts.
		GameObject cardCamera = GameObject.Find("Card Camera");
		Camera cam = cardCamera.GetComponent<Camera>();
		ViewportScale vs = cam.GetComponent<ViewportScale>();
		if( vs != null)
		{
			vs.Init(Screen.width, Screen.height);
		}

		base.PreStart(aoParam);

		AMisc.SetTextDynamic(_fontTitleL, StringData.GetStringFromGameText(T3Lua.GetString("PLAYER_RANK", 1)));
		AMisc.SetTextDynamic(_fontTitleR, StringData.GetStringFromGameText(T3Lua.GetString("PLAYER_RANK", 2)));

		// Both panels start off screen at ±830 so that TweenIn can slide them to ±270.
		_goBodyL.transform.localPosition = new Vector3(-830, _goBodyL.transform.localPosition.y, _goBodyL.transform.localPosition.z);
		_goBodyR.transform.localPosition = new Vector3(+830, _goBodyR.transform.localPosition.y, _goBodyR.transform.localPosition.z);

		_goCardFrame.SetActive(false);

		gameObject.transform.localScale = new Vector3(1, 1, 1);

		Request(1, aoParam);	//STATE_REQUEST
	}

	// Update
	public override void Request(int iRequestState, params object[] aParam)
	{
		// The wait indicator shown here is cleared by the response handler and again by
		// OnTweenInComplete.
		base.Request(iRequestState, aParam);

		// 대기 표시
		AMisc.Progress(true);

		// Send
		BaseScene._loginNet._kProxyCache.RequestPlayersRank2(
			Defines.E_SERVICE.CACHE,
			(int)aParam[0],	// type
			(int)aParam[1]	// level
		);
	}

	// Handler
	void InitPlayerData()
	{
		// Each side gets at most ten cells in two columns of five, at column i / 5 and row i % 5.
		// For example, i = 7 sits at x = -134 + 267 = 133 and y = -69 - 2 * 107 = -283.
		for (int i = 0; i < Mathf.Min(10, _listGoal.Count); i++)
		{
			int iNumber = i + 1;
			GameObject goNew = (GameObject)Object.Instantiate(_goCell);
			// The name "pg" plus the index gives each cell a unique path, so GameObject.Find can
			// reach its "btn" child; the card child is named "g" plus the 1-based number.
			goNew.name = "pg" + i.ToString();
			goNew.transform.parent = _goBodyL.transform;
			goNew.transform.transform.localPosition = new Vector3(-134 + (i / 5) * 267, -69 - ((i % 5) * 107), -2);
			goNew.GetComponent<CellPlayerRank>().Set(CellPlayerRank.E_TYPE.GOAL, _listGoal[i], iNumber);

			T3BaseButton btn = GameObject.Find(goNew.name + "/btn").GetComponent<T3BaseButton>();
			btn.iTag = SPlayerRank.IDX_CARD_SHOW_FOR_GOAL;
			// The button carries its STRanker so that OnTouchUp can show that player's card.
			btn._obj = _listGoal[i];

			GameObject goCard = goNew.transform.FindChild("g" + iNumber).gameObject;
			AMiscGame.SetFieldPlayer(goCard, _listGoal[i].stPlayer, true);
		}

		for (int i = 0; i < Mathf.Min(10, _listAssist.Count); i++)
		{
			int iNumber = i + 1;
			GameObject goNew = (GameObject)Object.Instantiate(_goCell);
			// Assist cells mirror the goal cells, using "pa" names, "a" card children and the
			// right panel.
			goNew.name = "pa" + i.ToString();
			goNew.transform.parent = _goBodyR.transform;
			goNew.transform.transform.localPosition = new Vector3(-134 + (i / 5) * 267, -69 - ((i % 5) * 107), -2);
			goNew.GetComponent<CellPlayerRank>().Set(CellPlayerRank.E_TYPE.ASSIST, _listAssist[i], iNumber);

			T3BaseButton btn = GameObject.Find(goNew.name + "/btn").GetComponent<T3BaseButton>();
			btn.iTag = SPlayerRank.IDX_CARD_SHOW_FOR_ASSIST;
			btn._obj = _listAssist[i];

			GameObject goCard = goNew.transform.FindChild("a" + iNumber).gameObject;
			AMiscGame.SetFieldPlayer(goCard, _listAssist[i].stPlayer, true);
		}
	}

	// UI Touch
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
			case IDX_CARD_RIGHT_ROTATION:
				_scrCardPlayerRotation.Rotation(false);
				break;

			case IDX_CARD_LEFT_ROTATION:
				_scrCardPlayerRotation.Rotation(true);
				break;

			case IDX_CARD_CLOSE:
				// The card moves to y 250 and its rotation is reset before the frame is hidden.
				_scrCardPlayerRotation.MoveY(250);
				_scrCardPlayerRotation.Init();
				_goCardFrame.SetActive(false);
				break;

			case IDX_CARD_SHOW_FOR_GOAL:
			case IDX_CARD_SHOW_FOR_ASSIST:
				_goCardFrame.SetActive(true);
				// _obj holds the STRanker assigned to this button in InitPlayerData.
				STRanker ranker = (STRanker)button._obj;
				_scrCardPlayerRotation.SetPlayer(ranker.stPlayer, "CardFrame/Card", false, false);
				// The frame is activated and its card filled first; 0.2 seconds later MoveInCard
				// tweens the card to y 0 over 0.1 seconds.
				Invoke("MoveInCard", 0.2f);
				break;
		}
	}

	void MoveInCard()
	{
		_scrCardPlayerRotation.TweenY(0, 0.1f);
	}

	/// <summary>
	/// Named as the completion callback in TweenOut's iTween hash; it hides the frame once the card
	/// has slid down.
	/// </summary>
	void OnTweenCardOut()
	{
		_goCardFrame.SetActive(false);
	}

	// Move(Tween) 
	public override void TweenIn(GameObject goParent)
	{
		_goBodyL.transform.localPosition = new Vector3(-830, _goBodyL.transform.localPosition.y, _goBodyL.transform.localPosition.z);
		// The left panel moves to -270 after a 0.5 s delay over TWEEN_TIME, and the right panel
		// moves to 270 after 0.8 s over 0.2 s.
		iTween.MoveTo(_goBodyL, iTween.Hash(
				"x", -270f,
				"islocal", true,
				"easeType", iTween.EaseType.easeInQuart,
				"delay", 0.5f,
				"time", TWEEN_TIME
			));
		_goBodyR.transform.localPosition = new Vector3(830, _goBodyR.transform.localPosition.y, _goBodyR.transform.localPosition.z);
		iTween.MoveTo(_goBodyR, iTween.Hash(
				"x", 270f,
				"islocal", true,
				"easeType", iTween.EaseType.easeInQuart,
				"delay", 0.8f,
				"time", 0.2f
			));

		// Called at once rather than when the tweens end, so the wait indicator disappears as the
		// slide begins.
		OnTweenInComplete(true);
	}

	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		// An open card slides down to -250 and is hidden through OnTweenCardOut, while the panels
		// snap off screen without a tween.
		if (_goCardFrame.activeSelf)
		{
			iTween.MoveTo(_goCard,
				iTween.Hash(
					"y", -250,
					"islocal", true,
					"easeType", iTween.EaseType.easeOutQuart,
					"time", 0.2f,
					"oncompletetarget", gameObject,
					"oncomplete", "OnTweenCardOut",
					"oncompleteparams", true
				)
			);
		}

		_goBodyL.transform.localPosition = new Vector3(-830, _goBodyL.transform.localPosition.y, _goBodyL.transform.localPosition.z);
		_goBodyR.transform.localPosition = new Vector3(830, _goBodyR.transform.localPosition.y, _goBodyR.transform.localPosition.z);

		// No argument is passed, so OnTweenOutComplete runs with bDestroy true whatever TweenOut
		// received.
		OnTweenOutComplete();
	}

	// Tween Callback

	public override void OnTweenInComplete(bool bChild = false)
	{
		// 대기 표시
		AMisc.Progress(false);
	}

	public override void OnTweenOutComplete(bool bDestroy = true)
	{
		// Only the first open scene, checked in the order SRank, SRegular, SCup, gets its bottom
		// menu back.
		if (null != SRank._this)
		{
			SRank._this.BottomMenu(true);
		}
		else if (null != SRegular._this)
		{
			SRegular._this.BottomMenu(true);
		}
		else if (null != SCup._this)
		{
			SCup._this.BottomMenu(true);
		}

		base.OnTweenOutComplete(bDestroy);
	}

	// from Web
	public void ResponsePlayersRank(int nGamesType, int nGamesLevel, int nLenStatInfo, byte[] pszStatInfo)
	{
		// 대기 표시
		AMisc.Progress(false);

		// A zero length means no data: a toast is shown and the popup destroys itself without
		// parsing anything.
		if (0 == nLenStatInfo)
		{
			BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_MATCH_DATA")), 3.0f);
			Destroy(gameObject);
			return;
		}

		// The buffer holds a byte count of goal entries and those entries, then a byte count of
		// assist entries and theirs. Every field must be read in exactly this order and width,
		// because one mismatch shifts all later reads.
		CIn pIn = new CIn();
		pIn.SetBuffer(pszStatInfo);

		// 득점
		int iScoringCount = pIn.ReadByte();
		for (int i = 0; i < iScoringCount; i++)
		{
			STRanker ranker = new STRanker();

			ranker.iPoint = pIn.ReadInt();
			ranker.iRoundCount = pIn.ReadInt();
			// The team name is length-prefixed: an int is read first and passed to ReadString as
			// the length.
			ranker.strTeamName = pIn.ReadString(pIn.ReadInt());
			ranker.iTeamID = pIn.ReadInt();

			ranker.stPlayer.ui64PlayerID = pIn.ReadUint64();
			ranker.stPlayer.iLicenseNumber = pIn.ReadInt();

			ranker.stPlayer.iCostLevel = pIn.ReadByte();
			ranker.stPlayer.iMaxCostLevel = pIn.ReadByte();
			ranker.stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)pIn.ReadByte();

			ranker.stPlayer.iAge = pIn.ReadByte();
			ranker.stPlayer.iHeight = pIn.ReadByte();
			ranker.stPlayer.iWeight = pIn.ReadByte();
			ranker.stPlayer.ePlayerNationID = (Defines.E_NATION)pIn.ReadShort();
			ranker.stPlayer.byPlayingClubID = pIn.ReadByte();
			ranker.stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)pIn.ReadByte();
			ranker.stPlayer.iNationality = pIn.ReadShort();
			ranker.stPlayer.iResID = pIn.ReadInt();
			// Health is not in the buffer and is fixed at 100.
			ranker.stPlayer.iHealth = 100;

			AMiscGame.SetPlayerStat(ranker.stPlayer.eBestPosAbType, ref ranker.stPlayer.aiAbValues, ref pIn);
			AMiscGame.SetPlayerPosition(ref ranker.stPlayer.afPosAbValues, ref pIn);

			// Enchant
			AMiscGame.SetPlayerStat(ranker.stPlayer.eBestPosAbType, ref ranker.stPlayer.aiAbValuesEnchant, ref pIn);
			// The enchant level is the sum of the first four enchant values, taken before team
			// colour is added; for example, 2, 1, 0 and 3 give 6.
			ranker.stPlayer.iEnchantLevel = ranker.stPlayer.aiAbValuesEnchant[0] + ranker.stPlayer.aiAbValuesEnchant[1]
				+ ranker.stPlayer.aiAbValuesEnchant[2] + ranker.stPlayer.aiAbValuesEnchant[3];

			// Team-color
			AMiscGame.SetPlayerStat(ranker.stPlayer.eBestPosAbType, ref ranker.aiTeamColor, ref pIn);
			// Team colour values are added element by element into the enchant values, so
			// aiAbValuesEnchant needs at least 24 entries.
			for (int cols = 0; cols < ranker.aiTeamColor.Length; cols++)
				ranker.stPlayer.aiAbValuesEnchant[cols] += ranker.aiTeamColor[cols];

			// Evaluation
			int evalCount = pIn.ReadInt();
			for (int t = 0; t < evalCount; t++)
				ranker.stPlayer.aiEvaluation[t] = pIn.ReadByte();


			// Buff values are the last block of each entry in this layout.
			AMiscGame.SetPlayerStat(ranker.stPlayer.eBestPosAbType, ref ranker.stPlayer.aiAbValuesBuff, ref pIn);

			_listGoal.Add(ranker);
		}

		// 도움
		iScoringCount = pIn.ReadByte();
		// Assist entries use the same layout as goal entries.
		for (int i = 0; i < iScoringCount; i++)
		{
			STRanker ranker = new STRanker();

			ranker.iPoint = pIn.ReadInt();
			ranker.iRoundCount = pIn.ReadInt();
			ranker.strTeamName = pIn.ReadString(pIn.ReadInt());
			ranker.iTeamID = pIn.ReadInt();
			
			ranker.stPlayer.ui64PlayerID = pIn.ReadUint64();
			ranker.stPlayer.iLicenseNumber = pIn.ReadInt();

			ranker.stPlayer.iCostLevel = pIn.ReadByte();
			ranker.stPlayer.iMaxCostLevel = pIn.ReadByte();
			ranker.stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)pIn.ReadByte();
			
			ranker.stPlayer.iAge = pIn.ReadByte();
			ranker.stPlayer.iHeight = pIn.ReadByte();
			ranker.stPlayer.iWeight = pIn.ReadByte();
			ranker.stPlayer.ePlayerNationID = (Defines.E_NATION)pIn.ReadShort();
			ranker.stPlayer.byPlayingClubID = pIn.ReadByte();
			ranker.stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)pIn.ReadByte();
			ranker.stPlayer.iNationality = pIn.ReadShort();
			ranker.stPlayer.iResID = pIn.ReadInt();
			ranker.stPlayer.iHealth = 100;

			AMiscGame.SetPlayerStat(ranker.stPlayer.eBestPosAbType, ref ranker.stPlayer.aiAbValues, ref pIn);
			AMiscGame.SetPlayerPosition(ref ranker.stPlayer.afPosAbValues, ref pIn);
			
			// Enchant
			AMiscGame.SetPlayerStat(ranker.stPlayer.eBestPosAbType, ref ranker.stPlayer.aiAbValuesEnchant, ref pIn);
			ranker.stPlayer.iEnchantLevel = ranker.stPlayer.aiAbValuesEnchant[0] + ranker.stPlayer.aiAbValuesEnchant[1]
				+ ranker.stPlayer.aiAbValuesEnchant[2] + ranker.stPlayer.aiAbValuesEnchant[3];

			// Team-color
			AMiscGame.SetPlayerStat(ranker.stPlayer.eBestPosAbType, ref ranker.aiTeamColor, ref pIn);
			for (int cols = 0; cols < ranker.aiTeamColor.Length; cols++)
				ranker.stPlayer.aiAbValuesEnchant[cols] += ranker.aiTeamColor[cols];

			// Evaluation
			int evalCount = pIn.ReadInt();
			for (int t = 0; t < evalCount; t++)
				ranker.stPlayer.aiEvaluation[t] = pIn.ReadByte();
			
			AMiscGame.SetPlayerStat(ranker.stPlayer.eBestPosAbType, ref ranker.stPlayer.aiAbValuesBuff, ref pIn);

			_listAssist.Add(ranker);
		}

		// Any exception while building the cells is swallowed, so the panels still tween in,
		// possibly with fewer cells.
		try
		{
			InitPlayerData();
		}
		catch
		{
			// 뭔가 잘못 되었다면 그냥 시트
		}

		// 트윈 실행
		TweenIn(gameObject.transform.parent.gameObject);
	}

	/// <summary>
	/// Parses like ResponsePlayersRank, except that each entry ends after the team colour block,
	/// with no evaluation or buff values read.
	/// </summary>
	public void ResponsePlayersRank2(int nGamesType, int nGamesLevel, int nLenStatInfo, byte[] pszStatInfo)
	{
		// 대기 표시
		AMisc.Progress(false);

		if (0 == nLenStatInfo)
		{
			BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_MATCH_DATA")), 3.0f);
			Destroy(gameObject);
			return;
		}

		CIn pIn = new CIn();
		pIn.SetBuffer(pszStatInfo);

		// 득점
		int iScoringCount = pIn.ReadByte();
		for (int i = 0; i < iScoringCount; i++)
		{
			STRanker ranker = new STRanker();

			ranker.iPoint = pIn.ReadInt();
			ranker.iRoundCount = pIn.ReadInt();
			ranker.strTeamName = pIn.ReadString(pIn.ReadInt());
			ranker.iTeamID = pIn.ReadInt();

			ranker.stPlayer.ui64PlayerID = pIn.ReadUint64();
			ranker.stPlayer.iLicenseNumber = pIn.ReadInt();

			ranker.stPlayer.iCostLevel = pIn.ReadByte();
			ranker.stPlayer.iMaxCostLevel = pIn.ReadByte();
			ranker.stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)pIn.ReadByte();

			ranker.stPlayer.iAge = pIn.ReadByte();
			ranker.stPlayer.iHeight = pIn.ReadByte();
			ranker.stPlayer.iWeight = pIn.ReadByte();
			ranker.stPlayer.ePlayerNationID = (Defines.E_NATION)pIn.ReadShort();
			ranker.stPlayer.byPlayingClubID = pIn.ReadByte();
			ranker.stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)pIn.ReadByte();
			ranker.stPlayer.iNationality = pIn.ReadShort();
			ranker.stPlayer.iResID = pIn.ReadInt();
			ranker.stPlayer.iHealth = 100;

			AMiscGame.SetPlayerStat(ranker.stPlayer.eBestPosAbType, ref ranker.stPlayer.aiAbValues, ref pIn);
			AMiscGame.SetPlayerPosition(ref ranker.stPlayer.afPosAbValues, ref pIn);

			// Enchant
			AMiscGame.SetPlayerStat(ranker.stPlayer.eBestPosAbType, ref ranker.stPlayer.aiAbValuesEnchant, ref pIn);
			ranker.stPlayer.iEnchantLevel = ranker.stPlayer.aiAbValuesEnchant[0] + ranker.stPlayer.aiAbValuesEnchant[1]
				+ ranker.stPlayer.aiAbValuesEnchant[2] + ranker.stPlayer.aiAbValuesEnchant[3];

			// Team-color
			AMiscGame.SetPlayerStat(ranker.stPlayer.eBestPosAbType, ref ranker.aiTeamColor, ref pIn);
			for (int cols = 0; cols < ranker.aiTeamColor.Length; cols++)
				ranker.stPlayer.aiAbValuesEnchant[cols] += ranker.aiTeamColor[cols];

			_listGoal.Add(ranker);
		}

		// 도움
		iScoringCount = pIn.ReadByte();
		for (int i = 0; i < iScoringCount; i++)
		{
			STRanker ranker = new STRanker();

			ranker.iPoint = pIn.ReadInt();
			ranker.iRoundCount = pIn.ReadInt();
			ranker.strTeamName = pIn.ReadString(pIn.ReadInt());
			ranker.iTeamID = pIn.ReadInt();
			
			ranker.stPlayer.ui64PlayerID = pIn.ReadUint64();
			ranker.stPlayer.iLicenseNumber = pIn.ReadInt();

			ranker.stPlayer.iCostLevel = pIn.ReadByte();
			ranker.stPlayer.iMaxCostLevel = pIn.ReadByte();
			ranker.stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)pIn.ReadByte();
			
			ranker.stPlayer.iAge = pIn.ReadByte();
			ranker.stPlayer.iHeight = pIn.ReadByte();
			ranker.stPlayer.iWeight = pIn.ReadByte();
			ranker.stPlayer.ePlayerNationID = (Defines.E_NATION)pIn.ReadShort();
			ranker.stPlayer.byPlayingClubID = pIn.ReadByte();
			ranker.stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)pIn.ReadByte();
			ranker.stPlayer.iNationality = pIn.ReadShort();
			ranker.stPlayer.iResID = pIn.ReadInt();
			ranker.stPlayer.iHealth = 100;

			AMiscGame.SetPlayerStat(ranker.stPlayer.eBestPosAbType, ref ranker.stPlayer.aiAbValues, ref pIn);
			AMiscGame.SetPlayerPosition(ref ranker.stPlayer.afPosAbValues, ref pIn);
			
			// Enchant
			AMiscGame.SetPlayerStat(ranker.stPlayer.eBestPosAbType, ref ranker.stPlayer.aiAbValuesEnchant, ref pIn);
			ranker.stPlayer.iEnchantLevel = ranker.stPlayer.aiAbValuesEnchant[0] + ranker.stPlayer.aiAbValuesEnchant[1]
				+ ranker.stPlayer.aiAbValuesEnchant[2] + ranker.stPlayer.aiAbValuesEnchant[3];

			// Team-color
			AMiscGame.SetPlayerStat(ranker.stPlayer.eBestPosAbType, ref ranker.aiTeamColor, ref pIn);
			for (int cols = 0; cols < ranker.aiTeamColor.Length; cols++)
				ranker.stPlayer.aiAbValuesEnchant[cols] += ranker.aiTeamColor[cols];
			
			_listAssist.Add(ranker);
		}

		try
		{
			InitPlayerData();
		}
		catch
		{
			// 뭔가 잘못 되었다면 그냥 시트
		}

		// 트윈 실행
		TweenIn(gameObject.transform.parent.gameObject);
	}
}
