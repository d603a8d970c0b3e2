/*
 * Fills one squad-slot card widget with a player's art, name and status icons, or blanks it when
 * no player is given. SetSquadPlayer works from a squad-field entry, while the SetPlayer and
 * SetTradePossibleGetPlayer overloads work from a bare player record. The filling methods mostly
 * run the same steps: a background chosen by card grade, an enchant badge, a web photo, a
 * shortened name, then health, position, nation and level icons. The parent path, lineup and
 * records persist in fields between calls, and one static StringBuilder is shared by every
 * instance. SetPosAB and UpdateSquadPlayerHealth read _stSquadFieldPlayer, so SetSquadPlayer with
 * a non-null entry has to run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class SquadPlayer : MonoBehaviour {

	[HideInInspector]
	public SquadField.STSquadFieldPlayer	_stSquadFieldPlayer			= null;
	[HideInInspector]
	public Defines.STPlayer					_stPlayer					= null;
	
	[HideInInspector]
	public int					_iSelectType				= 0;
	[HideInInspector]
	public int					_iIndex						= 0;
	[HideInInspector]
	public int					_iIndexOverlab				= 0;
	[HideInInspector]
	public int					_iGroup						= 0;
	/// <summary>
	/// The parent path and the derived object path are replaced only when a non-empty parent name
	/// is passed, so a call with an empty string reuses the path from the previous call.
	/// </summary>
	string						_strParentName				= null;
	string						_strGameObjectName			= null;
	/// <summary>
	/// Each fill sets the button's _obj to this component; SetLock toggles its collider and
	/// SetButton sets its tag.
	/// </summary>
	public T3BaseButton			_button						= null;
	public exSprite				_sprSquadPlayer				= null;
	public exSprite				_sprEnchant					= null;
	public exSprite				_sprEnchantNumber			= null;
	public exSprite				_sprPlayer					= null;
	public T3DynamicFont		_dfontPlayerName			= null;
	public exSprite				_sprHealth					= null;
	public exSprite				_sprPosition				= null;
	public exSprite				_sprNation					= null;
	public exSprite				_sprLevel					= null;
	public exSprite				_sprSelect					= null;
	public T3DynamicFont		_dfontSelect				= null;
	public exSprite				_sprPosAB					= null;
	/// <summary>
	/// SetSquadPlayer writes lineup badges into these sprites from index 0 upward and sets the
	/// unused ones to the transparent texture.
	/// </summary>
	public List<exSprite>		_listLineUp					= null;	
	public SquadFieldMoveBtn	_scrSquadFieldMoveBtn		= null;
	public GameObject			_goLock						= null;
	
	/// <summary>
	/// The lineup this card is currently shown in; SetSquadPlayer leaves it out when it lists the
	/// player's other lineup badges. Starts at NONE, and NONE never replaces it once set.
	/// </summary>
	Defines.E_LINEUP			_eLineUp					= Defines.E_LINEUP.NONE;

	/// <summary>
	/// Static, so every SquadPlayer instance reuses this one buffer instead of allocating a new
	/// builder per string.
	/// </summary>
	static StringBuilder		_sb							= new StringBuilder();
	void Awake() {
		
	}
	/// <summary>
	/// Clears the shared buffer, appends the parts in order and returns a new string, e.g. ("rs",
	/// "512") gives "rs512". A null part appends nothing.
	/// </summary>
	string MakeString( params string[] str ) {							//< ŹÎ½ĐŔĚ ąß»ýÇĎÁö ľĘŔ¸¸é ĽöČŻ
		_sb.Remove(0, _sb.Length);
		for( int i = 0; i < str.Length; i++ ) {
			_sb.Append(str[i]);
		}
		return _sb.ToString();
	}

	// ŔŻ´ÖŔ§Äˇ ĽľĆĽ Á¤»óŔűŔÎ Ç¥ĽĂ
	public void SetSquadPlayer(string strParentName, SquadField.STSquadFieldPlayer stSquadFieldPlayer, Defines.E_LINEUP eLineUp = Defines.E_LINEUP.NONE) {
		// Unlocks first so a card that was locked earlier is usable again after a refill. This has
		// an effect only when _goLock is assigned.
		SetLock(false);
		
		// The string != operator compares values. An empty name keeps the old path. A null name
		// passes the check, and because it appends nothing, the path becomes "/" plus this
		// object's name.
		if ( string.Empty != strParentName ) {
			_strParentName		= strParentName;
			_strGameObjectName	= MakeString(_strParentName, "/", gameObject.name);
		}
		_stSquadFieldPlayer		= stSquadFieldPlayer;
		// Calling with the default NONE keeps whatever lineup an earlier call stored.
		if ( eLineUp != Defines.E_LINEUP.NONE ) {
			_eLineUp			= eLineUp;
		}

		// The button is switched on before the null check; the empty-slot branch below switches it
		// off again.
		_button.gameObject.SetActive	(true);
		_button._obj = this;
		if ( null != _stSquadFieldPlayer ) {					
			_button.SetCollide(true);
			// Both rare grades always use the rare background and a star icon in place of a
			// number, whatever the slot index. The other grades pick the background from the slot
			// index and show an enchant number only when one exists.
			switch ( stSquadFieldPlayer._stPlayer.ePlayerCardGrade ) {
			case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
				AMisc.SetImage(_sprSquadPlayer, "squad_player_bg_rare");
				_sprEnchant.gameObject.SetActive(true);
			
				AMisc.SetImage(_sprEnchant, "card_enchant_s_bg");
				AMisc.SetImage(_sprEnchantNumber,	"IconStar");
				break;
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
				AMisc.SetImage(_sprSquadPlayer, "squad_player_bg_rare");
				_sprEnchant.gameObject.SetActive(true);

				AMisc.SetImage(_sprEnchant, "card_enchant_s_bg_starplayer");
				AMisc.SetImage(_sprEnchantNumber,	"IconStar");
				break;
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:
				// Slot indices 0 to 10 get the plain background and 11 and above get the _sub one;
				// e.g. 10 gives squad_player_bg and 11 gives squad_player_bg_sub.
				if ( stSquadFieldPlayer._iTeamFormatIdx < 11 ) {
					AMisc.SetImage(_sprSquadPlayer, "squad_player_bg");
				}
				else {
					AMisc.SetImage(_sprSquadPlayer, "squad_player_bg_sub");
				}
				
				// ÇĎľçľşŔ¸·Î »îŔ»¶§
				if ( 0 < stSquadFieldPlayer._stPlayer.iEnchantLevel ) {
					_sprEnchant.gameObject.SetActive(true);
					AMisc.SetImage(_sprEnchant, "card_enchant_s_bg_starplayer");
					AMisc.SetImage(_sprEnchantNumber,	MakeString("card_enchant", stSquadFieldPlayer._stPlayer.iEnchantLevel.ToString()));
				}
				else {
					_sprEnchant.gameObject.SetActive(false);
				}
				break;
			default:
				if ( stSquadFieldPlayer._iTeamFormatIdx < 11 ) {
					AMisc.SetImage(_sprSquadPlayer, "squad_player_bg");
				}
				else {
					AMisc.SetImage(_sprSquadPlayer, "squad_player_bg_sub");
				}
				// ÇĎľçľşŔ¸·Î »îŔ»¶§
				if ( 0 < stSquadFieldPlayer._stPlayer.iEnchantLevel ) {
					_sprEnchant.gameObject.SetActive(true);
					AMisc.SetImage(_sprEnchant, "card_enchant_s_bg");
					AMisc.SetImage(_sprEnchantNumber,	MakeString("card_enchant", stSquadFieldPlayer._stPlayer.iEnchantLevel.ToString()));
				}
				else {
					_sprEnchant.gameObject.SetActive(false);
				}
				break;
			}

			// The photo key is "rs" followed by the resource id; it is handed to
			// AMisc.SetPhotoByWeb.
			_sprPlayer.gameObject.SetActive	(true);
			AMisc.SetPhotoByWeb(_sprPlayer.gameObject, MakeString("rs", stSquadFieldPlayer._stPlayer.iResID.ToString()));

			string	strPlayerName	= stSquadFieldPlayer._stPlayer.GetPlayerName();
			// Names longer than six characters keep their first four plus "..", so a nine-letter
			// name becomes four letters and "..". Names of six or fewer characters stay whole, and
			// because the length is over six the Substring call has enough characters.
			if ( strPlayerName.Length > 6 ) {
				strPlayerName	= MakeString(strPlayerName.Substring(0, 4), "..");
			}
			
			_dfontPlayerName.gameObject.SetActive(true);
			AMisc.SetTextDynamic(_dfontPlayerName, strPlayerName);	//< ľĆÁ÷ ĆůĆ®ľČŔĚ żřÇĎ´Â ´ë·Î µé°ĄÁö ąÎÁ¦°ˇ Ŕ־ ŔÓ˝Ă·Î °ňŔÓ
			
			_sprHealth.gameObject.SetActive(true);
			// Health bands, where each test is a strict greater-than: 91 and up gives icon 1, 61
			// to 90 gives 2, 41 to 60 gives 3, 21 to 40 gives 4, and 20 or less gives 5. For
			// example, exactly 90 shows icon 2.
			if(stSquadFieldPlayer._stPlayer.iHealth > 90) {
				AMisc.SetImage(_sprHealth, "squad_player_health_1");
			}
			else if(stSquadFieldPlayer._stPlayer.iHealth > 60) {
				AMisc.SetImage(_sprHealth, "squad_player_health_2");
			}
			else if(stSquadFieldPlayer._stPlayer.iHealth > 40) {
				AMisc.SetImage(_sprHealth, "squad_player_health_3");
			}
			else if(stSquadFieldPlayer._stPlayer.iHealth > 20) {
				AMisc.SetImage(_sprHealth, "squad_player_health_4");
			}
			else {
				AMisc.SetImage(_sprHealth, "squad_player_health_5");
			}
			
			_sprPosition.gameObject.SetActive	(true);
			// The position icon name ends with whatever GetPosAbName returns for the player.
			AMisc.SetImage(_sprPosition, MakeString("squad_player_position_", stSquadFieldPlayer._stPlayer.GetPosAbName()));

			// Records with license number 100001 or 100002 never show a flag, whatever their
			// nation id.
			if ( stSquadFieldPlayer._stPlayer.iLicenseNumber == 100001
			  || stSquadFieldPlayer._stPlayer.iLicenseNumber == 100002 ) {
				_sprNation.gameObject.SetActive(false);
			}
			else {
				// Only the nation ids listed here, including the two WORLD values, get a flag; any
				// other id, 7 and 8 among them, hides the sprite.
				switch ( (int)stSquadFieldPlayer._stPlayer.ePlayerNationID ) {
				case 1 :	case 2 :	case 3 :	case 4 :
				case 5 :	case 6 :	case 9 :	case 10 :
				case 11 :	case (int)Defines.E_PLAYER_NATION.E_PLAYERNATION_WORLD_1 :		case (int)Defines.E_PLAYER_NATION.E_PLAYERNATION_WORLD_2 :
					_sprNation.gameObject.SetActive	(true);
					// The {0:00} format pads to two digits, so id 1 becomes
					// "squad_player_nation_01" and id 11 stays "squad_player_nation_11".
					AMisc.SetImage(_sprNation, string.Format("squad_player_nation_{0:00}", (int)stSquadFieldPlayer._stPlayer.ePlayerNationID));
					break;
				default :
					_sprNation.gameObject.SetActive	(false);
					break;
				}
			}
			
			_sprLevel.gameObject.SetActive(true);
			// The level sprite is also zero-padded: cost level 7 gives "card_level07" and 12 gives
			// "card_level12".
			AMisc.SetImage(_sprLevel, string.Format("card_level{0:00}", stSquadFieldPlayer._stPlayer.iCostLevel));
			
			// A refill always clears the selection overlay; SelectSquadPlayer has to be called
			// again to show it.
			_sprSelect.gameObject.SetActive(false);
			for( int i = 0; i < _listLineUp.Count; ++i ) {
				_listLineUp[i].gameObject.SetActive(true);
			}
			
			// Only slot indices below 11 get the position-ability grade; the others hide it.
			if ( stSquadFieldPlayer._iTeamFormatIdx < 11 ) {
				SetPosAB();
			}
			else {
				_sprPosAB.gameObject.SetActive(false);
			}

			// Other-lineup badges are listed only when the slot index is exactly 100. Any other
			// index leaves every badge transparent.
			if ( stSquadFieldPlayer._iTeamFormatIdx == 100 ) {
				for( int i = 0; i < _listLineUp.Count; ++i ) {
					// Clears all badges first so none left over from an earlier fill stays visible
					// after fewer badges are written.
					AMisc.SetImage(_listLineUp[i],	AMiscGame._texTrans);
				}
				
				int		iLindeIdx		= 0;
				// Steps the enum from FIRST while its integer value is below 3; ++ on an enum adds
				// one to its underlying value. The card's own lineup is skipped.
				for( Defines.E_LINEUP iLI = Defines.E_LINEUP.FIRST; (int)iLI < 3; ++iLI ) {
					if ( iLI == _eLineUp ) {
						continue;
					}
					
					// Any other lineup whose formation index is not 100 adds one badge.
					int		iiIndex		= stSquadFieldPlayer._stPlayer.GetTeamFormationIdx(iLI);
					if ( 100 != iiIndex ) {
						// The badge name uses the enum's integer value plus one. Badges are packed
						// into consecutive list slots, so _listLineUp must hold at least as many
						// sprites as badges written, or the indexer throws.
						AMisc.SetImage(_listLineUp[iLindeIdx],	string.Format("squad_lineup_{0}b", (int)iLI + 1));
						++iLindeIdx;
					}
				}
			}
			else {
				for( int i = 0; i < _listLineUp.Count; ++i ) {
					AMisc.SetImage(_listLineUp[i],	AMiscGame._texTrans);
				}
			}
		}
		else {
			// Empty slot: transparent background, the button and every info sprite hidden, and all
			// lineup badges cleared.
			AMisc.SetImage(_sprSquadPlayer, AMiscGame._texTrans);
			
			_button.gameObject.SetActive	(false);
			
			_sprEnchant.gameObject.SetActive(false);
			_sprPlayer.gameObject.SetActive	(false);
			_dfontPlayerName.gameObject.SetActive(false);
			_sprPosition.gameObject.SetActive	(false);
			_sprNation.gameObject.SetActive	(false);
			_sprLevel.gameObject.SetActive(false);
			_sprSelect.gameObject.SetActive(false);
			_sprPosAB.gameObject.SetActive(false);
			_sprHealth.gameObject.SetActive(false);

			for( int i = 0; i < _listLineUp.Count; ++i ) {
				AMisc.SetImage(_listLineUp[i], AMiscGame._texTrans);
			}
		}
	}
	
	// »çżëŔ§Äˇ ĽľĆĽ Á¤»óŔűŔÎ Ç¥ĽĂ
	// »çżëŔ§Äˇ (eTeamFormatIdx ==100) żˇ ´ëÇŘ¸¸
	public void SetPlayer(Defines.STPlayer stPlayer) {
		// A non-null record is stored and linked back, then every widget is hidden and the badges
		// are cleared. The background sprite is left as it was. A null record only clears
		// _stPlayer.
		_stPlayer = stPlayer;
		
		if ( null != _stPlayer ) {
			_stPlayer.obj = this;
		
			_button.gameObject.SetActive	(false);
			
			_sprEnchant.gameObject.SetActive(false);
			_sprPlayer.gameObject.SetActive	(false);
			_dfontPlayerName.gameObject.SetActive(false);
			_sprPosition.gameObject.SetActive	(false);
			_sprNation.gameObject.SetActive	(false);
			_sprLevel.gameObject.SetActive(false);
			_sprSelect.gameObject.SetActive(false);
			_sprPosAB.gameObject.SetActive(false);
			_sprHealth.gameObject.SetActive(false);

			for( int i = 0; i < _listLineUp.Count; ++i ) {
				AMisc.SetImage(_listLineUp[i],	AMiscGame._texTrans);
			}
		}
	}

	// TradePossible ĽľĆĽ Á¤»óŔűŔÎ Ç¥ĽĂ
	public void SetTradePossibleGetPlayer(string strParentName, Defines.STPlayer stPlayer, bool compas = true) {
		
		
		// With compas true, parent "Panel" and object "Slot3" give "Panel/Slot3/btn"; with compas
		// false they give "Panel/btn".
		if ( string.Empty != strParentName ) {
			_strParentName		= strParentName;
			if ( compas ) {
				_strGameObjectName = _strParentName + "/" + gameObject.name + "/btn";
			}
			else {
				_strGameObjectName = _strParentName + "/" + "btn";
			}
		}
		
		_stPlayer = stPlayer;
		if ( null != _stPlayer ) {
			_stPlayer.obj = this;
		}
		
		// As in SetSquadPlayer, the button is activated before the null check and hidden again in
		// the empty branch.
		_button.gameObject.SetActive	(true);
		_button._obj = this;

		if ( null != _stPlayer ) {
			_button.SetCollide(true);

			switch ( stPlayer.ePlayerCardGrade ) {
			case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
				// GameObject.Find resolves the stored path among active objects. If nothing is
				// found, the child named "btn" under this transform is used, so that child has to
				// exist for the fallback to work.
				GameObject	goTradeCheckSquadBtn	= GameObject.Find(_strGameObjectName) ;
				if(goTradeCheckSquadBtn) {
					goTradeCheckSquadBtn.GetComponent<T3SpriteButton>().SetImage("squad_player_bg_rare", 	"squad_player_bg_rare", 		string.Empty, string.Empty);
				}
				else {
					transform.Find("btn").GetComponent<T3SpriteButton>().SetImage("squad_player_bg_rare", 	"squad_player_bg_rare", 		string.Empty, string.Empty);
				}
				
				_sprEnchant.gameObject.SetActive(true);
			
				AMisc.SetImage(_sprEnchant, "card_enchant_s_bg");
				AMisc.SetImage(_sprEnchantNumber,	"IconStar");
				break;
			case  Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
				GameObject	goCSLTradeCheckSquadBtn	= GameObject.Find(_strGameObjectName) ;
				if(goCSLTradeCheckSquadBtn) {
					goCSLTradeCheckSquadBtn.GetComponent<T3SpriteButton>().SetImage("squad_player_bg_rare", 	"squad_player_bg_rare", 		string.Empty, string.Empty);
				}
				else {
					transform.Find("btn").GetComponent<T3SpriteButton>().SetImage("squad_player_bg_rare", 	"squad_player_bg_rare", 		string.Empty, string.Empty);
				}
				
				_sprEnchant.gameObject.SetActive(true);
			
				AMisc.SetImage(_sprEnchant, "card_enchant_s_bg_starplayer");
				AMisc.SetImage(_sprEnchantNumber,	"IconStar");
				break;
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:
				// Unlike SetSquadPlayer, which goes by slot index, this method picks the plain
				// background only when all three lineups report formation index 100; otherwise it
				// uses _sub.
				if ( _stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.FIRST )	 == 100
					 &&	_stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.SECOND )	 == 100
					 &&	_stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.THIRD )	 == 100 ) {
					
					GameObject	goMainTeamTradeCheckSquadBtn	= GameObject.Find(_strGameObjectName) ;
					if(goMainTeamTradeCheckSquadBtn) {
						goMainTeamTradeCheckSquadBtn.GetComponent<T3SpriteButton>().SetImage("squad_player_bg", "squad_player_bg", string.Empty, string.Empty);
					}
					else {
						transform.Find("btn").GetComponent<T3SpriteButton>().SetImage("squad_player_bg", "squad_player_bg", string.Empty, string.Empty);
					}
					
				}
				else {
					GameObject	goSubTeamTradeCheckSquadBtn	= GameObject.Find(_strGameObjectName) ;
					if(goSubTeamTradeCheckSquadBtn) {
						goSubTeamTradeCheckSquadBtn.GetComponent<T3SpriteButton>().SetImage("squad_player_bg_sub", "squad_player_bg_sub", string.Empty, string.Empty);
					}
					else {
						transform.Find("btn").GetComponent<T3SpriteButton>().SetImage("squad_player_bg_sub", "squad_player_bg_sub", string.Empty, string.Empty);
					}
				}

				// ÇĎľçľşŔ¸·Î »îŔ»¶§
				if ( 0 < stPlayer.iEnchantLevel ) {
					_sprEnchant.gameObject.SetActive(true);
					AMisc.SetImage(_sprEnchant, "card_enchant_s_bg_starplayer");
					AMisc.SetImage(_sprEnchantNumber,	MakeString("card_enchant", stPlayer.iEnchantLevel.ToString()));
				}
				else {
					_sprEnchant.gameObject.SetActive(false);
				}
				break;				
			default:
				// Here the lookup runs once, before either background is chosen, and both branches
				// reuse its result.
				GameObject	goCTradeCheckSquadBtn			= GameObject.Find(_strGameObjectName) ;
				if ( _stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.FIRST )	 == 100
					 &&	_stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.SECOND )	 == 100
					 &&	_stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.THIRD )	 == 100 ) {
					
					if(goCTradeCheckSquadBtn) {
						goCTradeCheckSquadBtn.GetComponent<T3SpriteButton>().SetImage("squad_player_bg", "squad_player_bg", string.Empty, string.Empty);
					}
					else {
						transform.Find("btn").GetComponent<T3SpriteButton>().SetImage("squad_player_bg", "squad_player_bg", string.Empty, string.Empty);
					}	
				}
				else {
					if(goCTradeCheckSquadBtn) {
						goCTradeCheckSquadBtn.GetComponent<T3SpriteButton>().SetImage("squad_player_bg_sub", "squad_player_bg_sub", string.Empty, string.Empty);
					}
					else {
						transform.Find("btn").GetComponent<T3SpriteButton>().SetImage("squad_player_bg_sub", "squad_player_bg_sub", string.Empty, string.Empty);
					}
				}

				// ÇĎľçľşŔ¸·Î »îŔ»¶§
				if ( 0 < stPlayer.iEnchantLevel ) {
					_sprEnchant.gameObject.SetActive(true);
					AMisc.SetImage(_sprEnchant, "card_enchant_s_bg");
					AMisc.SetImage(_sprEnchantNumber,	MakeString("card_enchant", stPlayer.iEnchantLevel.ToString()));
				}
				else {
					_sprEnchant.gameObject.SetActive(false);
				}
				break;
			}

			// From here on the widgets are filled as in SetSquadPlayer: photo, shortened name,
			// position, health, nation and level. No lineup badges are written.
			_sprPlayer.gameObject.SetActive	(true);
			AMisc.SetPhotoByWeb(_sprPlayer.gameObject, MakeString("rs", _stPlayer.iResID.ToString()));
			
			string	strPlayerName	= _stPlayer.GetPlayerName();
			if ( strPlayerName.Length > 6 ) {
				strPlayerName	= MakeString(strPlayerName.Substring(0, 4), "..");
			}
			_dfontPlayerName.gameObject.SetActive(true);
			AMisc.SetTextDynamic(_dfontPlayerName, strPlayerName);	//< ľĆÁ÷ ĆůĆ®ľČŔĚ żřÇĎ´Â ´ë·Î µé°ĄÁö ąÎÁ¦°ˇ Ŕ־ ŔÓ˝Ă·Î °ňŔÓ
			
			_sprPosition.gameObject.SetActive	(true);
			AMisc.SetImage(_sprPosition, MakeString("squad_player_position_", _stPlayer.GetPosAbName()));

			_sprHealth.gameObject.SetActive(true);
			if(_stPlayer.iHealth > 90) {
				AMisc.SetImage(_sprHealth, "squad_player_health_1");
			}
			else if(_stPlayer.iHealth > 60) {
				AMisc.SetImage(_sprHealth, "squad_player_health_2");
			}
			else if(_stPlayer.iHealth > 40) {
				AMisc.SetImage(_sprHealth, "squad_player_health_3");
			}
			else if(_stPlayer.iHealth > 20) {
				AMisc.SetImage(_sprHealth, "squad_player_health_4");
			}
			else {
				AMisc.SetImage(_sprHealth, "squad_player_health_5");
			}

			if ( _stPlayer.iLicenseNumber == 100001
			  || _stPlayer.iLicenseNumber == 100002 ) {
				_sprNation.gameObject.SetActive(false);
			}
			else {
				switch ( (int)_stPlayer.ePlayerNationID ) {
				case 1 :	case 2 :	case 3 :	case 4 :
				case 5 :	case 6 :	case 9 :	case 10 :
				case 11 :	case (int)Defines.E_PLAYER_NATION.E_PLAYERNATION_WORLD_1 :		case (int)Defines.E_PLAYER_NATION.E_PLAYERNATION_WORLD_2 :
					_sprNation.gameObject.SetActive	(true);
					AMisc.SetImage(_sprNation, string.Format("squad_player_nation_{0:00}", (int)_stPlayer.ePlayerNationID));
					break;
				default :
					_sprNation.gameObject.SetActive	(false);
					break;
				}
			}

			_sprLevel.gameObject.SetActive(true);
			AMisc.SetImage(_sprLevel, string.Format("card_level{0:00}", _stPlayer.iCostLevel));
			
			// The selection overlay and the position-ability grade are always hidden on this path.
			_sprSelect.gameObject.SetActive(false);
			_sprPosAB.gameObject.SetActive(false);
		}
		else {
			// The empty-record branch matches SetSquadPlayer's: transparent background, the button
			// and all sprites hidden, badges cleared.
			AMisc.SetImage(_sprSquadPlayer, AMiscGame._texTrans);

			_button.gameObject.SetActive	(false);
			_sprEnchant.gameObject.SetActive(false);

			_sprPlayer.gameObject.SetActive	(false);
			_dfontPlayerName.gameObject.SetActive(false);
			_sprPosition.gameObject.SetActive	(false);
			_sprNation.gameObject.SetActive	(false);
			_sprLevel.gameObject.SetActive(false);
			_sprSelect.gameObject.SetActive(false);
			_sprPosAB.gameObject.SetActive(false);
			_sprHealth.gameObject.SetActive(false);

			for( int i = 0; i < _listLineUp.Count; ++i ) {
				AMisc.SetImage(_listLineUp[i],	AMiscGame._texTrans);
			}
		}
	}

	// TradePossible ĽľĆĽ Á¤»óŔűŔÎ Ç¥ĽĂ
	public void SetTradePossibleGetPlayer(GameObject squadBtn, Defines.STPlayer stPlayer, bool compas = true) {

		// Same filling steps as the path-based overload, but the background goes to a
		// T3SpriteButton taken from the object passed in, with no lookup by name.
		_stPlayer = stPlayer;
		if ( null != _stPlayer ) {
			_stPlayer.obj = this;
		}
		
		_button.gameObject.SetActive	(true);
		
		_button._obj = this;

		// squadBtn has to be non-null because GetComponent is called on it before any check.
		T3SpriteButton	sb	= squadBtn.GetComponent<T3SpriteButton>();
		
		if ( null != _stPlayer ) {
			_button.SetCollide(true);

			switch ( stPlayer.ePlayerCardGrade ) {
			case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
				sb.SetImage("squad_player_bg_rare", 	"squad_player_bg_rare", 		string.Empty, string.Empty);
				
				_sprEnchant.gameObject.SetActive(true);
			
				AMisc.SetImage(_sprEnchant, "card_enchant_s_bg");
				AMisc.SetImage(_sprEnchantNumber,	"IconStar");
				break;
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
				sb.SetImage("squad_player_bg_rare", 	"squad_player_bg_rare", 		string.Empty, string.Empty);
				
				_sprEnchant.gameObject.SetActive(true);
			
				AMisc.SetImage(_sprEnchant, "card_enchant_s_bg_starplayer");
				AMisc.SetImage(_sprEnchantNumber,	"IconStar");
				break;
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:
				if ( _stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.FIRST )	 == 100
					 &&	_stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.SECOND )	 == 100
					 &&	_stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.THIRD )	 == 100 ) {
					
					// As in the other trade overload, the plain background needs all three lineups
					// at formation index 100.
					sb.SetImage("squad_player_bg", "squad_player_bg", string.Empty, string.Empty);
				}
				else {
					sb.SetImage("squad_player_bg_sub", "squad_player_bg_sub", string.Empty, string.Empty);
				}

				// ÇĎľçľşŠĚ·Î »îŠ»Ŕ»¶§
				if ( 0 < stPlayer.iEnchantLevel ) {
					_sprEnchant.gameObject.SetActive(true);
					AMisc.SetImage(_sprEnchant, "card_enchant_s_bg_starplayer");
					AMisc.SetImage(_sprEnchantNumber,	MakeString("card_enchant", stPlayer.iEnchantLevel.ToString()));
				}
				else {
					_sprEnchant.gameObject.SetActive(false);
				}
				break;
			default:
				if ( _stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.FIRST )	 == 100
					 &&	_stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.SECOND )	 == 100
					 &&	_stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.THIRD )	 == 100 ) {
					
					if(null != sb) {
						sb.SetImage("squad_player_bg", "squad_player_bg", string.Empty, string.Empty);
					}
				}
				else {
					if(null != sb) {
						sb.SetImage("squad_player_bg_sub", "squad_player_bg_sub", string.Empty, string.Empty);
					}
				}

				// ÇĎľçľşŠĚ·Î »îŠ»Ŕ»¶§
				if ( 0 < stPlayer.iEnchantLevel ) {
					_sprEnchant.gameObject.SetActive(true);
					AMisc.SetImage(_sprEnchant, "card_enchant_s_bg");
					AMisc.SetImage(_sprEnchantNumber,	MakeString("card_enchant", stPlayer.iEnchantLevel.ToString()));
				}
				else {
					_sprEnchant.gameObject.SetActive(false);
				}
				break;
			}

			// The rest of the card is filled the same way as in the path-based trade overload.
			_sprPlayer.gameObject.SetActive	(true);
			AMisc.SetPhotoByWeb(_sprPlayer.gameObject, MakeString("rs", _stPlayer.iResID.ToString()));
			
			string	strPlayerName	= _stPlayer.GetPlayerName();
			if ( strPlayerName.Length > 6 ) {
				strPlayerName	= MakeString(strPlayerName.Substring(0, 4), "..");
			}
			_dfontPlayerName.gameObject.SetActive(true);
			AMisc.SetTextDynamic(_dfontPlayerName, strPlayerName);	//< ľĆÁ÷ ĆůĆ®ľČŔĚ żřÇĎ´Â ´ë·Î µé°ĄÁö ąÎÁ¦°ˇ Ŕ־ ŔÓ˝Ă·Î °ňŔÓ
			
			_sprPosition.gameObject.SetActive	(true);
			AMisc.SetImage(_sprPosition, MakeString("squad_player_position_", _stPlayer.GetPosAbName()));

			_sprHealth.gameObject.SetActive(true);
			if(_stPlayer.iHealth > 90) {
				AMisc.SetImage(_sprHealth, "squad_player_health_1");
			}
			else if(_stPlayer.iHealth > 60) {
				AMisc.SetImage(_sprHealth, "squad_player_health_2");
			}
			else if(_stPlayer.iHealth > 40) {
				AMisc.SetImage(_sprHealth, "squad_player_health_3");
			}
			else if(_stPlayer.iHealth > 20) {
				AMisc.SetImage(_sprHealth, "squad_player_health_4");
			}
			else {
				AMisc.SetImage(_sprHealth, "squad_player_health_5");
			}

			if ( _stPlayer.iLicenseNumber == 100001
			  || _stPlayer.iLicenseNumber == 100002 ) {
				_sprNation.gameObject.SetActive(false);
			}
			else {
				switch ( (int)_stPlayer.ePlayerNationID ) {
				case 1 :	case 2 :	case 3 :	case 4 :
				case 5 :	case 6 :	case 9 :	case 10 :
				case 11 :	case (int)Defines.E_PLAYER_NATION.E_PLAYERNATION_WORLD_1 :		case (int)Defines.E_PLAYER_NATION.E_PLAYERNATION_WORLD_2 :
					_sprNation.gameObject.SetActive	(true);
					AMisc.SetImage(_sprNation, string.Format("squad_player_nation_{0:00}", (int)_stPlayer.ePlayerNationID));
					break;
				default :
					_sprNation.gameObject.SetActive	(false);
					break;
				}
			}

			_sprLevel.gameObject.SetActive(true);
			AMisc.SetImage(_sprLevel, string.Format("card_level{0:00}", _stPlayer.iCostLevel));
			
			_sprSelect.gameObject.SetActive(false);
			_sprPosAB.gameObject.SetActive(false);
			
		}
		else {
			
			
			// Empty record: the card is blanked exactly as in the other filling methods.
			AMisc.SetImage(_sprSquadPlayer, AMiscGame._texTrans);
				
			
			_button.gameObject.SetActive	(false);
			_sprEnchant.gameObject.SetActive(false);

			_sprPlayer.gameObject.SetActive	(false);
			_dfontPlayerName.gameObject.SetActive(false);
			_sprPosition.gameObject.SetActive	(false);
			_sprNation.gameObject.SetActive	(false);
			_sprLevel.gameObject.SetActive(false);
			_sprSelect.gameObject.SetActive(false);
			_sprPosAB.gameObject.SetActive(false);
			_sprHealth.gameObject.SetActive(false);

			for( int i = 0; i < _listLineUp.Count; ++i ) {
				AMisc.SetImage(_listLineUp[i], AMiscGame._texTrans);
			}
		}
	}
	
	// ÇĎľçľş ŔŻ´ÖŔ§Äˇ ĽľĆĽ Á¤»óŔűŔÎ Ç¥ĽĂ
	public void SetPlayer(string strParentName, Defines.STPlayer stPlayer) {
		if ( string.Empty != strParentName ) {
			_strParentName		= strParentName;
			_strGameObjectName	= MakeString(_strParentName, "/", gameObject.name);
		}
		
		_stPlayer = stPlayer;
		if ( null != _stPlayer ) {
			_stPlayer.obj = this;
		}
		
		_button.gameObject.SetActive	(true);
		
		_button._obj = this;
		// The background rules are the same as the trade overloads'. Rare grades use the rare art,
		// and other grades use the plain art only when all three lineups report 100.
		if ( null != _stPlayer ) {
			_button.SetCollide(true);

			switch ( stPlayer.ePlayerCardGrade ) {
			case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
				AMisc.SetImage(_strGameObjectName, "squad_player_bg_rare");
				
				_sprEnchant.gameObject.SetActive(true);
			
				AMisc.SetImage(_sprEnchant, "card_enchant_s_bg");
				AMisc.SetImage(_sprEnchantNumber,	"IconStar");
				break;
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
				AMisc.SetImage(_strGameObjectName, "squad_player_bg_rare");
				
				_sprEnchant.gameObject.SetActive(true);
			
				AMisc.SetImage(_sprEnchant, "card_enchant_s_bg_starplayer");
				AMisc.SetImage(_sprEnchantNumber,	"IconStar");
				break;
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:
				if ( _stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.FIRST )	 == 100
					 &&	_stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.SECOND )	 == 100
					 &&	_stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.THIRD )	 == 100 ) {
					
					AMisc.SetImage(_strGameObjectName, "squad_player_bg");
				}
				else {
					AMisc.SetImage(_strGameObjectName, "squad_player_bg_sub");
				}

				// ÇĎľçľşŔ¸·Î »îŔ»¶§
				if ( 0 < stPlayer.iEnchantLevel ) {
					_sprEnchant.gameObject.SetActive(true);
					AMisc.SetImage(_sprEnchant, "card_enchant_s_bg_starplayer");
					AMisc.SetImage(_sprEnchantNumber,	MakeString("card_enchant", stPlayer.iEnchantLevel.ToString()));
				}
				else {
					_sprEnchant.gameObject.SetActive(false);
				}
				break;
			default:
				if ( _stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.FIRST )	 == 100
					 &&	_stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.SECOND )	 == 100
					 &&	_stPlayer.GetTeamFormationIdx( Defines.E_LINEUP.THIRD )	 == 100 ) {
					
					AMisc.SetImage(_strGameObjectName, "squad_player_bg");
				}
				else {
					AMisc.SetImage(_strGameObjectName, "squad_player_bg_sub");
				}
				// ÇĎľçľşŔ¸·Î »îŔ»¶§
				if ( 0 < stPlayer.iEnchantLevel ) {
					_sprEnchant.gameObject.SetActive(true);
					AMisc.SetImage(_sprEnchant, "card_enchant_s_bg");
					AMisc.SetImage(_sprEnchantNumber,	MakeString("card_enchant", stPlayer.iEnchantLevel.ToString()));
				}
				else {
					_sprEnchant.gameObject.SetActive(false);
				}
				break;
			}

			// Photo, name, health, position, nation and level follow the same rules as in
			// SetSquadPlayer.
			_sprPlayer.gameObject.SetActive	(true);
			AMisc.SetPhotoByWeb(_sprPlayer.gameObject, MakeString("rs", _stPlayer.iResID.ToString()));
			
			string	strPlayerName	= _stPlayer.GetPlayerName();
			if ( strPlayerName.Length > 6 ) {
				strPlayerName	= MakeString(strPlayerName.Substring(0, 4), "..");
			}
			_dfontPlayerName.gameObject.SetActive(true);
			AMisc.SetTextDynamic(_dfontPlayerName, strPlayerName);	//< ľĆÁ÷ ĆůĆ®ľČŔĚ żřÇĎ´Â ´ë·Î µé°ĄÁö ąÎÁ¦°ˇ Ŕ־ ŔÓ˝Ă·Î °ňŔÓ
			
			_sprHealth.gameObject.SetActive(true);
			if(_stPlayer.iHealth > 90) {
				AMisc.SetImage(_sprHealth, "squad_player_health_1");
			}
			else if(_stPlayer.iHealth > 60) {
				AMisc.SetImage(_sprHealth, "squad_player_health_2");
			}
			else if(_stPlayer.iHealth > 40) {
				AMisc.SetImage(_sprHealth, "squad_player_health_3");
			}
			else if(_stPlayer.iHealth > 20) {
				AMisc.SetImage(_sprHealth, "squad_player_health_4");
			}
			else {
				AMisc.SetImage(_sprHealth, "squad_player_health_5");
			}
			
			_sprPosition.gameObject.SetActive	(true);
			AMisc.SetImage(_sprPosition, MakeString("squad_player_position_", _stPlayer.GetPosAbName()));
			
			if ( _stPlayer.iLicenseNumber == 100001
			  || _stPlayer.iLicenseNumber == 100002 ) {
				_sprNation.gameObject.SetActive(false);
			}
			else {
				switch ( (int)_stPlayer.ePlayerNationID ) {
				case 1 :	case 2 :	case 3 :	case 4 :
				case 5 :	case 6 :	case 9 :	case 10 :
				case 11 :	case (int)Defines.E_PLAYER_NATION.E_PLAYERNATION_WORLD_1 :		case (int)Defines.E_PLAYER_NATION.E_PLAYERNATION_WORLD_2 :
					_sprNation.gameObject.SetActive	(true);
					AMisc.SetImage(_sprNation, string.Format("squad_player_nation_{0:00}", (int)_stPlayer.ePlayerNationID));
					break;
				default :
					_sprNation.gameObject.SetActive	(false);
					break;
				}
			}
			
			_sprLevel.gameObject.SetActive(true);
			AMisc.SetImage(_sprLevel, string.Format("card_level{0:00}", _stPlayer.iCostLevel));
			
			_sprSelect.gameObject.SetActive(false);
			_sprPosAB.gameObject.SetActive(false);
		}
		else {
			// The empty branch clears _sprSquadPlayer directly, although the filled branch set the
			// background through the path string.
			AMisc.SetImage(_sprSquadPlayer, AMiscGame._texTrans);
			
			_button.gameObject.SetActive	(false);
			
			_sprEnchant.gameObject.SetActive(false);
			_sprPlayer.gameObject.SetActive	(false);
			_dfontPlayerName.gameObject.SetActive(false);
			_sprPosition.gameObject.SetActive	(false);
			_sprNation.gameObject.SetActive	(false);
			_sprLevel.gameObject.SetActive(false);
			_sprSelect.gameObject.SetActive(false);
			_sprPosAB.gameObject.SetActive(false);
			_sprHealth.gameObject.SetActive(false);

			for( int i = 0; i < _listLineUp.Count; ++i ) {
				AMisc.SetImage(_listLineUp[i],	AMiscGame._texTrans);
			}
		}
	}
	
	/// <summary>
	/// Redraws only the health icon, using the bands from SetSquadPlayer. The float comparisons on
	/// whole numbers give the same result, so 90 still shows icon 2 and 91 shows icon 1.
	/// </summary>
	public void UpdateSquadPlayerHealth(int iAbConditionPrev) {
		_sprHealth.gameObject.SetActive(true);

		float iPrevHealth		= iAbConditionPrev;
		// Reads the current health from the squad-field entry, so SetSquadPlayer must already have
		// stored a non-null entry.
		float iPresentHealth	= _stSquadFieldPlayer._stPlayer.iHealth;

		if(iPresentHealth > 90f) {
			AMisc.SetImage(_sprHealth, "squad_player_health_1");
		}
		else if(iPresentHealth > 60f) {
			AMisc.SetImage(_sprHealth, "squad_player_health_2");
		}
		else if(iPresentHealth > 40f) {
			AMisc.SetImage(_sprHealth, "squad_player_health_3");
		}
		else if(iPresentHealth > 20f) {
			AMisc.SetImage(_sprHealth, "squad_player_health_4");
		}
		else {
			AMisc.SetImage(_sprHealth, "squad_player_health_5");
		}
	}

	public void SetPosAB()
	{
		_sprPosAB.gameObject.SetActive(true);

		// Takes the ability value at _iType1Index, which has to be a valid index into
		// afPosAbValues.
		int	iAbValue = _stSquadFieldPlayer._stPlayer.afPosAbValues[_stSquadFieldPlayer._iType1Index];

		// Grade bands use greater-or-equal: 90+ is a, 70 to 89 is b, 50 to 69 is c, 30 to 49 is d,
		// and below 30 is e. For example, 70 gives squad_posab_b.
		if(iAbValue >= 90) {
			AMisc.SetImage(_sprPosAB, "squad_posab_a");
		}
		else if(iAbValue >= 70) {
			AMisc.SetImage(_sprPosAB, "squad_posab_b");
		}
		else if(iAbValue >= 50) {
			AMisc.SetImage(_sprPosAB, "squad_posab_c");
		}
		else if(iAbValue >= 30) {
			AMisc.SetImage(_sprPosAB, "squad_posab_d");
		}
		else {
			AMisc.SetImage(_sprPosAB, "squad_posab_e");
		}
	}

	/// <summary>
	/// Each case turns the button on. Types 1 to 4 show the overlay named squad_select plus the
	/// type number.
	/// </summary>
	public void SelectSquadPlayer(int iSelectType = 0) {
		_iSelectType = iSelectType;

		switch ( iSelectType ) {
		case 1 :
			_sprSelect.gameObject.SetActive(true);
			_button.gameObject.SetActive(true);
			
			AMisc.SetImage(_sprSelect, 		"squad_select1");
			// Types 1, 3 and 4 fill the overlay text from game text ids 439, 440 and 441.
			AMiscGame.SetGameText(_dfontSelect, 439);	
			break;
		case 2 :
			_sprSelect.gameObject.SetActive(true);
			_button.gameObject.SetActive(true);

			AMisc.SetImage(_sprSelect, 		"squad_select2");
			// Type 2 shows the overlay with empty text.
			AMisc.SetTextDynamic(_dfontSelect, string.Empty);	
			break;
		case 3 :
			_sprSelect.gameObject.SetActive(true);
			_button.gameObject.SetActive(true);
			
			AMisc.SetImage(_sprSelect, 		"squad_select3");
			AMiscGame.SetGameText(_dfontSelect, 440);	
			break;
		case 4 :
			_sprSelect.gameObject.SetActive(true);
			_button.gameObject.SetActive(true);
			
			AMisc.SetImage(_sprSelect, 		"squad_select4");
			AMiscGame.SetGameText(_dfontSelect, 441);	
			break;
		// Any other value, including the default 0, hides the overlay but still shows the button.
		default :
			_sprSelect.gameObject.SetActive(false);
			_button.gameObject.SetActive(true);
			break;
		}
	}

	public void SetButton(int iTag) {
		// Does nothing while the button is inactive; otherwise it re-enables collision and stores
		// the tag.
		if ( _button.gameObject.activeSelf ) {
			_button.SetCollide(true);
			_button.iTag = iTag;
		}
	}
	
	/// <summary>
	/// With no lock object assigned this does nothing, and the collider keeps its state. Otherwise
	/// the collider is disabled while the lock object is shown and enabled when it is hidden.
	/// </summary>
	public void SetLock(bool bLock) {
		if ( null != _goLock ) {
			_goLock.SetActive(bLock);
			_button.collider.enabled = !bLock;
		}
	}
	
	/// <summary>
	/// Clears only the background sprite to the transparent texture and does nothing when that
	/// sprite is unassigned.
	/// </summary>
	public void SetBGClear() {
		if ( null != _sprSquadPlayer ) {
			AMisc.SetImage(_sprSquadPlayer, AMiscGame._texTrans);
		}
	}
}
