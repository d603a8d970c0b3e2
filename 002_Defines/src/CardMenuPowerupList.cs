/*
 * Fills a pair of card faces, left and right, from a CardMenuFusion.STCardMenuFusion that has a
 * left player and may have a right player. SetCardMenuPowerupList keeps the data and then, for
 * each side, picks the card background from grade, max cost level and enchant level, and loads the
 * photo, nation, position, name, level image, level and potential star clips and exp bar. It then
 * colours the select and bottom overlays and enables the side's button. When there is no right
 * player, every right-side sprite and text is blanked, its overlays become fully transparent and
 * its button can no longer be hit. FindPlayer works only on the data kept by the last
 * SetCardMenuPowerupList call.
 */
using UnityEngine;

//문양석 강화 목록 리스트
public class CardMenuPowerupList : MonoBehaviour {
	
	public T3BaseButton	_btnLeft;
	public exSprite	_sprLeftPlayer;
	public	exSprite	_sprLeftTopNation;
	public	exSprite	_sprLeftTopPosition;
	public	T3DynamicFont		_dfontLeftName;
	public	exSprite	_sprLeftLevel;
	public	exSprite	_sprLeftLevelStar;
	public	exSprite	_sprLeftPotenStar;
	public	exSprite	_sprLeftExp;
	public	T3DynamicFont		_dfontLeftExp;
	public	exSprite	_sprLeftSelect;
	public exSprite	_sprLeftBottom;
	public	exSprite	_sprLeftEnchant;
	public	exSprite	_sprLeftEnchantLevel;

	public	T3BaseButton	_btnRight;
	public exSprite	_sprRightPlayer;
	public	exSprite	_sprRightTopNation;
	public	exSprite	_sprRightTopPosition;
	public	T3DynamicFont		_dfontRightName;
	public	exSprite	_sprRightLevel;
	public	exSprite	_sprRightLevelStar;
	public	exSprite	_sprRightPotenStar;
	public	exSprite	_sprRightExp;
	public	T3DynamicFont		_dfontRightExp;
	public	exSprite	_sprRightSelect;
	public	exSprite	_sprRightBottom;
	public	exSprite	_sprRightEnchant;
	public	exSprite	_sprRightEnchantLevel;

	/// <summary>
	/// Null until SetCardMenuPowerupList runs; until then FindPlayer returns null.
	/// </summary>
	CardMenuFusion.STCardMenuFusion _stTCardMenuFusion;
	
	/// <summary>
	/// Overlay colours: M is the near-black select overlay for an unselected card, P is white for a
	/// selected one, C has alpha 0 to hide the empty right slot, and B is the dark grey bottom
	/// overlay.
	/// </summary>
	Color _ColorM = new Color(0.1f, 0.1f, 0.1f, 1.0f);
	Color _ColorP = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	Color _ColorC = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	Color _ColorB = new Color(0.2f, 0.2f, 0.2f, 1.0f);
	
	/// <summary>
	/// Compares the ID with the left player first, then with the right player if there is one; it
	/// returns null when neither matches.
	/// </summary>
	public Defines.STPlayer FindPlayer(ulong ui64PlayerID)
	{
		if( null != _stTCardMenuFusion )
		{
			if( _stTCardMenuFusion._stPlayerLeft.ui64PlayerID == ui64PlayerID )
				return _stTCardMenuFusion._stPlayerLeft;
			
			if( null != _stTCardMenuFusion._stPlayerRight )
			{
				if( _stTCardMenuFusion._stPlayerRight.ui64PlayerID == ui64PlayerID )
					return _stTCardMenuFusion._stPlayerRight;
			}
		}
		
		return null;
	}

	public void SetCardMenuPowerupList(CardMenuFusion.STCardMenuFusion stTCardMenuFusion)
	{
		_stTCardMenuFusion = stTCardMenuFusion;
		// Card grade picks the background; the two rare grades set only the background and leave
		// the enchant sprites untouched.
		switch(_stTCardMenuFusion._stPlayerLeft.ePlayerCardGrade)
		{
			case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
				_btnLeft.SetImage("Images/Card/card_front_bg_rare", "Images/Card/card_front_bg_rare", string.Empty);
				break;
				
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
				_btnLeft.SetImage("Images/Card/card_front_bstar_rare", "Images/Card/card_front_bstar_rare", string.Empty);
				break;
				
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:
				_btnLeft.SetImage("Images/Card/card_front_bstar", "Images/Card/card_front_bstar", string.Empty);
				if( 0 < _stTCardMenuFusion._stPlayerLeft.iEnchantLevel)
				{
					AMisc.SetImage(_sprLeftEnchant, "Images/Card/card_enchant_bg_starplayer", false);
					AMisc.SetImage(_sprLeftEnchantLevel, string.Format("Images/Card/card_enchant{0}", _stTCardMenuFusion._stPlayerLeft.iEnchantLevel)
						, false);
				}
				else
				{
					AMisc.SetImage(_sprLeftEnchant, AMiscGame._texTrans, false);
					AMisc.SetImage(_sprLeftEnchantLevel, AMiscGame._texTrans, false);
				}
				break;
				
			// Grades not listed above take their background from the max cost level when it is at
			// least 6, so 7 gives card_front_bg7; any lower level uses card_front_bg5.
			default:
				if( 6 <= _stTCardMenuFusion._stPlayerLeft.iMaxCostLevel)
				{
					string strName = string.Format("Images/Card/card_front_bg{0}", _stTCardMenuFusion._stPlayerLeft.iMaxCostLevel);
					_btnLeft.SetImage(strName, strName, string.Empty);
				}
				else
				{
					_btnLeft.SetImage("Images/Card/card_front_bg5", "Images/Card/card_front_bg5", string.Empty);
				}
				// A positive enchant level shows the badge and its level image, so level 3 gives
				// card_enchant3; zero or less hides both with the transparent texture.
				if( 0 < _stTCardMenuFusion._stPlayerLeft.iEnchantLevel)
				{
					AMisc.SetImage(_sprLeftEnchant, "Images/Card/card_enchant_bg", false);
					AMisc.SetImage(_sprLeftEnchantLevel, string.Format("Images/Card/card_enchant{0}", _stTCardMenuFusion._stPlayerLeft.iEnchantLevel)
						, false);
				}
				else
				{
					AMisc.SetImage(_sprLeftEnchant, AMiscGame._texTrans, false);
					AMisc.SetImage(_sprLeftEnchantLevel, AMiscGame._texTrans, false);
				}
				break;
		}
		
        // The photo key is "rs" followed by the resource ID; for example, ID 120 gives "rs120".
        AMisc.SetPhotoByWeb(_sprLeftPlayer.gameObject, "rs" + _stTCardMenuFusion._stPlayerLeft.iResID);
		AMiscGame.SetNation(_sprLeftTopNation, _stTCardMenuFusion._stPlayerLeft);
		AMisc.SetImage(_sprLeftTopPosition, string.Format("Images/Card/card_position_{0}",
			_stTCardMenuFusion._stPlayerLeft.GetPosAbName()), false);
		AMisc.SetTextDynamic(_dfontLeftName, _stTCardMenuFusion._stPlayerLeft.GetPlayerName());
		// The level index is padded to two digits, so cost level 7 loads card_level07.
		AMisc.SetImage(_sprLeftLevel, string.Format("Images/Card/card_level{0:00}", _stTCardMenuFusion._stPlayerLeft.iCostLevel), false);
        // The clip value is the level times 100 over 10, so cost level 4 gives 40 and level 10
        // gives 100; the potential stars do the same with the max cost level.
        AMisc.SetClip(_sprLeftLevelStar, new Vector2(274.0f, 30.0f), new Vector2(_stTCardMenuFusion._stPlayerLeft.iCostLevel * 100.0f / 10.0f, 100.0f), false);
        AMisc.SetClip(_sprLeftPotenStar, new Vector2(274.0f, 30.0f), new Vector2(_stTCardMenuFusion._stPlayerLeft.iMaxCostLevel * 100.0f / 10.0f, 100.0f), false);
		// The exp value is scaled by 100 for both the bar and the label, and the label truncates
		// it: 0.456 clips at 45.6 and reads "45%".
		float fExp = _stTCardMenuFusion._stPlayerLeft.GetLevelExp();
		AMisc.SetClip(_sprLeftExp, new Vector2(105.0f, 5.0f), new Vector2(fExp * 100.0f, 100.0f), false);
		AMisc.SetTextDynamic(_dfontLeftExp, string.Format("{0}%", (int)(fExp * 100.0f)));
		
		// A selected card gets the white overlay, an unselected one the near-black one.
		if( _stTCardMenuFusion._stPlayerLeft.bSelected)
		{
			_sprLeftSelect.color = _ColorP;;
		}
		else
		{
			_sprLeftSelect.color = _ColorM;;
		}
		_sprLeftSelect.Commit();
		// Re-enabled on every call, because an earlier call may have left the right button off.
		_btnLeft.SetCollide(true);
		
		_sprLeftBottom.color = _ColorB;;
		_sprLeftBottom.Commit();
		
		// The right side repeats the left side's steps for the optional second player.
		if( null != _stTCardMenuFusion._stPlayerRight )
		{
			switch(_stTCardMenuFusion._stPlayerRight.ePlayerCardGrade)
			{
				case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
					_btnRight.SetImage("Images/Card/card_front_bg_rare", "Images/Card/card_front_bg_rare", string.Empty);
					break;
					
				case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
					_btnRight.SetImage("Images/Card/card_front_bstar_rare", "Images/Card/card_front_bstar_rare", string.Empty);
					break;
					
				case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:
					_btnRight.SetImage("Images/Card/card_front_bstar", "Images/Card/card_front_bstar", string.Empty);
					if( 0 < _stTCardMenuFusion._stPlayerRight.iEnchantLevel)
					{
						AMisc.SetImage(_sprRightEnchant, "Images/Card/card_enchant_bg_starplayer", false);
						AMisc.SetImage(_sprRightEnchantLevel, string.Format("Images/Card/card_enchant{0}", _stTCardMenuFusion._stPlayerRight.iEnchantLevel)
							, false);
					}
					else
					{
						AMisc.SetImage(_sprRightEnchant, AMiscGame._texTrans, false);
						AMisc.SetImage(_sprRightEnchantLevel, AMiscGame._texTrans, false);
					}
					break;
					
				default:
					if( 6 <= _stTCardMenuFusion._stPlayerRight.iMaxCostLevel)
					{
						string strName = string.Format("Images/Card/card_front_bg{0}", _stTCardMenuFusion._stPlayerRight.iMaxCostLevel);
						_btnRight.SetImage(strName, strName, string.Empty);
					}
					else
					{
						_btnRight.SetImage("Images/Card/card_front_bg5", "Images/Card/card_front_bg5", string.Empty);
					}
					if( 0 < _stTCardMenuFusion._stPlayerRight.iEnchantLevel)
					{
						AMisc.SetImage(_sprRightEnchant, "Images/Card/card_enchant_bg", false);
						AMisc.SetImage(_sprRightEnchantLevel, string.Format("Images/Card/card_enchant{0}", _stTCardMenuFusion._stPlayerRight.iEnchantLevel)
							, false);
					}
					else
					{
						AMisc.SetImage(_sprRightEnchant, AMiscGame._texTrans, false);
						AMisc.SetImage(_sprRightEnchantLevel, AMiscGame._texTrans, false);
					}
					break;
			}
			
            AMisc.SetPhotoByWeb(_sprRightPlayer.gameObject, "rs" + _stTCardMenuFusion._stPlayerRight.iResID);
			AMiscGame.SetNation(_sprRightTopNation, _stTCardMenuFusion._stPlayerRight);
			AMisc.SetImage(_sprRightTopPosition, string.Format("Images/Card/card_position_{0}",
				_stTCardMenuFusion._stPlayerRight.GetPosAbName()), false);
			AMisc.SetTextDynamic(_dfontRightName, _stTCardMenuFusion._stPlayerRight.GetPlayerName());
			AMisc.SetImage(_sprRightLevel, string.Format("Images/Card/card_level{0:00}", _stTCardMenuFusion._stPlayerRight.iCostLevel), false);
            AMisc.SetClip(_sprRightLevelStar, new Vector2(274.0f, 30.0f), new Vector2(_stTCardMenuFusion._stPlayerRight.iCostLevel * 100.0f / 10.0f, 100.0f), false);
            AMisc.SetClip(_sprRightPotenStar, new Vector2(274.0f, 30.0f), new Vector2(_stTCardMenuFusion._stPlayerRight.iMaxCostLevel * 100.0f / 10.0f, 100.0f), false);
			// Reuses the left side's local for the right player's exp fraction.
			fExp = _stTCardMenuFusion._stPlayerRight.GetLevelExp();
			AMisc.SetClip(_sprRightExp, new Vector2(105.0f, 5.0f), new Vector2(fExp * 100.0f, 100.0f), false);
			AMisc.SetTextDynamic(_dfontRightExp, string.Format("{0}%", (int)(fExp * 100.0f)));
			
			if( _stTCardMenuFusion._stPlayerRight.bSelected)
			{
				_sprRightSelect.color = _ColorP;;
			}
			else
			{
				_sprRightSelect.color = _ColorM;;
			}
			_sprRightSelect.Commit();
			_btnRight.SetCollide(true);
			
			_sprRightBottom.color = _ColorB;;
			_sprRightBottom.Commit();
		}
		else
		{
			// With no right player, every right sprite and text is cleared, so nothing from
			// earlier data stays on screen.
			_btnRight.SetImage("Images/Common/transparence", "Images/Common/transparence", string.Empty);
			AMisc.SetImage(_sprRightPlayer, AMiscGame._texTrans, false);
			AMisc.SetImage(_sprRightTopNation, AMiscGame._texTrans, false);
			AMisc.SetImage(_sprRightTopPosition, AMiscGame._texTrans, false);
			AMisc.SetTextDynamic(_dfontRightName, string.Empty);
			AMisc.SetImage(_sprRightLevel, AMiscGame._texTrans, false);
			AMisc.SetImage(_sprRightLevelStar, AMiscGame._texTrans, false);
			AMisc.SetImage(_sprRightPotenStar, AMiscGame._texTrans, false);
			AMisc.SetImage(_sprRightExp, AMiscGame._texTrans, false);
			AMisc.SetTextDynamic(_dfontRightExp, string.Empty);
			AMisc.SetImage(_sprRightEnchant, AMiscGame._texTrans, false);
			AMisc.SetImage(_sprRightEnchantLevel, AMiscGame._texTrans, false);
			
			_sprRightSelect.color = _ColorC;;
			_sprRightSelect.Commit();
			// Turned off so the empty right slot cannot be touched; the next call with a right
			// player turns it back on.
			_btnRight.SetCollide(false);
			
			_sprRightBottom.color = _ColorC;;
			_sprRightBottom.Commit();
		}
	}
}
