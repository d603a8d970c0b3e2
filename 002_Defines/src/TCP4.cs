/*
 * Builds eighteen squad-player cards under P4/Field, fills them from TCMain's player list and
 * flies them from a shared start point into a lineup layout. Start creates the cards once;
 * SetPlayer puts each player on the card given by its first-lineup formation index and lights a
 * select sprite on those also found in the six-selected list, and Update swaps that sprite between
 * two atlas frames about once a second. Visible acts on a sub-page counter: 2 hides P4 and shows
 * PopupGirl, 1 slides P4 in and runs the card animation when the slide ends, 0 runs the animation
 * at once. Touch tag 7100 asks STeamCreate for page 4 behind a short lockout.
 */
using System.Collections.Generic;
using UnityEngine;

// 두번째 팀 생성 - 라인업 첫 선발 11명 및 밴치 선수 7명 총 18명
public class TCP4 : PopupScene
{
	private GameObject _goP4 = null;

	// 출력될 필드선수 개수 - StartPosition,EndPosition 에서 차지하는 인덱스 개수 18개, 선수필드 개수도 18개 이나, 0,1 필드는 골퍼전용이므로 사용하지 않는다.
	private int _iPlayerNumber;

	private List<GameObject> _listFieldPlayer;			// 선수필드인 P4의 복제된 필드 18장 처음과 끝에 사용되는 배열 내부는 0번지부터 채워저 있음
	private List<Vector3> _listStartPosition;			// 선수필드의 로컬포지션
	private List<Vector3> _listEndPosition;				// 선수필드의 로컬 도착위치
	/// <summary>
	/// Select sprites lit by the last SetPlayer call; emptied at its start and blinked by Update.
	/// </summary>
	private List<exSprite> _listStar;

	// selectTexture <= 아틀라스에 셋팅되어 있어야함.
	private string selectTextureOne = "selectphoto_1";
	private string selectTextureTwo = "selectphoto_2";
	private int selectIndex_one; // <= selectTextureOne Index 보관 변수
	private int selectIndex_two; // <= selectTextureTwo Index 보관 변수
	/// <summary>
	/// Frame to set on the next blink tick: true means frame two.
	/// </summary>
	private bool changeT;
	public T3DynamicFont _dfontNewPlayer = null; // P4 새로운 선수 후보

	/// <summary>
	/// Seconds since the last blink tick.
	/// </summary>
	private float _fTime;

	/// <summary>
	/// Blocks repeat tag 7100 touches until Prevent runs 1.3 s later; _btnNewPlayer remembers which
	/// button to uncheck then.
	/// </summary>
	private bool _bPrevent;
	private T3BaseButton _btnNewPlayer;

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
		_goP4 = GameObject.Find("P4");

		// The lists must exist before ClearCard, which walks _listFieldPlayer; on the new empty
		// list it does nothing and CreateCard builds all eighteen cards.
		_listStartPosition = new List<Vector3>();
		_listEndPosition = new List<Vector3>();
		_listFieldPlayer = new List<GameObject>();
		_listStar = new List<exSprite>();
		_iPlayerNumber = 0;

		AMiscGame.SetGameText(_dfontNewPlayer, 576);
		ClearCard();
		CreateCard();
	}

	// Caller : PopupScene.Awake를 통해, Postman.Requeset.Post.Receive 완료 후, OnCompleteRequestPost에서 호출됨(Visible)
	public override void Update()
	{ 

		base.Update();

		_fTime += Time.deltaTime;

		// Resets to 0 rather than subtracting 1, so ticks come a little over one second apart.
		// changeT starts false, so the first tick reapplies frame one and frame two first shows on
		// the second tick.
		if (_fTime > 1f)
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
	/// Starts at 2; lowered only by tag 8001 and clamped at 0.
	/// </summary>
	private int _iPageSub = 2;

	// Caller : TCMain
	public void Visible()
	{
		switch (_iPageSub)
		{
		case 2 :
			{
				_goP4.SetActive(false);
				// 하단 버튼 영역 셋팅
				STeamCreate._this.SetBottomBar(false, false, false);
				PopupGirl.Visible(100005, true, null, null, null);
			}

			break;
		case 0:
		case 1:
			STeamCreate._this.SetBottomBar(true, true, false);
			PopupGirl.Invisible();
			_goP4.SetActive(true);
			if (_iPageSub == 1)
			{
				_iPageSub = 0;
				// Places P4 at local x 5400 and tweens it to 3900; when the tween ends iTween
				// sends OnComplete to _goP4, which starts PlayAni with a 0.2 s delay.
				_goP4.transform.localPosition = new Vector3(5400, _goP4.transform.localPosition.y, _goP4.transform.localPosition.z);
				iTween.MoveTo(_goP4, iTween.Hash("x", 3900f, "islocal", true,
					"easeType", iTween.EaseType.easeOutQuart, "time", 0.4f, "delay", 0.4f, "oncompletetarget", _goP4, "oncomplete", "OnComplete"));
			}
			else
			{
				PlayAni();
			}
			break;
		}
	}

	private void OnComplete()
	{
		PlayAni(0.2f);
	}

	/// <summary>
	/// Expects all 18 cards and end positions to exist. Cards 0 to 10 start 0.05 s apart, cards 11
	/// to 17 start 0.08 s apart, e.g. with fDelay 0.2 card 10 starts at 0.7 s and card 17 at 0.68
	/// s.
	/// </summary>
	public void PlayAni(float fDelay = 0)
	{
		int endPosition = 11;

		for (int idx = 0; idx < endPosition; ++idx)
		{
			_listFieldPlayer[idx].SetActive(true);
			iTween.MoveTo(_listFieldPlayer[idx],
				iTween.Hash("x", _listEndPosition[idx].x, "y", _listEndPosition[idx].y, "islocal", true,
				"easeType", iTween.EaseType.easeOutQuart, "delay", fDelay + (idx * 0.05f), "time", 0.5f)
				);
		}

		for (int idx = endPosition; idx < 18; ++idx)
		{
			_listFieldPlayer[idx].SetActive(true);
			iTween.MoveTo(_listFieldPlayer[idx],
				iTween.Hash("x", _listEndPosition[idx].x, "y", _listEndPosition[idx].y, "islocal", true,
				"easeType", iTween.EaseType.easeOutQuart, "delay", fDelay + ((idx - endPosition) * 0.08f), "time", 0.5f)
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
		// On a second call the existing cards only go back to (0, 500), with z stepping from -1 by
		// -0.1, e.g. card 2 at z -1.2.
		if(_listFieldPlayer.Count != 0)
		{
			for(int i = 0; i < _listFieldPlayer.Count; ++i)
			{
				_listFieldPlayer[i].transform.localPosition = new Vector3(0, 500, (i * -0.1f) - 1f);
			}

			return;
		}

		GameObject goRoot = GameObject.Find("STeamCreate/Pages/P4/Field");

		// Row i is card i's end x and y: row 0 alone, rows 1 to 10 the lineup, rows 11 to 17 the
		// bench.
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

		for(int idx = 0; idx < 18; ++idx)
		{
			GameObject instance = Instantiate(objResPlayer) as GameObject;
			// Every card starts at (0, 500) with z = -10 - 0.1 × idx, e.g. card 5 at z -10.5.
			T3BaseObject.SetParent(instance, goRoot, new Vector3(0, 500, -10 + (idx * -0.1f)));
			// Names run P4Player0 to P4Player17 on the first build and wrap at 100; SetPlayer
			// finds each card's Select child by this name.
			instance.name = "P4Player" + _iPlayerNumber;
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
	public void SetPlayer(List<Defines.STPlayer> listPlayer6Select, List<Defines.STPlayer> listPlayer)
	{
		_listStar.Clear();
		for (int i = 0; i<listPlayer.Count; i++)
		{
			// The formation index picks the card, so it has to be 0 to 17; indices 11 and up are
			// set up with false, lower ones with true.
			int iPositionIdx = listPlayer[i].GetTeamFormationIdx(Defines.E_LINEUP.FIRST);

			if (11 <= iPositionIdx)
				AMiscGame.SetFieldPlayer(_listFieldPlayer[iPositionIdx], listPlayer[i], false);
			else
				AMiscGame.SetFieldPlayer(_listFieldPlayer[iPositionIdx], listPlayer[i], true);
			AMisc.SetCollider(_listFieldPlayer[iPositionIdx], false);
			AMisc.SetVisible(_listFieldPlayer[iPositionIdx].name + "/Disable", false);
			// Matched by iLicenseNumber, so a copy of the same player still counts as selected.
			Defines.STPlayer stSelect = listPlayer6Select.Find(element => element.iLicenseNumber == listPlayer[i].iLicenseNumber);
			if (stSelect != null)
			{
				exSprite sprite = transform.Find("Field/" + _listFieldPlayer[iPositionIdx].name + "/Select").GetComponent<exSprite>();
				sprite.gameObject.SetActive(true);
				sprite.renderer.enabled = true;
				sprite.enabled = true;
				if (sprite)
				{
					// The frame indices are stored in fields shared by every lit sprite; each
					// match rereads them from its own atlas.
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
			// Card i, not card iPositionIdx, is reset to its start position here.
			_listFieldPlayer[i].transform.localPosition = _listStartPosition[i];
		}
	}

	/// <summary>
	/// Runs by name through Invoke, 1.3 s after a tag 7100 touch.
	/// </summary>
	private void Prevent()
	{
		_bPrevent = false;
		_btnNewPlayer.SetChecked(false);
	}

	#region Event Callback

	// Caller : T2BaseButton.OnTouchUp
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// Touches are ignored while loading runs or when STeamCreate is not on page 4.
		if (T3Loading.IsRun())
			return;

		// 스크린 체크 : 기존 화면내 다른 오브젝트 터치 방지
		if (STeamCreate._this._iPage != 4)
		{
			return;
		}

		// 선수카드를 관리했으나, 지금은 지정된 선수만 짜면 된다.
		switch (button.iTag)
		{
		case 7100:     //신입선수 영입 = 상점
			{
				if (!_bPrevent)
				{
					_bPrevent = true;
					button.SetChecked(true);
					_btnNewPlayer = button;
					Invoke("Prevent", 1.3f);
					STeamCreate._this.RequestPage4();
				}
			}

			break;
		case 8001:              // 이전으로
			{
				// From 0 the value stays 0, so Visible replays the card animation without sliding.
				_iPageSub = Mathf.Max(0, _iPageSub -= 1);
				Visible();
			}

			break;
		}
	}

	#endregion Event Callback
}
