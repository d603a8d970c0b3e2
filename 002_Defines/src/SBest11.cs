/*
 * Shows a best-eleven screen. The scene is created through InstantiatePrefab, PreStart asks the
 * cache server for the data, and ResponseBest11 or ResponseBest11_2 parses the reply into
 * _listBest and calls TweenIn. TweenIn slides the field and card into view and at once calls
 * OnTweenInComplete, which builds up to eleven player markers from _listBest and selects the first
 * one. Touching a marker highlights it and swaps the rotating card to that player, and the two
 * rotate buttons turn the card. The static _this and the prefab caches persist until DeDestroy
 * clears them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SBest11 : PopupScene
{
	public enum E_SHOW_TYPE { NONE = 0 }	// game type 0: no single competition
	public static	SBest11	_this;

	private	static	GameObject	_goPrefab;
	private	static	GameObject	_goPrefabPlayer;
	private	static	GameObject	_goPrefabSubPlayer;
	public	GameObject	_goCard;
	public	GameObject	_goField;
	public	CardPlayerRotation	_scrCardPlayerRotation;
	private	List<STBest11>	_listBest;
	private bool _bCardFront = true;
	/// <summary>
	/// InstantiatePrefab sets this statically before the scene exists, and the reply handlers read
	/// it to pick the field image.
	/// </summary>
	private	static	Defines.E_LINEUP	_eLineUp;
	
	// 선수들 위치값
	private float[,] _afPos =	{	{ -85f, 220f }, { 85f, 220f },
		{ -230f, 90f }, { -85f, 90f }, { 85f, 90f }, { 230f, 90f },
		{ -230f, -40f }, { -85f, -40f }, { 85f, -40f }, { 230f, -40f },
		{ 0f, -170f }};
	/// <summary>
	/// The Select sprite of the highlighted player marker; SetNamePop turns it off before enabling
	/// another, so only one shows at a time.
	/// </summary>
	private	exSprite	_sprSelect;
	
	//----------------------------------------
	public	static	SBest11	InstantiatePrefab(GameObject goParent, Defines.E_LINEUP eLineUp, params object[] aParam)
	{
		// No scene is made while a player-rank scene or another instance of this scene is open;
		// the caller gets null in that case.
		if(null != SPlayerRank._this)
			return	null;

		if(null != _this)
			return	null;
		
		if(null == _goPrefab)
			_goPrefab = Resources.Load("Prefab/League/SBest11") as GameObject;

		_eLineUp = eLineUp;

		// aParam must start with two ints, because PreStart forwards it to Request, which casts
		// aParam[0] and aParam[1].
		SBest11	scene = SMainMenu._this.AddSubScene(goParent, _goPrefab) as SBest11;

		scene.SetPreStartParams(aParam);

		return	scene;
	}
	
	/// <summary>
	/// Clears the static instance and the prefab caches so the next InstantiatePrefab reloads them.
	/// </summary>
	public	static	void	DeDestroy()
	{
		_this = null;
		_goPrefab = null;
		_goPrefabPlayer = null;
		_goPrefabSubPlayer = null;
	}
	
	public override void	Awake()
	{
		base.Awake();
		_this = this;

		_listBest = new List<STBest11>();

		//viewport 스케일링 인터페이스 초기화( 주의-- Init 메서드를 한번만 호출해야 한다)
		Camera cam = GameObject.Find("Card Camera").GetComponent<Camera>();  
		ViewportScale vs = cam.GetComponent<ViewportScale>();
		if (vs != null)
			vs.Init(Screen.width, Screen.height);
	}

	protected override void	PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);

		// The field starts 700 units down and the card 300 units up, the same off-screen spots
		// that TweenIn and TweenOut use.
		_goField.transform.localPosition = new Vector3( _goField.transform.localPosition.x, -700f, _goField.transform.localPosition.z);
		
		_goCard.transform.localPosition = new Vector3( _goCard.transform.localPosition.x, 300f, _goCard.transform.localPosition.z);

		gameObject.transform.localScale = Vector3.one;

		Request( 1, aoParam );
	}

	public override void	Request(int iRequestState, params	object[]		aParam)
	{
		base.Request(iRequestState, aParam);

		// The progress indicator stays on until ResponseBest11 or ResponseBest11_2 turns it off.
		AMisc.Progress(true);
		_loginNet._kProxyCache.RequestBest11(Defines.E_SERVICE.CACHE, (int)aParam[0], (int)aParam[1]);
	}
	
	private void	InitPlayerData()
	{
		// Both prefabs are loaded together, so checking one of them covers both.
		if(null == _goPrefabPlayer)
		{
			_goPrefabPlayer = Resources.Load("Prefab/Squad/SquadPlayer") as GameObject;
			_goPrefabSubPlayer = Resources.Load("Prefab/League/SubBest11Player") as GameObject;
		}

		if(0 < _listBest.Count)
		{
			// At most eleven markers are built because _afPos holds eleven x,y rows in field
			// space; for example, i = 3 is placed at (-85, 90). Extra entries in _listBest are
			// ignored.
			for(int i = 0; i < Mathf.Min(11, _listBest.Count); ++i)
			{
				GameObject goPlayer = Instantiate(_goPrefabPlayer) as GameObject;
				// SetNamePop and the button lookup below find this marker by the name "p" + i.
				goPlayer.name = "p" + i;
				SetParent(goPlayer, _goField, new Vector3(_afPos[i, 0], _afPos[i, 1], -0.1f));
				GameObject goSubPlayer = Instantiate(_goPrefabSubPlayer) as GameObject;
				goSubPlayer.name = "sub";
				SetParent(goSubPlayer, goPlayer, new Vector3(0f, 0f, -0.1f));
			
				goSubPlayer.GetComponent<SubBest11Player>().Set(_listBest[i].strTeamName, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("MATCH_COUNT")), _listBest[i].iRoundCount.ToString()));
				AMiscGame.SetFieldPlayer(goPlayer, _listBest[i].stPlayer, true);

				// The index stored on the button is read back in OnTouchUp as the position in
				// _listBest.
				GameObject.Find(goPlayer.name + "/btn").GetComponent<T3BaseButton>()._obj = i;
			}
			// After building, the first player is highlighted and shown on the card.
			int iPos = 0;
			SetNamePop(iPos);
			_scrCardPlayerRotation.SetPlayer(_listBest[iPos].stPlayer, "SBest11/Card/Card");
		}
	}

	public override void	OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag)
		{
		// 8706 and 8707 turn the card in opposite directions; 8702 comes from a player marker's
		// button.
		case 8706:
			_scrCardPlayerRotation.Rotation(false);
			break;
		case 8707:
			_scrCardPlayerRotation.Rotation(true);
			break;
		case 8702:
			int iPos = (int)button._obj;
			SetNamePop(iPos);
			// 카드 내리고 카드 회전 초기화.
			_scrCardPlayerRotation.MoveY(300f);
			_scrCardPlayerRotation.Init();
			_scrCardPlayerRotation.SetPlayer(_listBest[iPos].stPlayer, "SBest11/Card/Card");
			// The card is raised off-screen and reset first. After 0.2 s, MoveInCard drops it back
			// to y 0 over 0.1 s, now showing the new player.
			Invoke( "MoveInCard", 0.2f );

			break;
		}
	}
	private	void	MoveInCard()
	{
		_scrCardPlayerRotation.TweenY(0f, 0.1f);
	}

	private	void	SetNamePop(int iPos)
	{
		if(null != _sprSelect)
			_sprSelect.enabled = false;

		// Looks the marker up by name, so the marker for iPos must already exist from
		// InitPlayerData.
		_sprSelect = GameObject.Find("p" + iPos + "/Select").GetComponent<exSprite>();
		_sprSelect.enabled = true;
	}
	
	public override void TweenIn(GameObject goParent)
	{
		_goField.transform.localPosition = new Vector3( _goField.transform.localPosition.x, -700f, _goField.transform.localPosition.z);
		// The field tweens to y 0 after a 0.5 s delay. OnTweenInComplete runs right away rather
		// than when the tween ends, so the markers are built while the field is still moving.
		iTween.MoveTo(_goField, iTween.Hash("y", 0, "islocal", true, "easeType", iTween.EaseType.easeInQuart, "delay", 0.5f, "time", TWEEN_TIME));
		OnTweenInComplete(true);

		_goCard.transform.localPosition = new Vector3( _goCard.transform.localPosition.x, 300f, _goCard.transform.localPosition.z);
		// The card follows after 0.8 s and lands in 0.2 s, after the field.
		iTween.MoveTo(_goCard, iTween.Hash("y", 0, "islocal", true, "easeType", iTween.EaseType.easeInQuart, "delay", 0.8f , "time", 0.2f));
	}
	
	public override void	TweenOut(GameObject goParent, bool bDestroy = true)
	{
		// Going out is not animated: both panels snap to their off-screen spots and completion
		// runs immediately.
		_goField.transform.localPosition = new Vector3( _goField.transform.localPosition.x, -700f, _goField.transform.localPosition.z);
		_goCard.transform.localPosition = new Vector3( _goCard.transform.localPosition.x, 300f, _goCard.transform.localPosition.z);

		OnTweenOutComplete(true);
	}

	public override void OnTweenInComplete(bool bChild)
	{
		try
		{
			InitPlayerData();
		}
		catch(System.Exception)
		{
			//서버와의 인터페이스가 이상할때 크래쉬 방지.
		}
		// Progress is turned off whether or not building the markers throws.
		AMisc.Progress(false);
	}
	
	public override void OnTweenOutComplete(bool bDestroy)
	{
		// Only the first open parent scene, checked in the order SRank, SRegular, SCup, gets its
		// bottom menu back.
		if(null != SRank._this)
			SRank._this.BottomMenu(true);
		else if(null != SRegular._this)
			SRegular._this.BottomMenu(true);
		else if(null != SCup._this)
			SCup._this.BottomMenu(true);

		base.OnTweenOutComplete(bDestroy);
	}

	/// <summary>
	/// One parsed entry of the reply; aiTeamColor holds 24 values that are added onto the player's
	/// enchant values.
	/// </summary>
	class	STBest11
	{
		public	float	fAverage = 0f;
		public	string	strTeamName;
		public	int		iTeamID;
		public	int		iRoundCount = 0;
		public	Defines.STPlayer	stPlayer = new Defines.STPlayer();
		public int[] aiTeamColor = new int[24];
	}
	
	//----------------------------------------
	// Response
	
	public	void	ResponseBest11(int nGamesId, int nGamesType, int nLenStatInfo, byte[] pszStatInfo)
	{
		AMisc.Progress(false);

		// An empty reply shows a toast and destroys the scene without tweening in.
		if(0 == nLenStatInfo)
		{
			BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_MATCH_DATA")), 3f);
			Destroy(gameObject);
			return;
		}

		CIn	kIn = new CIn();
		kIn.SetBuffer( pszStatInfo );

		// The entry count is a single byte, so a reply holds at most 255 entries. The fields below
		// must be read in exactly the order the server writes them.
		int	iNum = kIn.ReadByte();
		for(int i = 0; i < iNum; ++i)
		{
			STBest11	st = new STBest11();
			
			st.fAverage = kIn.ReadFloat();
			st.iRoundCount = kIn.ReadInt();
			int	iNameLen = kIn.ReadInt();
			st.strTeamName = kIn.ReadString(iNameLen);
			st.iTeamID = kIn.ReadInt();

			st.stPlayer.ui64PlayerID = kIn.ReadUint64();
			st.stPlayer.iLicenseNumber = kIn.ReadInt();
			st.stPlayer.iCostLevel = kIn.ReadByte();
			st.stPlayer.iMaxCostLevel = kIn.ReadByte();
			st.stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)kIn.ReadByte();
			st.stPlayer.iAge = kIn.ReadByte();
			st.stPlayer.iHeight = kIn.ReadByte();
			st.stPlayer.iWeight = kIn.ReadByte();
			st.stPlayer.ePlayerNationID = (Defines.E_NATION)kIn.ReadShort();
			st.stPlayer.byPlayingClubID = kIn.ReadByte();
			st.stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)kIn.ReadByte();
			st.stPlayer.iNationality = kIn.ReadShort();
			st.stPlayer.iResID = kIn.ReadInt();
			st.stPlayer.iHealth = 100;
			AMiscGame.SetPlayerStat(st.stPlayer.eBestPosAbType, ref st.stPlayer.aiAbValues, ref kIn);
			AMiscGame.SetPlayerPosition(ref st.stPlayer.afPosAbValues, ref kIn);
			AMiscGame.SetPlayerStat(st.stPlayer.eBestPosAbType, ref st.stPlayer.aiAbValuesEnchant, ref kIn);
			// The enchant level is the sum of the first four enchant values, taken before team
			// color is added below; for example, 2, 1, 0 and 3 give 6.
			st.stPlayer.iEnchantLevel = st.stPlayer.aiAbValuesEnchant[0] + st.stPlayer.aiAbValuesEnchant[1] + st.stPlayer.aiAbValuesEnchant[2] + st.stPlayer.aiAbValuesEnchant[3];

			AMiscGame.SetPlayerStat(st.stPlayer.eBestPosAbType, ref st.aiTeamColor, ref kIn);
			// The team color values are added into all 24 enchant slots.
			for(int j = 0; j < 24; ++j)
			{
				st.stPlayer.aiAbValuesEnchant[j] += st.aiTeamColor[j];
			}
			_listBest.Add(st);
		}
		// Only the SECOND lineup changes the field image; any other value keeps the prefab's
		// field.
		switch(_eLineUp)
		{
		case Defines.E_LINEUP.SECOND:
			AMisc.SetImage(_goField, "Images/League/best11/field_blue");//필드 이미지 세컨으로 변경.
			break;
		}
		TweenIn(gameObject.transform.parent.gameObject);
	}
	/// <summary>
	/// Parses the same layout as ResponseBest11, followed for each entry by an evaluation block and
	/// a buff stat block.
	/// </summary>
	public void	ResponseBest11_2(int nGamesId, int nGamesType, int nLenStatInfo, byte[] pszStatInfo)
	{
		AMisc.Progress(false);

		if(0 == nLenStatInfo)
		{
			BaseScene.Toast(StringData.GetStringFromGameText(T3Lua.GetString("NO_MATCH_DATA")), 3f);
			Destroy(gameObject);
			return;
		}

		CIn	kIn = new CIn();
		kIn.SetBuffer( pszStatInfo );

		int	iNum = kIn.ReadByte();
		for(int i = 0; i < iNum; ++i)
		{
			STBest11	st = new STBest11();
			
			st.fAverage = kIn.ReadFloat();
			st.iRoundCount = kIn.ReadInt();
			int	iNameLen = kIn.ReadInt();
			st.strTeamName = kIn.ReadString(iNameLen);
			st.iTeamID = kIn.ReadInt();

			st.stPlayer.ui64PlayerID = kIn.ReadUint64();
			st.stPlayer.iLicenseNumber = kIn.ReadInt();
			st.stPlayer.iCostLevel = kIn.ReadByte();
			st.stPlayer.iMaxCostLevel = kIn.ReadByte();
			st.stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)kIn.ReadByte();
			st.stPlayer.iAge = kIn.ReadByte();
			st.stPlayer.iHeight = kIn.ReadByte();
			st.stPlayer.iWeight = kIn.ReadByte();
			st.stPlayer.ePlayerNationID = (Defines.E_NATION)kIn.ReadShort();
			st.stPlayer.byPlayingClubID = kIn.ReadByte();
			st.stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)kIn.ReadByte();
			st.stPlayer.iNationality = kIn.ReadShort();
			st.stPlayer.iResID = kIn.ReadInt();
			st.stPlayer.iHealth = 100;
			AMiscGame.SetPlayerStat(st.stPlayer.eBestPosAbType, ref st.stPlayer.aiAbValues, ref kIn);
			AMiscGame.SetPlayerPosition(ref st.stPlayer.afPosAbValues, ref kIn);
			AMiscGame.SetPlayerStat(st.stPlayer.eBestPosAbType, ref st.stPlayer.aiAbValuesEnchant, ref kIn);
			st.stPlayer.iEnchantLevel = st.stPlayer.aiAbValuesEnchant[0] + st.stPlayer.aiAbValuesEnchant[1] + st.stPlayer.aiAbValuesEnchant[2] + st.stPlayer.aiAbValuesEnchant[3];
			AMiscGame.SetPlayerStat(st.stPlayer.eBestPosAbType, ref st.aiTeamColor, ref kIn);
			for(int j = 0; j < 24; ++j)
			{
				st.stPlayer.aiAbValuesEnchant[j] += st.aiTeamColor[j];
			}
			// An int count comes before the evaluation bytes, and each byte goes into aiEvaluation
			// at its own index.
			int iEvaluationNum = kIn.ReadInt();
			for(int k = 0; k < iEvaluationNum; ++k)
			{
				st.stPlayer.aiEvaluation[k] = kIn.ReadByte();
			}
			// The buff stats are read last, after the evaluation bytes.
			AMiscGame.SetPlayerStat(st.stPlayer.eBestPosAbType, ref st.stPlayer.aiAbValuesBuff, ref kIn);
			_listBest.Add(st);
		}
		switch(_eLineUp)
		{
		case Defines.E_LINEUP.SECOND:
			AMisc.SetImage(_goField, "Images/League/best11/field_blue");//필드 이미지 세컨으로 변경.
			break;
		}
		TweenIn(gameObject.transform.parent.gameObject);
	}
}
