/*
 * Runs a popup in which the user rearranges a match lineup. It lays the field players out on a
 * grid, lets the user swap two players or move one to an empty slot, counts the substitutions this
 * adds, and sends the new formation and players to SMatch when applied. InstantiatePrefab builds
 * the single instance through SMainMenu and passes on the parameters that PreStart hands to
 * SetMatchFieldPlayer, which fills _listPlayerField. Touches pass through OnTouchUp, which
 * _bTouchLock gates, into the two-slot selection in Sqaud; tween callbacks named by string later
 * release the lock. Each change refreshes _tsNext against the _tsBefore baseline.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MatchSquad : PopupScene
{
	/// <summary>
	/// Set in Awake and cleared only by DeDestroy; while it is non-null, InstantiatePrefab refuses
	/// to build another popup.
	/// </summary>
	static public MatchSquad _this = null;
	static GameObject _goPrefab;
	static GameObject _goParent;
	// -------------------------------------------------------------------------------------------------
	public static void DeDestroy()
	{
		_this = null;
		_goPrefab = null;
		_goParent = null;
	}

	/// <summary>
	/// Returns null and builds nothing when a popup already exists. The prefab is loaded once and
	/// cached. PreStart reads aParam as a formation, a player list and a boxed byte lineup, in that
	/// order.
	/// </summary>
	static public MatchSquad InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		if (null != _this)
			return null;

		_goParent = goParent;

		if (null == _goPrefab)
			_goPrefab = (GameObject)Resources.Load("Prefab/Match/MatchSquad");

		MatchSquad scr = (MatchSquad)SMainMenu._this.AddSubScene(goParent, _goPrefab);

		scr.SetPreStartParams(aParam);

		return scr;
	}

	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		// 전술명 --------------------------------------------------------------------------------
		AMiscGame.SetGameText(_fontTitle, 5061);

		// 선수교체 --------------------------------------------------------------------------------
		AMiscGame.SetGameText(_fontApply, 5063);

		// 사이드 --------------------------------------------------------------------------------
		AMiscGame.SetGameText(_fontSide, 5062);

		// aoParam[2] is unboxed as byte before the enum cast, so the caller must box a byte; a
		// boxed int or enum here throws InvalidCastException.
		SetMatchFieldPlayer((vsmMatchFormation.FmtFormation)aoParam[0], (List<Defines.STPlayer>)aoParam[1], (Defines.E_LINEUP)(byte)aoParam[2]);

		transform.localScale = Vector3.one;
	}

	public override void TweenIn(GameObject goParent)
	{
		// TweenIn 부모를 자기 자신으로
		// 알파 애니메이션을 사용
		base.TweenIn(gameObject);
		// Snaps x to 0, bringing the popup back from x = 1300, where Awake and TweenOut park it.
		transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
		// 터치 락 해제
		AMisc.Progress(false, true, -1);
	}
	
	public bool BackAction()
	{
		// Closes the popup and removes it from SMainMenu's sub-scene list; always returns true.
		TweenOut(_goParent);
		SMainMenu._this.ClearLastSubScene();

		return true;
	}

	public override void TweenOut(UnityEngine.GameObject goParent, bool bDestroy = true)
	{

		// Parks the popup at x = 1300 again before the fade-out. When MPGame exists, it is then
		// told to restore its buttons.
		transform.localPosition = new Vector3(1300, transform.localPosition.y, transform.localPosition.z);
		// Destroy를 override해서 알파 없어지는 애니메이션으로...
		base.TweenOut(gameObject,true);

		if (null != MPGame._this)
		{
			MPGame._this.ButtonSettingIn();
			
		}
	}

	public override void Awake()
	{
		base.Awake();
		_this = this;

		transform.localPosition = new Vector3(1300, transform.localPosition.y, transform.localPosition.z);
	}

	public override void Start()
	{
		base.Start();
		TweenIn(_goParent);

		// Registers BackAction with SMainMenu so that a back press closes this popup.
		SMainMenu._this.SetBackAction(BackAction);

	}

	/// <summary>
	/// Returns the screen to its idle state: both selections are cleared with SelectSquadPlayer(0),
	/// the move panels slide out, every player snaps back to its grid cell, the blank buttons go
	/// transparent and touches unlock.
	/// </summary>
	private void InitSquad()
	{
		if (null != _scrSquadPlayer1)
		{
			_scrSquadPlayer1.SelectSquadPlayer(0);
			_scrSquadPlayer1 = null;
		}

		if (null != _scrSquadPlayer2)
		{
			_scrSquadPlayer2.SelectSquadPlayer(0);
			_scrSquadPlayer2 = null;
		}

		_scrSquadFieldMove.MoveOut();
		_scrSquadFieldMoveSub.MoveOut();

		SetFieldPlayerDigital();
		SetBlankButton(false);
		_bTouchLock = false;
	}

	/// <summary>
	/// Places each starter (team index under 11) on a 5-column grid: x = 180 - 90 * column, y = 240
	/// - 96 * row. Column 0 sits at x = 180 and column 4 at x = -180, and the column 1 and 3
	/// branches give the same values as the formula. For example, column 2, row 1 gives (0, 144,
	/// -10). Bench players return to their stored _vecTargetPosition.
	/// </summary>
	public void SetFieldPlayerDigital()
	{
		for (int i = 0; i < _listPlayerField.Count; i++)
		{
			if (11 > _listPlayerField[i]._iTeamFormatIdx)
			{
				int iY = _listPlayerField[i]._iType2IndexY;
				int iX = _listPlayerField[i]._iType2IndexX;

				if (1 == iX)
					_vec3Temp.Set(90.0f, 240.0f - 96.0f * iY, -10.0f);
				else if (3 == iX)
					_vec3Temp.Set(-90.0f, 240.0f - 96.0f * iY, -10.0f);
				else
					_vec3Temp.Set(180.0f - (90.0f*iX), 240.0f - 96.0f * iY, -10.0f);

				_listPlayerField[i]._go.transform.localPosition = _vec3Temp;
			}
			else
			{
				_listPlayerField[i]._go.transform.localPosition = _listPlayerField[i]._vecTargetPosition;
			}
		}
	}

	/// <summary>
	/// Loads both strength panels with the same opening lineup, so before and next match until a
	/// change is made.
	/// </summary>
	private void InitStength(List<Defines.STPlayer> listPlayer)
	{
		_tsBefore.Init(_eLineup);
		_tsBefore.SetData(listPlayer, CurFormation);
		_tsBefore.SetStrength();

		_tsNext.Init(_eLineup);
		_tsNext.SetData(listPlayer, CurFormation);
		_tsNext.SetStrength();
	}

	/// <summary>
	/// Rebuilds the list in the current _listPlayerField order, so swapped players count at their
	/// new slots. Only _tsNext is refreshed; _tsBefore stays the baseline.
	/// </summary>
	private void SetNextStrength()
	{
		List<Defines.STPlayer> listPlayer = new List<Defines.STPlayer>();

		foreach (SquadField.STSquadFieldPlayer obj in _listPlayerField)
		{
			listPlayer.Add(obj._stPlayer);
		}
		_tsNext.SetData(listPlayer, CurFormation);
		_tsNext.SetStrength();
	}


	/// <summary>
	/// Order matters here. _eLineup must be set before GetChangeCount, which filters by it.
	/// CurFormation is mirrored by ChangeLeftRightPos before SetSquadField lays out the field, and
	/// ChangeApply mirrors it back before sending.
	/// </summary>
	public void SetMatchFieldPlayer(vsmMatchFormation.FmtFormation FmtFormation, List<Defines.STPlayer> listPlayer, Defines.E_LINEUP eLineUp)
	{
		_eLineup = eLineUp;
		_bTouchLock = true;
		_iChangeCount = GetChangeCount(listPlayer);
		_iCurChangeCount = _iChangeCount;
		SetChangeText();
		// Checked means there is nothing to apply. OnTouchUp calls ChangeApply only while the
		// apply button is unchecked, and each move or swap unchecks it.
		_btnApply.SetChecked(true);
		CurFormation = AMiscGame.FmtFormationCopy(FmtFormation);

		ChangeLeftRightPos(CurFormation);
		_scrSquadFieldUtil.SetSquadField(_eLineup, ref _listFieldGo, ref _listPlayerField, CurFormation, listPlayer);

		// Snapshot of the starting eleven at the moment the popup opens; SubChangeCheck compares
		// the current starters against it.
		_list11PlayerID.Clear();
		foreach (SquadField.STSquadFieldPlayer _scrPlayerData in _listPlayerField)
		{
			if (_scrPlayerData._iTeamFormatIdx < 11)
			{
				_list11PlayerID.Add(_scrPlayerData._stPlayer.ui64PlayerID);
			}
			else if (_scrPlayerData._iTeamFormatIdx >= 11)
			{
				// Bench players whose IDs GetChangeCount collected are given SetLock(true). These
				// are starters from the match start who are now on the bench.
				for (int i = 0; i < _listChangePlayerID.Count; i++)
				{
					if (_scrPlayerData._stPlayer.ui64PlayerID == _listChangePlayerID[i])
					{
						SquadPlayer scr = _scrPlayerData._go.GetComponent<SquadPlayer>();
						scr.SetLock(true);
						
					}
				}
			}
		}
		InitSquad();
		InitStength(listPlayer);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		// While _bTouchLock is set, every touch is ignored. Tweens set it, and TouchLockFalse,
		// fired from a 0.5 s timer, clears it.
		if (!_bTouchLock)
		{
			switch (button.iTag)
			{
				case (int)Defines.TOUCH_TAG.SQUAD_MOVE_BTN:
					// A move needs exactly one selected player. With two selected, the selection
					// is reset; with none, the touch does nothing.
					if (null != _scrSquadPlayer1)
					{
						if (null != _scrSquadPlayer2)
						{
							InitSquad();
						}
						else
						{
							SquadFieldMoveBtn scr = (SquadFieldMoveBtn)button._obj;

							if (null != scr)
							{
								SquadField.STSquadFieldPlayer stFieldPlayer = _listPlayerField.Find(row => row._iTeamFormatIdx == _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx);

								bool bChange = false;
								int iOldPosIndex = -1;
								
								// An _iIndex of -1 means the button has no slot, and that case
								// falls through to InitSquad. Slot indices pack a 5-wide grid:
								// index 7 gives column 7 % 5 = 2, row 7 / 5 = 1 and _iType1Index =
								// aiPosAbIndex[7] = 3.
								if (_scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx != (int)Defines.DEF_PLAYER_TYPE2.NONE && scr._iIndex != -1)
								{
									bChange = true;
									iOldPosIndex = _scrSquadPlayer1._stSquadFieldPlayer._iType2Index;

									_scrSquadPlayer1._stSquadFieldPlayer._iType1Index =  aiPosAbIndex[scr._iIndex];
									_scrSquadPlayer1._stSquadFieldPlayer._iType2Index = scr._iIndex;
									_scrSquadPlayer1._stSquadFieldPlayer._iType2IndexX = _scrSquadPlayer1._stSquadFieldPlayer._iType2Index % 5;
									_scrSquadPlayer1._stSquadFieldPlayer._iType2IndexY = _scrSquadPlayer1._stSquadFieldPlayer._iType2Index / 5;
								}

								if (bChange)
								{
									if (_scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx != (int)Defines.DEF_PLAYER_TYPE2.NONE)
									{
										_scrSquadPlayer1.SetPosAB();
									}

									Vector3 vec = button.gameObject.transform.localPosition;
									_scrSquadPlayer1.SelectSquadPlayer(0);
									_scrSquadFieldMove.MoveOut();
									_scrSquadFieldMoveSub.MoveOut();

									// The tween's 0.1 s delay plus 0.4 s time equals the 0.5 s
									// lock timer below. FieldPlayerMoveEnd then snaps the player
									// to its grid cell.
									iTween.MoveTo(_scrSquadPlayer1.gameObject, iTween.Hash("x", vec.x, "y", vec.y, "islocal", true, "easeType", iTween.EaseType.easeOutQuart,
										"delay", 0.1f, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "FieldPlayerMoveEnd"));

									_bTouchLock = true;
									iTween.UpdateTime(gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "TouchLockFalse"));
									SetBlankButton(false);
									// Clears the overlap setting of the moved player's formation
									// slot, using the entry found before the move.
									CurFormation.overlap[stFieldPlayer._iTeamFormatIdx].ovrType = vsmMatchFormation.EFmtOverlapType.eFmtOvrTypeNone;
									SetNextStrength();
									_btnApply.SetChecked(false);
								}
								else
								{
									InitSquad();
								}
							}
						}
					}

					break;
				case (int)Defines.TOUCH_TAG.SQUAD_LIST_PLAYER:
					SquadPlayer scrSquadPlayer = (SquadPlayer)button._obj;

					if (null != scrSquadPlayer)
					{
						Sqaud(scrSquadPlayer);
					}
					break;
				case (int)Defines.TOUCH_TAG.SQUAD_BLANK:
					InitSquad();
					SetBlankButton(false);
					break;
				case (int)Defines.TOUCH_TAG.SQUAD_CHANGE_APPLY:
					if (!button._bChecked)
						ChangeApply();
					break;
			}
		}
	}

	/// <summary>
	/// Applies the edited lineup. It refuses when the substitution count exceeds _iChangeMax.
	/// Otherwise it writes each starter's grid row and column into CurFormation, mirrors the sides
	/// back, and sends every player tagged with its team index.
	/// </summary>
	void ChangeApply()
	{
		_bTouchLock = true;

		// For example, with 3 allowed, a count of 4 shows the over-limit toast and unlocks touches
		// so the user can undo. If text 5073 is missing, a fixed message is shown instead.
		if (_iCurChangeCount > _iChangeMax)
		{
			_bTouchLock = false;
			if (StringData.dicGameText.ContainsKey(5073))
			{
				BaseScene.Toast(StringData.dicGameText[5073].GetDesc());
			}
			else
			{
				BaseScene.Toast(string.Format("GameText[{0}]", "교체수 초과"));
			}
			return;
		}
		List<SquadField.STSquadFieldPlayer> list11 = _listPlayerField.Where(row => row._iTeamFormatIdx < 11).ToList();
		List<SquadField.STSquadFieldPlayer> listChange = _listPlayerField.Where(row => row._iTeamFormatIdx >= 11).ToList();
		for (int i = 0; i < list11.Count; i++)
		{
			CurFormation.loc_normal[list11[i]._iTeamFormatIdx].line = (vsmMatchFormation.EFmtLocVertical)list11[i]._iType2IndexY;
			CurFormation.loc_normal[list11[i]._iTeamFormatIdx].seq = (vsmMatchFormation.EFmtLocHorizontal)list11[i]._iType2IndexX;
		}

		// ChangeLeftRightPos is its own inverse, so this undoes the mirror applied in
		// SetMatchFieldPlayer.
		ChangeLeftRightPos(CurFormation);

		Defines.STPlayer[] arrPlayer = new Defines.STPlayer[_listPlayerField.Count];
		for (int i = 0; i < _listPlayerField.Count; i++)
		{
			Defines.STPlayer player = _listPlayerField[i]._stPlayer.Clone();
			player.SetTeamFormation(_eLineup, _listPlayerField[i]._iTeamFormatIdx);
			arrPlayer[i] = player;
		}

		// The request is sent only when SMatch exists and CheckChangeRealTimeTactics accepts it,
		// but BackScene closes the popup either way.
		if (SMatch._this && true == SMatch._this.CheckChangeRealTimeTactics(CurFormation, arrPlayer))
			SMatch._this.RequestChangeTactics(CurFormation, arrPlayer);

		SMainMenu._this.BackScene();
	}

	/// <summary>
	/// Two-slot selection driven by list taps. The first tap selects a player (state 2) and shows
	/// the move panels, and tapping it again deselects. A different player becomes the second
	/// selection (state 3) and opens the comparison. Tapping that second player again swaps the
	/// two, and any other player restarts the selection.
	/// </summary>
	void Sqaud(SquadPlayer scrSquadPlayer_)
	{
		if (null == _scrSquadPlayer1)
		{
			_scrSquadPlayer1 = scrSquadPlayer_;
			_scrSquadPlayer1.SelectSquadPlayer(2);
			_scrSquadFieldMove.MoveIn(_scrSquadPlayer1._stSquadFieldPlayer, _listPlayerField);
			_scrSquadFieldMoveSub.MoveIn(_scrSquadPlayer1._stSquadFieldPlayer, _listPlayerField);
			_bTouchLock = false;
			SetBlankButton(true);
		}
		else if(_scrSquadPlayer1._stSquadFieldPlayer._stPlayer.ui64PlayerID == scrSquadPlayer_._stSquadFieldPlayer._stPlayer.ui64PlayerID)
		{
			if (null == _scrSquadPlayer2)
			{
				_scrSquadPlayer1.SelectSquadPlayer(0);
				_scrSquadPlayer1 = null;
				_scrSquadFieldMove.MoveOut();
				_scrSquadFieldMoveSub.MoveOut();
				_bTouchLock = false;
				SetBlankButton(false);
			}
			else
			{
				// With a second player selected, tapping the first drops the second and keeps the
				// first selected.
				_scrSquadPlayer2.SelectSquadPlayer(0);
				_scrSquadPlayer2 = null;
				_scrSquadPlayer1 = scrSquadPlayer_;
				_scrSquadPlayer1.SelectSquadPlayer(2);
				_scrSquadFieldMove.MoveIn(_scrSquadPlayer1._stSquadFieldPlayer, _listPlayerField);
				_scrSquadFieldMoveSub.MoveIn(_scrSquadPlayer1._stSquadFieldPlayer, _listPlayerField);
				SetFieldPlayerDigital();
				_bTouchLock = false;
			}
		}
		else if (null == _scrSquadPlayer2)
		{
			_scrSquadPlayer1.SelectSquadPlayer(2);
			_scrSquadPlayer2 = scrSquadPlayer_;
			_scrSquadPlayer2.SelectSquadPlayer(3);
			_scrSquadPlayerComparison.MoveIn(_scrSquadPlayer1, _scrSquadPlayer2);
			_bTouchLock = false;
		}
		else if (_scrSquadPlayer2._stSquadFieldPlayer._stPlayer.ui64PlayerID == scrSquadPlayer_._stSquadFieldPlayer._stPlayer.ui64PlayerID)
		{
			// 대기선수, 대기선수 바꾸기는 금지
			if (11 <= _scrSquadPlayer1._stSquadFieldPlayer._iTeamFormatIdx && 11 <= _scrSquadPlayer2._stSquadFieldPlayer._iTeamFormatIdx)
			{
				// The refused bench-to-bench swap still redraws both players and clears the
				// selection.
				_scrSquadPlayer1.SetSquadPlayer(string.Empty, _scrSquadPlayer1._stSquadFieldPlayer, _eLineup);
				_scrSquadPlayer2.SetSquadPlayer(string.Empty, _scrSquadPlayer2._stSquadFieldPlayer, _eLineup);
				InitSquad();
				SetBlankButton(false);
				return;
			}

			// Only the player data trades places; each field entry keeps its slot, team index and
			// grid cell.
			Defines.STPlayer stPlayer = _scrSquadPlayer1._stSquadFieldPlayer._stPlayer;
			_scrSquadPlayer1._stSquadFieldPlayer._stPlayer = _scrSquadPlayer2._stSquadFieldPlayer._stPlayer;
			_scrSquadPlayer2._stSquadFieldPlayer._stPlayer = stPlayer;

			_scrSquadPlayer1.SetSquadPlayer(string.Empty, _scrSquadPlayer1._stSquadFieldPlayer, _eLineup);
			_scrSquadPlayer2.SetSquadPlayer(string.Empty, _scrSquadPlayer2._stSquadFieldPlayer, _eLineup);

			// Each object jumps to the other's position and tweens back to its own, so the new
			// player seems to slide into the slot. The second tween ends in FieldPlayerEnd.
			Vector3 vecTemp1 = _scrSquadPlayer1.gameObject.transform.localPosition;
			Vector3 vecTemp2 = _scrSquadPlayer2.gameObject.transform.localPosition;

			_scrSquadPlayer1.gameObject.transform.localPosition = vecTemp2;
			_scrSquadPlayer2.gameObject.transform.localPosition = vecTemp1;

			iTween.MoveTo(_scrSquadPlayer1.gameObject, iTween.Hash("x", vecTemp1.x, "y", vecTemp1.y, "z", vecTemp1.z, "islocal", true, "easeType", iTween.EaseType.easeOutQuart,
			"delay", 0.1f, "time", 0.4f));
			iTween.MoveTo(_scrSquadPlayer2.gameObject, iTween.Hash("x", vecTemp2.x, "y", vecTemp2.y, "z", vecTemp1.z, "islocal", true, "easeType", iTween.EaseType.easeOutQuart,
			"delay", 0.1f, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "FieldPlayerEnd"));

			_bTouchLock = true;
			_scrSquadFieldMove.MoveOut();
			_scrSquadFieldMoveSub.MoveOut();

			// Recounts substitutions. A count above _iChangeMax sets _bBlock, which colors the
			// counter, and ChangeApply will then refuse.
			_iCurChangeCount = SubChangeCheck();

			if (_iCurChangeCount > _iChangeMax)
				_bBlock = true;
			else
				_bBlock = false;

			_btnApply.SetChecked(false);
			SetNextStrength();
			SetChangeText();
			SetBlankButton(false);
		}
		else
		{
			_scrSquadPlayer1.SelectSquadPlayer(0);
			_scrSquadPlayer1 = scrSquadPlayer_;
			_scrSquadPlayer1.SelectSquadPlayer(2);
			_scrSquadPlayer2.SelectSquadPlayer(0);
			_scrSquadPlayer2 = null;

			_bTouchLock = false;
		}
	}

	/// <summary>
	/// Builds the counter text "current / max " followed by game text 440, for example "2 / 3 "
	/// plus that text. When _bBlock is set, the current count is wrapped in a color tag.
	/// </summary>
	void SetChangeText()
	{
		string strChange = string.Empty;

		if(_bBlock)
		{
			strChange += "<c:ff0000ff>" + _iCurChangeCount.ToString() + "</c>";
		}
		else
	    {
			strChange += _iCurChangeCount.ToString();
		}
		strChange += " / " + _iChangeMax.ToString () + " ";

		strChange += StringData.dicGameText[440].GetDesc();
		AMisc.SetTextDynamic(_fontChangeCount, strChange);
	}

	void TouchLockFalse()
	{
		_bTouchLock = false;
	}

	/// <summary>
	/// Runs when the swap tween ends. Touches stay locked until the 0.5 s timer calls
	/// TouchLockFalse.
	/// </summary>
	void FieldPlayerEnd()
	{
		_scrSquadPlayer1.SelectSquadPlayer(0);
		_scrSquadPlayer1 = null;
		_scrSquadPlayer2.SelectSquadPlayer(0);
		_scrSquadPlayer2 = null;
		SetFieldPlayerDigital();
		iTween.UpdateTime(gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "TouchLockFalse"));
	}

	/// <summary>
	/// Runs when the move tween ends. It locks again and restarts the 0.5 s timer, so touches stay
	/// blocked briefly after the snap.
	/// </summary>
	void FieldPlayerMoveEnd()
	{
		if (null != _scrSquadPlayer1)
		{
			_scrSquadPlayer1.SelectSquadPlayer(0);
			_scrSquadPlayer1 = null;
		}
		SetFieldPlayerDigital();
		_bTouchLock = true;
		iTween.UpdateTime(gameObject, iTween.Hash("time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "TouchLockFalse"));
	}

	/// <summary>
	/// When enabled, both buttons show the clear images and text 438, if that text exists. When
	/// disabled, they get transparent images and empty text.
	/// </summary>
	void SetBlankButton(bool bEnable)
	{
		string strFont = string.Empty;

		if (bEnable)
		{
			// 라이브듀얼 선수빼기 이미지
			_btnBlank1.SetImage("Images/Squad/squad_clear_f", "Images/Squad/squad_clear_l", "", "");
			_btnBlank2.SetImage("Images/Squad/squad_clear_f", "Images/Squad/squad_clear_l", "", "");

			if (StringData.dicGameText.ContainsKey(438))
				strFont = StringData.dicGameText[438].GetDesc();
		}
		else
		{
			_btnBlank1.SetImage("Images/Common/transparence", "Images/Common/transparence", "", "");
			_btnBlank2.SetImage("Images/Common/transparence", "Images/Common/transparence", "", "");
		}

		_btnBlank1.SetText("font", strFont);
		_btnBlank2.SetText("font", strFont);
	}

	/// <summary>
	/// Mirrors every normal and overlap horizontal position in place, walking both arrays by the
	/// length of loc_normal.
	/// </summary>
	void ChangeLeftRightPos(vsmMatchFormation.FmtFormation fmtFormation)
	{
		for (int i = 0; i < fmtFormation.loc_normal.Length; i++)
		{
			fmtFormation.loc_normal[i].seq = ChangeLeftRightPos(fmtFormation.loc_normal[i].seq);
			fmtFormation.overlap[i].ovrLoc.seq = ChangeLeftRightPos(fmtFormation.overlap[i].ovrLoc.seq);
		}
	}

	/// <summary>
	/// Swaps left with right and center-left with center-right. Center and any other value pass
	/// through unchanged, so applying it twice restores the original.
	/// </summary>
	vsmMatchFormation.EFmtLocHorizontal ChangeLeftRightPos(vsmMatchFormation.EFmtLocHorizontal eCurr)
	{
		vsmMatchFormation.EFmtLocHorizontal eRet;
		switch (eCurr)
		{
			case vsmMatchFormation.EFmtLocHorizontal.eFmtLocLeft:
				eRet = vsmMatchFormation.EFmtLocHorizontal.eFmtLocRight;
				break;
			case vsmMatchFormation.EFmtLocHorizontal.eFmtLocCenterLeft:
				eRet = vsmMatchFormation.EFmtLocHorizontal.eFmtLocCenterRight;
				break;
			case vsmMatchFormation.EFmtLocHorizontal.eFmtLocCenterCenter:
				eRet = vsmMatchFormation.EFmtLocHorizontal.eFmtLocCenterCenter;
				break;
			case vsmMatchFormation.EFmtLocHorizontal.eFmtLocCenterRight:
				eRet = vsmMatchFormation.EFmtLocHorizontal.eFmtLocCenterLeft;
				break;
			case vsmMatchFormation.EFmtLocHorizontal.eFmtLocRight:
				eRet = vsmMatchFormation.EFmtLocHorizontal.eFmtLocLeft;
				break;
			default:
				eRet = eCurr;
				break;
		}
		return eRet;
	}

	/// <summary>
	/// Counts substitutions including this popup's swaps. It starts at 11, subtracts one for each
	/// snapshot ID still among the current starters, then adds _iChangeCount. For example, one
	/// bench player swapped in leaves 10 matches, giving 1; with 2 earlier changes the result is 3.
	/// Matched rows are removed so that no starter is counted twice.
	/// </summary>
	int SubChangeCheck()
	{
		int iRet = 11;

		List<SquadField.STSquadFieldPlayer> list11 = _listPlayerField.Where(row => 11 > row._iTeamFormatIdx).ToList();

		for (int i = 0; i < _list11PlayerID.Count; i++)
		{
			for (int j = 0; j < list11.Count; j++)
			{
				if (_list11PlayerID[i] == list11[j]._stPlayer.ui64PlayerID)
				{
					list11.Remove(list11[j]);
					iRet--;
					break;
				}
			}
		}

		iRet += _iChangeCount;

		return iRet;
	}

	/// <summary>
	/// Counts substitutions already made in the match: players in SMatch's starting eleven who now
	/// have a bench index (11 or more) in listPlayer. Their IDs are appended to
	/// _listChangePlayerID, and the size of that list is returned.
	/// </summary>
	int GetChangeCount(List<Defines.STPlayer> listPlayer)
	{
		List<Defines.STPlayer> listBefore = null;
		List<Defines.STPlayer> listNext = null;

		listBefore = SMatch._this._aPlayerStart.Where(row => row.GetTeamFormationIdx(_eLineup) < 11).ToList();
		listNext = listPlayer.Where(row => row.GetTeamFormationIdx(_eLineup) >= 11).ToList();

		for (int i = 0; i < listBefore.Count; i++)
		{
			for (int j = 0; j < listNext.Count; j++)
			{
				if (listBefore[i].ui64PlayerID == listNext[j].ui64PlayerID)
				{
					_listChangePlayerID.Add(listNext[j].ui64PlayerID);
					break;
				}
			}
		}
		return _listChangePlayerID.Count;
	}
	// -------------------------------------------------------------------------------------------------

	int[] aiPosAbIndex = { 2,0,0,0,1, 5,3,3,3,4, 8,6,6,6,7, 11,9,9,9,10, 14,12,12,12,13, 15 };
	public T3SpriteButton					_btnBlank1		= null;
	public T3SpriteButton					_btnBlank2		= null;
	public T3SpriteButton					_btnApply		= null;

	public SquadFieldMove					_scrSquadFieldMove = null;
	public SquadFieldMoveSub				_scrSquadFieldMoveSub = null;
	public SquadPlayerComparison			_scrSquadPlayerComparison = null;
	public T3DynamicFont					_fontChangeCount	= null;

	List<SquadField.STSquadFieldPlayer>		_listPlayerField = new List<SquadField.STSquadFieldPlayer>();
	List<ulong>								_list11PlayerID = new List<ulong>();
	public List<GameObject>					_listFieldGo = new List<GameObject>();

	private SquadPlayer						_scrSquadPlayer1	= null;
	private SquadPlayer						_scrSquadPlayer2	= null;
	public bool								_bTouchLock			= false;
	private bool							_bReverseLineUp		= false;

	private vsmMatchFormation.FmtFormation CurFormation;
	private SquadFieldUtil _scrSquadFieldUtil = new SquadFieldUtil();
	
	Defines.E_LINEUP _eLineup = Defines.E_LINEUP.NONE;


	/// <summary>
	/// Substitutions made before this popup opened; SubChangeCheck adds this to the popup's own
	/// count.
	/// </summary>
	int _iChangeCount = 0; 

	/// <summary>
	/// Substitution limit, checked against _iCurChangeCount in Sqaud and ChangeApply.
	/// </summary>
	private int _iChangeMax = 3;

	private int _iCurChangeCount = 0;
	private bool _bBlock = false;

	/// <summary>
	/// Starters from the match start who are now on the bench; used to lock those players in the
	/// field list.
	/// </summary>
	private List<ulong> _listChangePlayerID = new List<ulong>();

	public TeamStregnth		_tsBefore;
	public TeamStregnth		_tsNext;

	// 전술명
	public T3DynamicFont _fontTitle;
	// 선수교체
	public T3DynamicFont _fontApply;
	// 사이드
	public T3DynamicFont _fontSide;
}
