/*
 * Shows the same eighteen-card field as the lineup screen under P5, plus two cards, P5/Card0 and
 * P5/Card1, holding the first two six-selected players, which swap places on touch. Visible acts
 * on a sub-page counter that starts at 4: 4 hides P5 and shows a PopupGirl message; 3 shows P5,
 * sets the bottom bar, turns on progress, slides P5 in and then clears progress and replays the
 * animation; 2 hides P5 with another message; 1 shows P5 and opens an OK popup. Tag 7003 sets the
 * counter to 2 and requests page 5, tag 7004 finishes team creation, and tag 8001 steps the
 * counter down. Update blinks the select sprites as in the lineup screen.
 */
using UnityEngine;
using System.Collections.Generic;

// 두번째 팀 생성 - 3장의 1000K 카드 선택
public class TCP5 : PopupScene
{
	private GameObject _goP5 = null;

	// 출력될 필드선수 개수 - StartPosition,EndPosition 에서 차지하는 인덱스 개수 18개, 선수필드 개수도 18개 이나, 0,1 필드는 골퍼전용이므로 사용하지 않는다.
	private int _iPlayerNumber;


	private List<GameObject> _listFieldPlayer;			// 선수필드인 P4의 복제된 필드 18장 처음과 끝에 사용되는 배열 내부는 0번지부터 채워저 있음
	private List<Vector3> _listStartPosition;			// 선수필드의 로컬포지션
	private List<Vector3> _listEndPosition;				// 선수필드의 로컬 도착위치
	/// <summary>
	/// Select sprites blinked by Update; SetPlayer adds to this list without emptying it first.
	/// </summary>
	private List<exSprite> _listStar;

	// selectTexture <= 아틀라스에 셋팅되어 있어야함.
	private string selectTextureOne = "selectphoto_1";
	private string selectTextureTwo = "selectphoto_2";
	private int selectIndex_one; // <= selectTextureOne Index 보관 변수
	private int selectIndex_two; // <= selectTextureTwo Index 보관 변수
	private bool changeT;

	/// <summary>
	/// Seconds since the last blink tick; a tick fires once it passes 1 s.
	/// </summary>
	private float _fTime;

	/// <summary>
	/// Set while Card0 and Card1 are swapping; OnCompleteEnd clears it so touch tag 1001 works
	/// again.
	/// </summary>
	private bool _bTweenPrevent;

	#region Callback

	public override void OnDestroy()
	{
		ClearCard();
		_listFieldPlayer = null;
		base.OnDestroy();
	}

	// Caller : PopupScene.Awake
	public override void Start()
	{
		_goP5 = GameObject.Find("P5");

		_listStartPosition = new List<Vector3>();
		_listEndPosition = new List<Vector3>();
		_listFieldPlayer = new List<GameObject>();
		_listStar = new List<exSprite>();
		_iPlayerNumber = 0;

		// ClearCard runs on the freshly made empty list, so CreateCard always builds all eighteen
		// cards here.
		ClearCard();
		CreateCard();
	}

	// Caller : PopupScene.Awake를 통해, Postman.Requeset.Post.Receive 완료 후, OnCompleteRequestPost에서 호출됨(Visible)
	public override void Update()
	{

		base.Update();
		_fTime += Time.deltaTime;

		// Resets to 0 on each tick; changeT starts false, so frame two first shows on the second
		// tick.
		if(_fTime > 1f)
		{
			_fTime = 0f;

			for (int idx = 0; idx < _listStar.Count; ++idx)
			{
				if (changeT)
				{ 
					_listStar[idx].SetSprite(_listStar[idx].atlas, selectIndex_two);
				}
				else
				{
					_listStar[idx].SetSprite(_listStar[idx].atlas, selectIndex_one);
				}
				_listStar[idx].Commit();
			}

			changeT = !changeT;
		}

	}

	#endregion Callback

	/// <summary>
	/// Starts at 4; tag 8001 lowers it by one and tag 7003 sets it to 2.
	/// </summary>
	private int _iPageSub = 4;

	// Caller : TCMain
	public void Visible()
	{
		switch (_iPageSub)
		{
		case 4 :
			_goP5.SetActive(false);
			STeamCreate._this.SetBottomBar(false, false, false);
			PopupGirl.Visible(100006, true, null, null, null);
			break;
		case 3 :
			PopupGirl.Invisible();
			STeamCreate._this.SetBottomBar(true, true, true);
			// PlayAni runs here and again from OnComplete once the slide ends.
			PlayAni();
			// Turned off by the Progress(false, ...) call in OnComplete.
			AMisc.Progress(true, true, -1);

			// 등장
			_goP5.SetActive(true);
			_goP5.transform.localPosition = new Vector3(6700, _goP5.transform.localPosition.y, _goP5.transform.localPosition.z);
			// Slides P5 from local x 6700 to 5200 over 0.4 s after a 0.4 s delay; iTween then
			// sends OnComplete to _goP5.
			iTween.MoveTo(_goP5, iTween.Hash("x", 5200f, "islocal", true,
				"easeType", iTween.EaseType.easeOutQuart, "time", 0.4f, "delay", 0.4f, "oncompletetarget", _goP5, "oncomplete", "OnComplete"));

			break;
		case 2 :
			_goP5.SetActive(false);

			PopupGirl.Visible(100007, true, null, null, null);

			break;
		case 1 :
			_goP5.SetActive(true);
			PopupGirl.Invisible();
			PopupGirl.Invisible();
			TeamCreatePopup();
			break;
		}
	}

	private void TeamCreatePopup()
	{
		// Title and body both come from popup message 101001.
		string strTextTitle = StringData.dicPopupMsg[101001].GetName();
		string strTextInfo = StringData.dicPopupMsg[101001].GetDesc();

		T3Popup popup = T3Popup.InstantiatePrefab(gameObject, T3Popup.E_TYPE.OK, "T3Popup");
		popup.transform.localPosition = new Vector3(popup.transform.localPosition.x, -25f, popup.transform.localPosition.z);
		popup.SetText(strTextTitle, strTextInfo);
		// Tag 7004 is the one OnTouchUp sends to TeamCreateComplete.
		popup.SetButtonTag(7004, 7004);
		// Points the finger at the popup, offset by (60, -120, -10).
		STeamCreate._this.SetFinger(true, popup.gameObject, new Vector3(60, -120, -10), Quaternion.Euler(0, 0, 0));
	}

	private void OnComplete()
	{
		AMisc.Progress(false, true, -1);

		PlayAni();

	}

	/// <summary>
	/// Every card waits at least 0.5 s: cards 0 to 10 start 0.05 s apart and cards 11 to 17 0.08 s
	/// apart, e.g. card 10 at 1.0 s and card 17 at 0.98 s.
	/// </summary>
	public void PlayAni()
	{
		int endPosition = 11;

		for (int idx = 0; idx < endPosition; ++idx)
		{
			_listFieldPlayer[idx].SetActive(true);
			iTween.MoveTo(_listFieldPlayer[idx],
				iTween.Hash("x", _listEndPosition[idx].x, "y", _listEndPosition[idx].y, "islocal", true,
				"easeType", iTween.EaseType.easeOutQuart, "delay", 0.5f + (idx * 0.05f), "time", 0.5f)
				);
		}

		for (int idx = endPosition; idx < 18; ++idx)
		{
			_listFieldPlayer[idx].SetActive(true);
			iTween.MoveTo(_listFieldPlayer[idx],
				iTween.Hash("x", _listEndPosition[idx].x, "y", _listEndPosition[idx].y, "islocal", true,
				"easeType", iTween.EaseType.easeOutQuart, "delay", 0.5f + ((idx - endPosition) * 0.08f), "time", 0.5f)
				);
		}
	}

	private void ClearCard()
	{
		for (int idx = 0; idx < _listFieldPlayer.Count; ++idx)
		{
			Destroy(_listFieldPlayer[idx]);
		}

		_listFieldPlayer.Clear();
	}

	private void CreateCard()
	{
		if (_listFieldPlayer.Count != 0)
		{
			for (int i = 0; i < _listFieldPlayer.Count; ++i)
			{
				// The reset uses a z step of -10 per card, e.g. card 2 at z -30, unlike the -0.1
				// step used at creation.
				_listFieldPlayer[i].transform.localPosition = new Vector3(0, 500, (i * -10) - 10);
			}

			return;
		}

		GameObject goRoot = GameObject.Find("STeamCreate/Pages/P5/Field");

		float[,] fPosition = new float[,]
		{ 
			// 첫번째 인덱스
			{0, -174},	
			// 라인업
			{-190, -53}, {-64, -53}, {64, -53}, {190, -53},
			{-190, 62}, {-64, 62}, {64, 62}, {190, 62},
			{-70, 180}, {70, 180},
			// 예비후보
			{430, -174},
			{340, -53}, {430, -53},
			{340, 62}, {430, 62},
			{340, 180}, {430, 180}
		};

		Object objResPlayer = Resources.Load("Prefab/Squad/SquadPlayer");

		for (int idx = 0; idx < 18; ++idx)
		{
			GameObject instance = Instantiate(objResPlayer) as GameObject;
			// Names run P5Player0 to P5Player17; SetPlayer finds each Select child by this name.
			instance.name = "P5Player" + _iPlayerNumber;
			T3BaseObject.SetParent(instance, goRoot, new Vector3(0, 500, -10 + (idx * -0.1f)));
			_listStartPosition.Add(instance.transform.localPosition);
			_listEndPosition.Add(new Vector3(fPosition[idx, 0], fPosition[idx, 1], 0));
			_iPlayerNumber++;
			if (_iPlayerNumber >= 100)
			{
				_iPlayerNumber = 0;
			}
			_listFieldPlayer.Add(instance);
		}
	}

	// Caller : TCMain.SetPlayer6
	public void SetPlayer(string strName, List<Defines.STPlayer> listPlayer6Select, List<Defines.STPlayer> listPlayer)
	{
		// Each player's first-lineup formation index picks its card, so it has to be 0 to 17.
		for (int i = 0; i < listPlayer.Count; i++)
		{
			int iPositionIdx = listPlayer[i].GetTeamFormationIdx(Defines.E_LINEUP.FIRST);

			if (11 <= iPositionIdx)
				AMiscGame.SetFieldPlayer(_listFieldPlayer[iPositionIdx], listPlayer[i], false);
			else
				AMiscGame.SetFieldPlayer(_listFieldPlayer[iPositionIdx], listPlayer[i], true);
			AMisc.SetCollider(_listFieldPlayer[iPositionIdx], false);
			AMisc.SetVisible(_listFieldPlayer[iPositionIdx].name + "/Disable", false);
			// Players in the six-selected list with the same iLicenseNumber get the blinking
			// select sprite.
			Defines.STPlayer stSelect = listPlayer6Select.Find(element => element.iLicenseNumber == listPlayer[i].iLicenseNumber);
			if (stSelect != null)
			{
				exSprite sprite = transform.Find("Field/" + _listFieldPlayer[iPositionIdx].name + "/Select").GetComponent<exSprite>();
				sprite.gameObject.SetActive(true);
				sprite.renderer.enabled = true;
				sprite.enabled = true;
				if (sprite)
				{
					selectIndex_one = sprite.atlas.GetIndexByName(selectTextureOne);
					selectIndex_two = sprite.atlas.GetIndexByName(selectTextureTwo);
					sprite.SetSprite(sprite.atlas, selectIndex_one);
				}
				sprite.transform.localPosition = new Vector3(sprite.transform.localPosition.x, 9f, sprite.transform.localPosition.z - 10f);
				sprite.width = 100;
				sprite.height = 120;
				_listStar.Add(sprite);
				sprite.Commit();
			}
			else
			{
				exSprite sprite = transform.Find("Field/" + _listFieldPlayer[iPositionIdx].name + "/Select").GetComponent<exSprite>();
				sprite.gameObject.SetActive(false);

			}
			_listFieldPlayer[i].transform.localPosition = _listStartPosition[i];
		}


		// Fills the bar with the team name, the selected pack's nation and its emblem; an emblem
		// value of 12 loads "emb12".
		AMisc.SetTextDynamic(name + "/bar/fontTeam", strName);
		AMisc.SetTextDynamic(name + "/bar/font", StringData.dicPlayingNation[(int)STeamCreate._this._stPlayerPackSelect._sNation].GetNation());
		AMisc.SetImageByWeb(GameObject.Find(name + "/bar/emblem"), "emb" + STeamCreate._this._stPlayerPackSelect._sEmblem, "emblem");

		// 카드셋팅
		for (int idx = 0; idx < 2; ++idx) // 2장만 셋팅
		{
			// 최초 데이타 생성 카드셋팅
			string strPath = string.Format("P5/Card{0}", idx);
			// listPlayer6Select needs at least two entries; Card0 shows entry 0 and Card1 entry 1.
			AMiscGame.SetCardFront(strPath, listPlayer6Select[idx], false, false, null);

			AMiscGame.SetCardFrontSelect(strPath, false, false);
			AMiscGame.SetCardFrontEnableTouch(strPath, true);
		}
	}

	/// <summary>
	/// Called by iTween on this gameObject when the right card's swap tween ends.
	/// </summary>
	private void OnCompleteEnd()
	{
		_bTweenPrevent = false;
	}

	#region Event Callback

	// Caller : T2BaseButton.OnTouchUp
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if (T3Loading.IsRun())
			return;

		// 스크린 체크 : 기존 화면내 다른 오브젝트 터치 방지
		if (STeamCreate._this._iPage != 5)
		{
			return;
		}

		// 선수카드를 관리했으나, 지금은 지정된 선수만 짜면 된다.
		switch (button.iTag)
		{
		case 1001:
			// Ignored while a swap is still running.
			if (_bTweenPrevent)
				return;
			_bTweenPrevent = true;
			GameObject goLeft = GameObject.Find("P5/Card0");
			GameObject goRight = GameObject.Find("P5/Card1");

			// World positions are read before either tween starts, so each card moves to where the
			// other stood.
			Vector3 vec3LeftPosition = goLeft.transform.position;
			Vector3 vec3RightPosition = goRight.transform.position;

			iTween.MoveTo(goLeft,
				iTween.Hash("x", vec3RightPosition.x, "y", vec3RightPosition.y, "z", vec3RightPosition.z,
				"easeType", iTween.EaseType.easeInOutCubic, "time", 0.2f));
			// Only this tween reports completion; both last 0.2 s, so the flag clears once both
			// cards are in place.
			iTween.MoveTo(goRight,
				iTween.Hash("x", vec3LeftPosition.x, "y", vec3LeftPosition.y, "z", vec3LeftPosition.z,
					"easeType", iTween.EaseType.easeInOutCubic, "time", 0.2f,
					"oncompletetarget", gameObject, "oncomplete", "OnCompleteEnd")
			);
			
			break;
		case 7003 :
			{
				// Sets the counter to 2 before the request and disables the button so it cannot
				// send a second request.
				AMisc.Progress(true, true, -1);
				_iPageSub = 2;
				STeamCreate._this.RequestPage5();
				button.SetEnable(false);
			}

			break;
		case 7004:
			{
				STeamCreate._this.TeamCreateComplete();
			}
			break;
		case 8001 :
			{
				// From 4 the value becomes 3 and P5 slides in; from 1 it becomes 0, which no case
				// of Visible handles, so nothing changes on screen.
				_iPageSub = Mathf.Max(0, _iPageSub -= 1);
				Visible();
			}

			break;
		}
	}

	#endregion Event Callback

}
