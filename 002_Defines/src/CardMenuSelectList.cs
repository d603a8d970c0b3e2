/*
 * Fills one reusable row view by row type: header rows show a title and hide the player strip, and
 * player rows fill the SquadPlayer slots in order and blank the rest. One overload takes
 * CardMenuSelect rows and the other InTrade.STTradeSelect rows. They follow the same cases, except
 * that only the trade overload shows the lineup caution text on the LINEUP header. Any other type
 * changes nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardMenuSelectList : MonoBehaviour
{
	//ReserveList
	public exSprite			_sprTitleReserve;
	/// <summary>
	/// Slots filled in order by player rows. A row must not hold more players than there are slots;
	/// CardMenuSelect's adapter caps rows at five.
	/// </summary>
	public List<SquadPlayer>_listSquadPlayer = null;
	
	//LineupList
	public exSprite			_sprTitleLineup;
	
	//Default
	public GameObject		_goSquadPlayer;
	
	/// <summary>
	/// The row name plus "/Player", used as the path prefix each SquadPlayer receives.
	/// </summary>
	private string			_strParentName;
	
	public T3DynamicFont	_dfontReserveTitle;
	public T3DynamicFont	_dfontLineupTitle;
	public T3DynamicFont	_dfontLineupCaution;
	
	public void SetCardMenuSelect( string strParentName,  CardMenuSelect.STCardMenuSelect stCardMenuSelect)
	{
		_strParentName = strParentName + "/Player";
		
		switch(stCardMenuSelect._iType)
		{
			// Header row: the player strip is hidden, so a view last used for players shows none.
			case (int)eLISTTYPE.RESERVE: //ReserveList
			{
				// The background is set by the row object's own name, not by the "/Player" path.
				AMisc.SetImage(strParentName, "Images/Card/card_select_reserve_bg");
				
				_goSquadPlayer.gameObject.SetActive(false);
				
				_sprTitleReserve.gameObject.SetActive(true);
				AMisc.SetImage(_sprTitleReserve, "Images/Card/card_select_reserve_title");
				
				_sprTitleLineup.gameObject.SetActive(false);	
				_dfontLineupCaution.gameObject.SetActive(false);	
				_dfontReserveTitle.gameObject.SetActive(true);
				AMiscGame.SetGameText(_dfontReserveTitle, 393);
				_dfontLineupTitle.gameObject.SetActive(false);
				break;
			}
			case (int)eLISTTYPE.RESERVE_PLAYER:
			{
				AMisc.SetImage(strParentName, "Images/Card/card_select_reserve_bg");
				
				_goSquadPlayer.gameObject.SetActive(true);
				
				int i=0;
				
				// Fills slot i from player i and applies its select state. The next loop gives
				// null to the remaining slots, so a reused view drops an earlier row's players.
				// With 2 players and 5 slots, slots 0 and 1 are filled and slots 2 to 4 are
				// cleared.
				for ( ; i<stCardMenuSelect._listPlayer.Count ; i++ )
				{
					_listSquadPlayer[i].SetPlayer(_strParentName, stCardMenuSelect._listPlayer[i]);
					_listSquadPlayer[i].SelectSquadPlayer(stCardMenuSelect._listPlayer[i].iSelectType);
				}
				
				for ( ; i<_listSquadPlayer.Count ; i++ )
				{
					_listSquadPlayer[i].SetPlayer(_strParentName,  null);
				}
				
				// Hides every title and caution text, so only the players show.
				_sprTitleReserve.gameObject.SetActive(false);
				_sprTitleLineup.gameObject.SetActive(false);
				_dfontLineupCaution.gameObject.SetActive(false);
				_dfontReserveTitle.gameObject.SetActive(false);
				_dfontLineupTitle.gameObject.SetActive(false);
				
				break;
			}
			case (int)eLISTTYPE.LINEUP:
			{
				AMisc.SetImage(strParentName, "Images/Card/card_select_lineup_bg");
				
				_goSquadPlayer.gameObject.SetActive(false);
				
				_sprTitleReserve.gameObject.SetActive(false);
				_sprTitleLineup.gameObject.SetActive(true);
				AMisc.SetImage(_sprTitleLineup, "Images/Card/card_select_lineup_title");

				_dfontReserveTitle.gameObject.SetActive(false);
				_dfontLineupTitle.gameObject.SetActive(true);
				AMiscGame.SetGameText(_dfontLineupTitle, 394);
				break;
			}
			// CardMenuSelect's adapter never builds this type; it is handled like a reserve player
			// row but with the lineup background.
			case (int)eLISTTYPE.LINEUP_PLAYER:
			{
				AMisc.SetImage(strParentName, "Images/Card/card_select_lineup_bg");
				
				_goSquadPlayer.gameObject.SetActive(true);
				
				int i=0;
				
				for ( ; i<stCardMenuSelect._listPlayer.Count ; i++ )
				{
					_listSquadPlayer[i].SetPlayer(_strParentName, stCardMenuSelect._listPlayer[i]);
					_listSquadPlayer[i].SelectSquadPlayer(stCardMenuSelect._listPlayer[i].iSelectType);
				}
				
				for ( ; i<_listSquadPlayer.Count ; i++ )
				{
					_listSquadPlayer[i].SetPlayer(_strParentName, null);
				}
				
				_sprTitleReserve.gameObject.SetActive(false);
				_sprTitleLineup.gameObject.SetActive(false);
				_dfontLineupCaution.gameObject.SetActive(false);
				_dfontReserveTitle.gameObject.SetActive(false);
				_dfontLineupTitle.gameObject.SetActive(false);
				
				break;
			}
        default:
            break;
        }
	}
	
	/// <summary>
	/// Follows the cases of the overload above, for trade rows.
	/// </summary>
	public void SetCardMenuSelect( string strParentName,  InTrade.STTradeSelect stCardMenuSelect)
	{
		_strParentName = strParentName + "/Player";
		
		switch(stCardMenuSelect._iType)
		{
			case (int)eLISTTYPE.RESERVE: //ReserveList
			{
				AMisc.SetImage(strParentName, "Images/Card/card_select_reserve_bg");
				
				_goSquadPlayer.gameObject.SetActive(false);
				
				_sprTitleReserve.gameObject.SetActive(true);
				AMisc.SetImage(_sprTitleReserve, "Images/Card/card_select_reserve_title");
				
				_sprTitleLineup.gameObject.SetActive(false);	
				_dfontLineupCaution.gameObject.SetActive(false);	
				_dfontReserveTitle.gameObject.SetActive(true);
				AMiscGame.SetGameText(_dfontReserveTitle, 393);
				
				_dfontLineupTitle.gameObject.SetActive(false);
				
				break;
			}
			case (int)eLISTTYPE.RESERVE_PLAYER:
			{
				AMisc.SetImage(strParentName, "Images/Card/card_select_reserve_bg");
				
				_goSquadPlayer.gameObject.SetActive(true);
				
				int i=0;
				
				for ( ; i<stCardMenuSelect._listPlayer.Count ; i++ )
				{
					_listSquadPlayer[i].SetPlayer(_strParentName, stCardMenuSelect._listPlayer[i]);
					_listSquadPlayer[i].SelectSquadPlayer(stCardMenuSelect._listPlayer[i].iSelectType);
				}
				
				for ( ; i<_listSquadPlayer.Count ; i++ )
				{
					_listSquadPlayer[i].SetPlayer(_strParentName,  null);
				}
				
				_sprTitleReserve.gameObject.SetActive(false);
				_sprTitleLineup.gameObject.SetActive(false);
				_dfontLineupCaution.gameObject.SetActive(false);
				_dfontReserveTitle.gameObject.SetActive(false);
				_dfontLineupTitle.gameObject.SetActive(false);
				break;
			}
			case (int)eLISTTYPE.LINEUP:
			{
				AMisc.SetImage(strParentName, "Images/Card/card_select_lineup_bg");
				
				_goSquadPlayer.gameObject.SetActive(false);
				
				_sprTitleReserve.gameObject.SetActive(false);
				_sprTitleLineup.gameObject.SetActive(true);
				AMisc.SetImage(_sprTitleLineup, "Images/Card/card_select_lineup_title");

				// Only here is the caution text shown; every other case of this overload hides it.
				_dfontLineupCaution.gameObject.SetActive(true);

				_dfontReserveTitle.gameObject.SetActive(false);
				_dfontLineupTitle.gameObject.SetActive(true);
				AMiscGame.SetGameText(_dfontLineupTitle, 394);

				break;
			}
			case (int)eLISTTYPE.LINEUP_PLAYER:
			{
				AMisc.SetImage(strParentName, "Images/Card/card_select_lineup_bg");
				
				_goSquadPlayer.gameObject.SetActive(true);
				
				int i=0;
				
				// Same fill-then-clear order as the reserve player case.
				for ( ; i<stCardMenuSelect._listPlayer.Count ; i++ )
				{
					_listSquadPlayer[i].SetPlayer(_strParentName, stCardMenuSelect._listPlayer[i]);
					_listSquadPlayer[i].SelectSquadPlayer(stCardMenuSelect._listPlayer[i].iSelectType);
				}
				
				for ( ; i<_listSquadPlayer.Count ; i++ )
				{
					_listSquadPlayer[i].SetPlayer(_strParentName, null);
				}
				
				_sprTitleReserve.gameObject.SetActive(false);
				_sprTitleLineup.gameObject.SetActive(false);
				_dfontLineupCaution.gameObject.SetActive(false);
				_dfontReserveTitle.gameObject.SetActive(false);
				_dfontLineupTitle.gameObject.SetActive(false);
				break;
			}
        default:
            break;
        }
	}
}
