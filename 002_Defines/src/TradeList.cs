/*
 * Trade list popup that fills four rows of player slots from SharedData.stTradeData and shows a
 * large, rotatable card for a touched player. Start collects the SquadPlayer slots of each row and
 * spreads them out. It then fills them from the trade data in reverse row order and turns off the
 * progress indicator. Touch tags open, close and rotate the card. Opening registers ClosedCard as
 * the main menu back action, and ClosedCard clears it again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Defines;

public class TradeList : PopupScene
{
	public static TradeList _this;

	public T3DynamicFont _dfontTradeStart;
	public T3DynamicFont _dfontPlayerList;

	public GameObject _TradeList;

	public GameObject _goCard;
	public GameObject _goCardFrame;
	public CardPlayerRotation _scrCardPlayerRotation;

	public List<STTradeData.PlayerList> _stPlayerlist;
	public List<T3DynamicFont> _listNotPlayer;

	/// <summary>
	/// Maps row indexes 0 to 3 to the slots under "TradeList1/List" through "TradeList4/List", in
	/// child order.
	/// </summary>
	Dictionary<int, List<SquadPlayer> > _GetTradeList;

	public static void DeDestroy()
	{
		_this = null;
	}

	public override void Start()
	{
		base.Start();
		_goCardFrame.SetActive (false);
		_stPlayerlist = SharedData.stTradeData._playerlist;

		AMiscGame.SetGameText( _dfontPlayerList, 6004 );
		AMiscGame.SetGameText( _dfontTradeStart, 6005 );

		// Each empty-row label gets game text 6009 plus its index, which is 6009 to 6012 for four
		// labels, and starts hidden.
		for(int i = 0; i < _listNotPlayer.Count(); i++)
		{
			AMiscGame.SetGameText( _listNotPlayer[i], 6009+i );
			_listNotPlayer[i].gameObject.SetActive (false);
		}
  
		_GetTradeList = new Dictionary<int, List<SquadPlayer>>();
		
		for(int i = 0; i < 4; i++)
		{
			List<SquadPlayer> List = new List<SquadPlayer>();
			SquadPlayer[] _SquadPlayers = transform.Find(string.Format("TradeList{0}/List",i+1)).GetComponentsInChildren<SquadPlayer>();
			int a = 0;
			foreach(SquadPlayer _SquadPlayer in _SquadPlayers)
			{
				List.Add(_SquadPlayer);
				Vector3 vec3Pos = _SquadPlayer.transform.localPosition;
				// Slots shift right by 95 units per position: the first stays put, the second
				// moves 95 and the third moves 190.
				_SquadPlayer.transform.localPosition = new Vector3(vec3Pos.x + a*95, vec3Pos.y, vec3Pos.z);
				a++;

			}
			_GetTradeList.Add(i,List);
		}
		// Trade data rows map in reverse: _stPlayerlist[3] fills slot row 0 and label 3, down to
		// _stPlayerlist[0], which fills row 3 and label 0. A row with iSelectMode 0 hides every
		// slot and shows its label. An empty player list leaves the label hidden. Each slot row
		// needs at least as many slots as its player list has entries.
		for(int j = 0; j < _stPlayerlist[3].stPlayerlist.Count(); j++ )
		{
			if(_stPlayerlist[3].iSelectMode != 0 )
			{
				_GetTradeList[0][j].SetTradePossibleGetPlayer(_GetTradeList[0][j].transform.Find("btn").gameObject, _stPlayerlist[3].stPlayerlist[j], true);
				_GetTradeList[0][j].SelectSquadPlayer( _stPlayerlist[3].stPlayerlist[j].iSelectType );
				_GetTradeList[0][j].gameObject.SetActive (true);
				_listNotPlayer[3].gameObject.SetActive (false);
			}else{
				_GetTradeList[0][j].gameObject.SetActive (false);
				_listNotPlayer[3].gameObject.SetActive (true);
			}
		}

		for(int j = 0; j < _stPlayerlist[2].stPlayerlist.Count(); j++ )
		{
			if(_stPlayerlist[2].iSelectMode != 0 )
			{	
				_GetTradeList[1][j].SetTradePossibleGetPlayer(_GetTradeList[1][j].transform.Find("btn").gameObject, _stPlayerlist[2].stPlayerlist[j], true);
				_GetTradeList[1][j].SelectSquadPlayer( _stPlayerlist[2].stPlayerlist[j].iSelectType );
				_GetTradeList[1][j].gameObject.SetActive (true);
				_listNotPlayer[2].gameObject.SetActive (false);
			}else{
				_GetTradeList[1][j].gameObject.SetActive (false);
				_listNotPlayer[2].gameObject.SetActive (true);
			}
		}

		for(int j = 0; j < _stPlayerlist[1].stPlayerlist.Count(); j++ )
		{

			//포지션에 들어갈수 있는 선수 프리팹 셋팅
			if(_stPlayerlist[1].iSelectMode != 0 )
			{	
				_GetTradeList[2][j].SetTradePossibleGetPlayer( _GetTradeList[2][j].transform.Find("btn").gameObject, _stPlayerlist[1].stPlayerlist[j], true);
				_GetTradeList[2][j].SelectSquadPlayer( _stPlayerlist[1].stPlayerlist[j].iSelectType );
				_GetTradeList[2][j].gameObject.SetActive (true);
				_listNotPlayer[1].gameObject.SetActive (false);
			}else{
				_GetTradeList[2][j].gameObject.SetActive (false);
				_listNotPlayer[1].gameObject.SetActive (true);
			}
		}
		for(int j = 0; j < _stPlayerlist[0].stPlayerlist.Count(); j++ )
		{
			if(_stPlayerlist[0].iSelectMode != 0 )
			{	
				_GetTradeList[3][j].SetTradePossibleGetPlayer(_GetTradeList[3][j].transform.Find("btn").gameObject, _stPlayerlist[0].stPlayerlist[j], true);
				_GetTradeList[3][j].SelectSquadPlayer( _stPlayerlist[0].stPlayerlist[j].iSelectType );
				_GetTradeList[3][j].gameObject.SetActive (true);
				_listNotPlayer[0].gameObject.SetActive (false);
			}else{
				_GetTradeList[3][j].gameObject.SetActive (false);
				_listNotPlayer[0].gameObject.SetActive (true);
			}
		}
		AMisc.Progress( false, true, -1 );
	}
	public override void Awake()
	{
		base.Awake();
		_this = this;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch( button.iTag )
		{
		case 8580:
			ClosedCard();
			break;
		// Registers the back action if none is set, then shows the card frame with the touched
		// slot's player. MoveInCard runs 0.2 seconds later through Invoke.
		case 8702:
			ClosedGiantCard();
			_goCardFrame.SetActive (true);
			SquadPlayer player = (SquadPlayer)button._obj;
			_scrCardPlayerRotation.SetPlayer( player._stPlayer, "Cards/Card", false, null, null, 	E_LINEUP.SELECT_CARD );
			Invoke ("MoveInCard", 0.2f);
			break;
		case 8706:
			_scrCardPlayerRotation.Rotation( false );
			break;

		case 8707:
			_scrCardPlayerRotation.Rotation( true );
			break;
		
		}
	}

	private void MoveInCard()
	{
		_scrCardPlayerRotation.TweenY (0.0f, 0.1f);
	}

	/// <summary>
	/// Leaves an existing back action in place and registers ClosedCard only when none is set.
	/// </summary>
	private void ClosedGiantCard()
	{
		if( SMainMenu._this.GetBackAction() == null )
		{
			SMainMenu._this.SetBackAction( new SMainMenu.BackAction( ClosedCard ) );
		}
	}

	/// <summary>
	/// Returns true after hiding the card when the frame was showing, and false otherwise. Closing
	/// moves the card down, resets it and clears the back action.
	/// </summary>
	public bool ClosedCard()
	{
		if( _goCardFrame.activeSelf )
		{
			_scrCardPlayerRotation.MoveY (-300.0f);
			_scrCardPlayerRotation.Init ();
			_goCardFrame.SetActive( false );
			SMainMenu._this.SetBackAction( null );
			return true;
		}

		return false;
	}

}
