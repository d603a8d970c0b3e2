/*
 * Fills one card-list entry from a Defines.STPlayer: name, index, position, potential and level
 * numbers, nation, a health arrow, a grade or enchant badge and up to three lineup icons.
 * SetCardMember does all the work in one pass, using MakeString to join image names through a
 * single shared StringBuilder, and lays the lineup icons out at x offsets that depend on whether a
 * badge is shown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


public class CardMember : MonoBehaviour
{
	public T3DynamicFont _dfontName;
	public exSprite _sprLevelNumber;
	public exSprite _sprPotenNumber;
	public exSprite _sprNation;
	public GameObject _goTop1;
	public T3DynamicFont _dfontCnt;
	public GameObject _goTop2;
	public GameObject _goTop3;			public exSprite _sprEnchant;
	
	public List<GameObject> _listLineUp;			public exSprite _sprHealth;			private Defines.STPlayer _stPlayer;
		/// <summary>
		/// Atlas names for the grade badges; MakeTexture restores all three if the first has been
		/// set to null.
		/// </summary>
		private string _texCardListPowerup_AtlasName = "card_list_powerup";
	private string _texCardListPowerup_starplayer_AtlasName = "card_list_powerup_starplayer";
	private string _texIconStar_AtlasName = "IconStar";
	
	/// <summary>
	/// Static, so every CardMember shares one builder; MakeString clears it before each use so no
	/// earlier text carries over.
	/// </summary>
	private static StringBuilder _sb = new StringBuilder();
		/// <summary>
		/// Passing null only stores it and leaves the display unchanged.
		/// </summary>
		public void SetCardMember(Defines.STPlayer stPlayer)
	{
		_stPlayer = stPlayer;
		if(null != _stPlayer)
		{
			MakeTexture();
						AMisc.SetTextDynamic(_dfontCnt, stPlayer.iIndex.ToString());
			AMisc.SetImage(_goTop2, "card_list_position_" + stPlayer.GetPosAbName().ToLower(), false);
						AMisc.SetTextDynamic(_dfontName, stPlayer.GetPlayerName());
						// {0:00} pads to two digits, so an iMaxCostLevel of 7 gives card_poten07.
						AMisc.SetImage(_sprPotenNumber, string.Format("card_poten{0:00}", stPlayer.iMaxCostLevel), false);
			AMisc.SetImage(_sprLevelNumber, string.Format("card_level{0:00}", stPlayer.iCostLevel), false);
						// The health arrow below uses strict thresholds: above 90 picks arrow 1,
						// above 60 arrow 2, above 40 arrow 3, above 20 arrow 4 and anything else
						// arrow 5, so a value of exactly 60 gives arrow 3.
						AMiscGame.SetNation(_sprNation, stPlayer);
            						///체력 표시 추가
			if(_stPlayer.iHealth > 90)
				AMisc.SetImage(_sprHealth, MakeString("health_arw_1"), false);
			else if(_stPlayer.iHealth > 60)
				AMisc.SetImage(_sprHealth, MakeString("health_arw_2"), false);
			else if(_stPlayer.iHealth > 40)
				AMisc.SetImage(_sprHealth, MakeString("health_arw_3"), false);
			else if(_stPlayer.iHealth > 20)
				AMisc.SetImage(_sprHealth, MakeString("health_arw_4"), false);
			else
				AMisc.SetImage(_sprHealth, MakeString("health_arw_5"), false);
			
			
			// Three x offsets for the lineup icons; a shown badge uses -107, -81 and -54, while no
			// badge moves them further left to -130, -105 and -80.
			List<float> listPosX = new List<float>();
			listPosX.Add(0);
			listPosX.Add(0);
			listPosX.Add(0);
			switch(stPlayer.ePlayerCardGrade)
			{
			case Defines.E_CARDGRADE.E_CARDGRADE_RARE:
				AMisc.SetImage(_goTop3, MakeString(_texCardListPowerup_AtlasName), false);
				AMisc.SetImage(_sprEnchant, MakeString(_texIconStar_AtlasName), false);
					
				listPosX[0] = -107f;
				listPosX[1] = -81f;
				listPosX[2] = -54f;
				break;
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
				AMisc.SetImage(_goTop3, MakeString(_texCardListPowerup_starplayer_AtlasName), false);
				AMisc.SetImage(_sprEnchant, MakeString(_texIconStar_AtlasName), false);
				listPosX[0] = -107f;
				listPosX[1] = -81f;
				listPosX[2] = -54f;
				break;
			case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:
				if(0 < stPlayer.iEnchantLevel)
				{
					AMisc.SetImage(_goTop3, MakeString(_texCardListPowerup_starplayer_AtlasName), false);
					// The enchant level is not padded: level 3 loads Images/Card/card_enchant3.
					AMisc.SetImage(_sprEnchant, string.Format("Images/Card/card_enchant{0}", stPlayer.iEnchantLevel), false);
			
					listPosX[0] = -107f;
					listPosX[1] = -81f;
					listPosX[2] = -54f;
				}
				else
				{
					AMisc.SetImage(_goTop3, "card_transp_2", false);
					AMisc.SetImage(_sprEnchant, AMiscGame._texTrans, false);
			
					listPosX[0] = -130f;
					listPosX[1] = -105f;
					listPosX[2] = -80f;
				}
				break;
			default:
				if(0 < stPlayer.iEnchantLevel)
				{
					AMisc.SetImage(_goTop3, MakeString(_texCardListPowerup_AtlasName), false);
					AMisc.SetImage(_sprEnchant, string.Format("Images/Card/card_enchant{0}", stPlayer.iEnchantLevel), false);
					
					listPosX[0] = -107f;
					listPosX[1] = -81f;
					listPosX[2] = -54f;
				}
				else
				{
					AMisc.SetImage(_goTop3, AMiscGame._texTrans, false);
					AMisc.SetImage(_sprEnchant, AMiscGame._texTrans, false);
					
					listPosX[0] = -130f;
					listPosX[1] = -105f;
					listPosX[2] = -80f;
				}
				break;
			}
			
			// Every slot is blanked first so icons from a previously shown player do not remain.
			for(int m = 0; m < _listLineUp.Count; m++)
				AMisc.SetImage(_listLineUp[m], AMiscGame._texTrans, false);
			int iCnt = 0;
			// Qualifying lineups fill slots from the left: if only lineups 1 and 3 have a
			// formation index of 18 or less, slot 0 shows squad_lineup_1b, slot 1 squad_lineup_3b
			// and slot 2 stays blank.
			for(Defines.E_LINEUP eLineUp = Defines.E_LINEUP.FIRST; (int)eLineUp < 3; eLineUp++)
			{
				if(stPlayer.GetTeamFormationIdx(eLineUp) <= 18)
				{
					string strTexAtlasName = string.Format("squad_lineup_{0}b", ((int)eLineUp+1));
					AMisc.SetImage(_listLineUp[iCnt], MakeString("Images/Squad/", strTexAtlasName), false);
					iCnt++;
				}
			}
			
			// listPosX has three entries and up to three slots are filled, so _listLineUp must
			// hold exactly three objects.
			for(int k = 0; k < _listLineUp.Count; k++)
				_listLineUp[k].transform.localPosition = new Vector3(listPosX[k], _listLineUp[k].transform.localPosition.y, _listLineUp[k].transform.localPosition.z);
			
		}
	}
	
	private void MakeTexture()
	{
		if(null == _texCardListPowerup_AtlasName)
		{
			_texCardListPowerup_AtlasName = "card_list_powerup";
			_texCardListPowerup_starplayer_AtlasName = "card_list_powerup_starplayer";
			_texIconStar_AtlasName = "IconStar";
		}
	}
	
	private string MakeString(params string[] str)
	{
		_sb.Remove(0, _sb.Length);
		for(int i=0; i<str.Length; i++)
			_sb.Append(str[i]);
		return _sb.ToString();
	}
}
