/*
 * Shows a horizontally scrolling list of player packs and records which pack the player picks.
 * TCMain fills the list through SetPlayerPack, then calls Visible, which acts on a sub-page
 * counter: at 2 it hands the list to the nested adapter, hides the P3 root and shows a PopupGirl
 * message; at 1 or 0 it hides the girl, shows P3 (sliding it in from 1) and sets the bottom bar.
 * Touching a cell stores its pack in STeamCreate._this._stPlayerPackSelect, scrolls the list to
 * that pack and moves the border highlight from the previous cell. The adapter makes pooled cells
 * from a prefab and refills them from the shared list as they scroll in.
 */
using UnityEngine;
using System.Collections.Generic;

// 첫 팀 생성 - 선수팩 선택 화면

public class TCP3 : PopupScene
{
	private GameObject _goP3;
	public T3CoverFlowHorizon _listView;
	/// <summary>
	/// Created in Start and given the same list object as _listPlayerPack by SetData, not a copy,
	/// so later Clear/Add calls in SetPlayerPack are seen by the adapter.
	/// </summary>
	private EfficientAdapter _adapter = null;

	private List<Defines.STPlayerPack> _listPlayerPack = null;

	/// <summary>
	/// Scene path of the cell whose border is lit; null until the first selection, so nothing needs
	/// switching off then.
	/// </summary>
	private string _strPrev = null;

	#region Callback

	/// <summary>
	/// Must run before SetPlayerPack or Visible, since both use _listPlayerPack or _adapter, which
	/// stay null until here.
	/// </summary>
	public override void Start()
	{
		_listPlayerPack = new List<Defines.STPlayerPack>();
		_goP3 = GameObject.Find("P3");
		_adapter = new EfficientAdapter();
		_listView = GameObject.Find("P3/List").GetComponent<T3CoverFlowHorizon>();
		_listView.SetAdapter(_adapter);
	}

	public override void Update()
	{
		// 스크린 체크 : 기존 화면내 다른 오브젝트 터치 방지
		if (STeamCreate._this._iPage != 3)
			return;
		// Base per-frame work runs only while STeamCreate is on page 3.
		base.Update();
	}

	#endregion Callback

	/// <summary>
	/// Starts at 2 and is only lowered by touch tag 8001, clamped at 0: 2 loads data and shows the
	/// girl, 1 slides P3 in and drops to 0, 0 shows P3 with no animation.
	/// </summary>
	private int _iPageSub = 2;

	// Caller : TCMain
	public void Visible()
	{
		switch (_iPageSub)
		{
		case 0 :
		case 1 :
			{
				#region Bottom Bar

				// 하단 버튼 영역 셋팅
				if (STeamCreate._this._stPlayerPackSelect._iIndex == -1)
					STeamCreate._this.SetBottomBar(true, false, false);
				else
					STeamCreate._this.SetBottomBar(true, true, false);

				#endregion Bottom Bar

				// Needs _stPlayerPackSelect to be non-null on entry, since its _iIndex is read
				// just above.
				PopupGirl.Invisible();

				_goP3.SetActive(true);

				if (_iPageSub == 1)
				{
					_iPageSub = 0;
					// MoveFrom starts P3 at local x 4100 and eases it back to its current x over
					// 0.4 s after a 0.4 s delay.
					iTween.MoveFrom(_goP3, iTween.Hash("x", 4100f, "islocal", true,
						"easeType", iTween.EaseType.easeOutQuart, "time", 0.4f, "delay", 0.4f));
				}

			}

			break;
		case 2 :
			{
				// 데이타
				_adapter.SetData(_listPlayerPack);
				_adapter.notifyDataSetChanged(true);	// 어뎁터에 셋팅된 데이터를 강제로 뿌림
				// Case 2 leaves _iPageSub at 2, so calling Visible again repeats this setup.
				_goP3.SetActive(false);
				// 하단 버튼 영역 셋팅
				STeamCreate._this.SetBottomBar(false, false, false);
				PopupGirl.Visible(100004, true, null, null, null);
			}

			break;
		}
	}

	// Caller : TCMain
	public void SetPlayerPack(ref List<Defines.STPlayerPack> listPlayerPack)
	{
		// Copies each entry into this class's own list, so the caller's list object is not kept;
		// the ref is not needed for this.
		_listPlayerPack.Clear();

		for (int i = 0; i < listPlayerPack.Count; ++i)
			_listPlayerPack.Add(listPlayerPack[i]);
	}

	#region Event Callback

	// Caller : T2BaseButton.OnTouchUp
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if (T3Loading.IsRun())
			return;
		// 스크린 체크 : 기존 화면내 다른 오브젝트 터치 방지
		if (STeamCreate._this._iPage != 3)
			return;

		// Tag 1004 is a pack cell; the pack comes from button._obj, which SetCell fills.
		switch (button.iTag)
		{
		case 1004 :
			{
				Defines.STPlayerPack stPlayerPack = button._obj as Defines.STPlayerPack;

				// A cell with no pack resets the bottom bar to its no-selection state and stops.
				if (null == stPlayerPack)
				{
					STeamCreate._this.SetBottomBar(true, false, false);
					return;
				}

				STeamCreate._this.SetBottomBar(true, true, false);

				// Left empty when the nation id has no entry in dicPlayingNation.
				string strNation = string.Empty;
				if (StringData.dicPlayingNation.ContainsKey((int)stPlayerPack._sNation))
				{
					strNation = StringData.dicPlayingNation[(int)stPlayerPack._sNation].GetNation();
				}

				AMisc.SetTextDynamic(name + "/bar/font", strNation);
				AMisc.SetImageByWeb(GameObject.Find(name + "/bar/emblem"), "emb" + stPlayerPack._sEmblem, "emblem");

				// Compares references, so tapping the already selected pack only refreshes the
				// bar; a different object with the same _iIndex still counts as a new selection.
				if ((object)STeamCreate._this._stPlayerPackSelect != (object)stPlayerPack)
				{
					STeamCreate._this._stPlayerPackSelect = stPlayerPack;
					_adapter.MoveToCell(STeamCreate._this._stPlayerPackSelect);

					if (null != _strPrev)
					{
						AMisc.SetVisible(_strPrev + "/Select/Border", false);
						AMisc.SetVisible(_strPrev + "/Select/Check", false);
					}
					// For a cell object named Line3 the path becomes "P3/List/Scroll/Line3"; the
					// Check child stays hidden and only Border shows.
					_strPrev = "P3/List/Scroll/" + button.gameObject.name;
					AMisc.SetVisible(_strPrev + "/Select/Border", true);
					AMisc.SetVisible(_strPrev + "/Select/Check", false);
				}
			}
			break;
		case 8001 :
			{
				// The decrement happens inside Max, e.g. 2 becomes 1, and 0 becomes -1 then 0;
				// Visible then acts on the new value.
				_iPageSub = Mathf.Max(0, _iPageSub -= 1);
				Visible();
			}

			break;
		}
	}

	#endregion Event Callback

	/// <summary>
	/// Scroll-view adapter over the pack list; cells are reused and rebound by position rather than
	/// created per pack.
	/// </summary>
	public class EfficientAdapter : T3BaseShuttleAdapter
	{
		private List<Defines.STPlayerPack> _listData = null;

		#region Local Callback

		// T3BaseShuttleAdapter
		public EfficientAdapter()
		{
		}

		#endregion Local Callback

		public void SetData(List<Defines.STPlayerPack> listData)
		{
			_listData = listData;
		}

		public List<Defines.STPlayerPack> GetData()
		{
			return _listData;
		}

		// T3BaseListAdapter 에서 호출한 함수

		public override int getCount()
		{
			// Reads _listData directly, so SetData has to be called before the scroll view asks
			// for a count.
			return _listData.Count;
		}

		// Caller : T3BaseScrollView.ctor
		public override int getShuttleCount()
		{
			// Fixed layout values for the scroll view: 8 cells, jump 1, cell width 440.
			return 8;
		}

		// Caller : T3BaseScrollView.Update + Next/MovePrevNext/MoveTail
		public override int getShuttleSeekJump()
		{
			return 1;
		}

		// Caller : T3BaseScrollView.ctor
		public override int getShuttleWidth()
		{
			return 440;
		}

		// Caller : T3BaseShuttleAdapter.getShuttleView
		public override Vector3 getScaleDefault()
		{
			return new Vector3(0.5f, 0.5f, 1f);
		}

		// Caller : T3BaseScrollView.ctor + MakeCurrentCell
		public override GameObject getShuttleView(ref GameObject goProto, int iShuttleIdx)
		{
			// The prefab loads only when goProto is null; the ref writes it back so later calls
			// reuse it. Clones are named "Line" plus the shuttle index, e.g. Line0 to Line7.
			if (null == goProto)
				goProto = Resources.Load("prefab/Cell/CardSoccerPack") as GameObject;

			GameObject go = Instantiate(goProto) as GameObject;
			go.name = "Line" + iShuttleIdx;

			return go;
		}

		// Caller : T3BaseScrollView.moveShuttleInAuto
		public override System.Collections.IEnumerator getShuttleIn(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			AMisc.SetVisibleEx(spriteParent, true);
			// iPosition indexes _listData, so a cell scrolled to position 5 shows the sixth pack.
			SetCell(spriteParent, _listData[iPosition], iShuttleIdx);
			yield return null;
		}

		// Caller : T3BaseScrollView.moveShuttleInAuto
		public override System.Collections.IEnumerator getShuttleOut(exSprite spriteParent, int iShuttleIdx, int iPosition)
		{
			AMisc.SetVisibleEx(spriteParent, false);
			yield return null;
		}

		///////////////
		// class method

		private void SetCell(exSpriteBase spriteCell, Defines.STPlayerPack stPlayerPackSelect, int iShuttleIdx)
		{
			T3BaseButton button;
			button = spriteCell.GetComponent<T3BaseButton>();
			if (null != button)
			{
				// Binds the pack to the cell's button so a tag 1004 touch can read it back.
				button._obj = stPlayerPackSelect;
			}

			// The image key is "pack" plus the nation value, e.g. nation 3 gives "pack3".
			AMisc.SetImageByWeb(GameObject.Find("P3/List/Scroll/" + spriteCell.name), string.Format("pack{0}", stPlayerPackSelect._sNation), "playerpack");

			// Matches by _iIndex rather than reference, so a rebound cell keeps its border if it
			// shows the selected pack.
			if (STeamCreate._this._stPlayerPackSelect._iIndex == stPlayerPackSelect._iIndex)
			{
				AMisc.SetVisible("P3/List/Scroll/" + spriteCell.name + "/Select/Border", true);
				AMisc.SetVisible("P3/List/Scroll/" + spriteCell.name + "/Select/Check", false);
			}
			else
			{
				AMisc.SetVisible("P3/List/Scroll/" + spriteCell.name + "/Select/Border", false);
				AMisc.SetVisible("P3/List/Scroll/" + spriteCell.name + "/Select/Check", false);
			}
		}

		public void MoveToCell(Defines.STPlayerPack stPlayerPackSelect)
		{
			// Stays 0 when no pack has a matching _iIndex, which scrolls to the first cell.
			int iPosition = 0;
			for (int i = 0; i < _listData.Count; ++i)
			{

				if (_listData[i]._iIndex == stPlayerPackSelect._iIndex)
				{
					iPosition = i;
					break;
				}
			}
			GetScrollView().SetPosition(iPosition);
		}

	} // class EfficientAdapter
}
