// Stand-in for the game server's player cards: release, growth, power-up and items used on a card, answered from State as the game's stubs and LoginNet read the replies.
using System;
using System.Collections.Generic;
using __OCF_PROXY__;
using __OCF_STUB__;

namespace GameServerStub
{
	public partial class GameServer
	{
		// RequestUseItem by the used item's type: each takes the connection, the item and the rest of the use info,
		// uses the item up (UseUp) and writes the reply's use info (the item kind first), or returns null for no reply.
		private Dictionary<int, Func<Connection, InvenItem, CIn, COut>> _dicUseItem = new Dictionary<int, Func<Connection, InvenItem, CIn, COut>>();
		private Random _randomCards;

		private void InitCardHandlers()
		{
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestReleasePlayer__] = RequestReleasePlayer;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestUpgradeStat__] = RequestUpgradeStat;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestUpgradePos__] = RequestUpgradePos;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestPowerUp__] = RequestPowerUp;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestPowerUp2__] = RequestPowerUp2;
			_dicHandler[CCli2Cache.__ENUM_FUNCTION_TYPE_RequestUseItem__] = RequestUseItem;
			_dicUseItem[21] = UseConditionItem;
			_dicUseItem[22] = UseSeasonItem;
			_dicUseItem[23] = UseTrainingItem;
			_dicUseItem[25] = UsePowerUpItem;
			_dicUseItem[26] = UseTrainingItem;
		}

		private static Player PlayerOf(Team team, long i64PlayerId)
		{
			return team == null ? null : team.listPlayer.Find(p => p.ui64Id == (ulong)i64PlayerId);
		}

		// The index in Player.aiStat of an ability (E_PLAYER_AB_TYPE), or -1: a goalkeeper keeps no DEF abilities, a field player no GK ones.
		private static int StatIndex(Player p, int iAb)
		{
			if (p.strPos == "GK") return iAb < 4 ? iAb : iAb < 8 ? -1 : iAb - 4;
			return iAb < 20 ? iAb : -1;
		}

		//-------------------------------------------------------------------
		// Release: the card goes, its DP comes back
		//-------------------------------------------------------------------
		private void RequestReleasePlayer(Connection c, byte byService, CIn kIn)
		{
			long i64PlayerId;
			kIn.Pop(out i64PlayerId);
			Team team = TeamOf(c);
			Player p = PlayerOf(team, i64PlayerId);
			if (p == null) return;
			team.listPlayer.Remove(p);
			team.iDP += (p.iEnchantLevel + 1) * p.iCostLevel * _state.cards.iReleaseDP;
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseReleasePlayer__, new COut().Push(team.iDP).Push(i64PlayerId));
		}

		//-------------------------------------------------------------------
		// Growth: a stat category (its weakest ability) or a position value, one point for DP
		//-------------------------------------------------------------------
		// byStat is the category + 1 (E_PLAYER_AB_TYPE_CATEGORY: 1 attack, 2 defence, 3 physical, 4 technique, 5 mental, 6 goalkeeping).
		private void RequestUpgradeStat(Connection c, byte byService, CIn kIn)
		{
			long i64PlayerId;
			byte byStat;
			kIn.Pop(out i64PlayerId).Pop(out byStat);
			Team team = TeamOf(c);
			Player p = PlayerOf(team, i64PlayerId);
			if (p == null || byStat < 1 || byStat > 6) return;
			int iAbUp = -1, iTotal = 0;
			for (int iAb = (byStat - 1) * 4; iAb < byStat * 4; ++iAb)
			{
				int i = StatIndex(p, iAb);
				if (i < 0) continue;
				iTotal += p.aiStat[i];
				if (iAbUp < 0 || p.aiStat[i] < p.aiStat[StatIndex(p, iAbUp)]) iAbUp = iAb;
			}
			if (iAbUp < 0) return;
			int iPrice = (iTotal + 1) * _state.cards.iGrowthDP;
			if (team.iDP < iPrice)
			{
				NotifyError(c, (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHDPOINT);
				return;
			}
			team.iDP -= iPrice;
			int iValue = ++p.aiStat[StatIndex(p, iAbUp)];
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseUpgradeStat__, new COut().Push(i64PlayerId).Push((byte)iAbUp).Push((byte)iValue).Push(team.iDP));
		}

		private void RequestUpgradePos(Connection c, byte byService, CIn kIn)
		{
			long i64PlayerId;
			byte byPos;
			kIn.Pop(out i64PlayerId).Pop(out byPos);
			Team team = TeamOf(c);
			Player p = PlayerOf(team, i64PlayerId);
			if (p == null || byPos >= p.aiPosValue.Length) return;
			int iPrice = (p.aiPosValue[byPos] + 1) * _state.cards.iGrowthDP;
			if (team.iDP < iPrice)
			{
				NotifyError(c, (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHDPOINT);
				return;
			}
			team.iDP -= iPrice;
			float fValue = ++p.aiPosValue[byPos];
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseUpgradePos__, new COut().Push(i64PlayerId).Push(byPos).Push(fValue).Push(team.iDP));
		}

		//-------------------------------------------------------------------
		// Power-up: the material card is used up, the target's enchant level rises
		//-------------------------------------------------------------------
		// The fused card's checks and charge; returns the refusal (0 none). The material is used up either way.
		private int PowerUp(Team team, Player p, Player material)
		{
			if (p.iCardGrade == (int)Defines.E_CARDGRADE.E_CARDGRADE_RARE || p.iCardGrade == (int)Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE)
				return (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_ISNOTNORMALCARD;
			int iLevel = p.iEnchantLevel + 1;
			int iFP = iLevel * _state.cards.iPowerUpFP, iDP = iLevel * _state.cards.iPowerUpDP;
			if (team.iDP < iDP) return (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHDPOINT;
			if (team.iFP < iFP) return (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_NOTENOUGHFUND;
			team.iDP -= iDP;
			team.iFP -= iFP;
			team.listPlayer.Remove(material);
			return 0;
		}

		// The reply's tail from the card: enchant level, the enchant of each of the 24 abilities, grade, potential.
		private static void PushEnchant(COut o, Player p)
		{
			byte[] ab = new byte[24];
			for (int iAb = 0; iAb < ab.Length; ++iAb)
				if (StatIndex(p, iAb) >= 0) ab[iAb] = (byte)p.iEnchantLevel;
			o.Push((byte)p.iEnchantLevel).Push(ab.Length, ab).Push((byte)p.iCardGrade).Push((byte)p.iMaxCostLevel);
		}

		// The older power-up: only with a card of the same licence, which always succeeds.
		private void RequestPowerUp(Connection c, byte byService, CIn kIn)
		{
			long i64PlayerId, i64Consumed;
			kIn.Pop(out i64PlayerId).Pop(out i64Consumed);
			Team team = TeamOf(c);
			Player p = PlayerOf(team, i64PlayerId), material = PlayerOf(team, i64Consumed);
			if (p == null || material == null || p == material) return;
			int iError = material.iLicense != p.iLicense ? (int)Defines.E_GAME_ERROR_T._FCMM_GAME_ERROR_ISNOTSAMELICENSENUMBER : PowerUp(team, p, material);
			if (iError != 0)
			{
				NotifyError(c, iError);
				return;
			}
			++p.iEnchantLevel;
			COut o = new COut().Push(team.iFP).Push(team.iDP).Push(i64PlayerId).Push(i64Consumed);
			PushEnchant(o, p);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponsePowerUp__, o);
		}

		// Fusion: with another licence it succeeds by the server's draw (result 1), else the card stays as it was (result 0).
		private void RequestPowerUp2(Connection c, byte byService, CIn kIn)
		{
			long i64PlayerId, i64Consumed;
			kIn.Pop(out i64PlayerId).Pop(out i64Consumed);
			Team team = TeamOf(c);
			Player p = PlayerOf(team, i64PlayerId), material = PlayerOf(team, i64Consumed);
			if (p == null || material == null || p == material) return;
			int iError = PowerUp(team, p, material);
			if (iError != 0)
			{
				NotifyError(c, iError);
				return;
			}
			COut o = new COut().Push(Draw(p, material, 0) ? 1 : 0).Push(team.iFP).Push(team.iDP).Push(i64PlayerId).Push(i64Consumed);
			PushEnchant(o, p);
			o.Push(p.iBonusEnchant);
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponsePowerUp2__, o);
		}

		// The fusion's draw, iBonus and the card's fail bonus (hundredths of a percent) added to the chance; a success raises
		// the enchant level and clears the fail bonus, a failure adds CardRules.iFailBonus to it.
		private bool Draw(Player p, Player material, int iBonus)
		{
			if (_randomCards == null) _randomCards = new Random(_state.cards.iSeed);
			int iMaterialEnchant = material.iCardGrade == (int)Defines.E_CARDGRADE.E_CARDGRADE_RARE || material.iCardGrade == (int)Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE ? 6 : material.iEnchantLevel;
			bool bSuccess = material.iLicense == p.iLicense || _randomCards.Next(10000) < _state.cards.PowerUpRate(p.iMaxCostLevel, p.iEnchantLevel + 1, iMaterialEnchant) + iBonus + p.iBonusEnchant;
			p.iBonusEnchant = bSuccess ? 0 : p.iBonusEnchant + _state.cards.iFailBonus;
			if (bSuccess) ++p.iEnchantLevel;
			Log("   power-up " + p.strShort + (bSuccess ? " -> +" + p.iEnchantLevel : " failed"));
			return bSuccess;
		}

		// The power-up chances in the event info (LoginNet ResponseEventInfo): by potential, then by enchant level
		// reached (1-5) and material enchant level (0-6), each row with the parts that add up to CardRules.PowerUpRate.
		private void PushPowerUpRates(COut b)
		{
			CardRules r = _state.cards;
			b.Push(r.aiPotenRate.Length - 1);
			for (int i = 1; i < r.aiPotenRate.Length; ++i) b.Push(i).Push(r.aiPotenRate[i]).Push(0);
			b.Push(5 * 7);
			for (int iEnchant = 1; iEnchant <= 5; ++iEnchant)
				for (int iMaterial = 0; iMaterial <= 6; ++iMaterial)
					b.Push(iEnchant).Push((iEnchant - 1) * r.iEnchantRateStep).Push(iMaterial).Push(iMaterial * r.iMaterialRateStep);
		}

		//-------------------------------------------------------------------
		// Items used from the inventory, by their type (_dicUseItem)
		//-------------------------------------------------------------------
		private void RequestUseItem(Connection c, byte byService, CIn kIn)
		{
			short sSlot;
			int iLen;
			byte[] abInfo;
			kIn.Pop(out sSlot).Pop(out iLen, out abInfo);
			Team team = TeamOf(c);
			InvenItem item = team == null ? null : team.listInven.Find(i => i.iSlot == sSlot);
			Func<Connection, InvenItem, CIn, COut> use;
			if (item == null || item.iCount <= 0 || !_dicUseItem.TryGetValue(item.iItemType, out use))
			{
				Log("   no use for slot " + sSlot);
				return;
			}
			COut kUse = use(c, item, new CIn(abInfo ?? new byte[0]));
			if (kUse == null) return;
			byte[] ab = kUse.ToArray();
			Send(c, byService, CCache2Cli.__ENUM_FUNCTION_TYPE_ResponseUseItem__, new COut().Push(sSlot).Push(ab.Length, ab));
		}

		private static void UseUp(Team team, InvenItem item)
		{
			if (--item.iCount <= 0) team.listInven.Remove(item);
		}

		// The card an item is used on (the use info's player id), the item used up; null when there is no such card.
		private Player UsedOn(Connection c, InvenItem item, CIn kInfo)
		{
			ulong ui64PlayerId;
			kInfo.Pop(out ui64PlayerId);
			Team team = TeamOf(c);
			Player p = PlayerOf(team, (long)ui64PlayerId);
			if (p != null) UseUp(team, item);
			return p;
		}

		// Type 21, a condition item: the card's condition up by the item's param1, to 100 at most.
		private COut UseConditionItem(Connection c, InvenItem item, CIn kInfo)
		{
			Player p = UsedOn(c, item, kInfo);
			if (p == null) return null;
			p.iHealth = Math.Min(100, p.iHealth + item.iParam1);
			return new COut().Push((short)21).Push(p.ui64Id).Push((byte)p.iHealth).Push((short)item.iSlot).Push((short)item.iCount);
		}

		// Type 22, a season item: the item's param2 added to every ability for param1 seasons, this one included.
		private COut UseSeasonItem(Connection c, InvenItem item, CIn kInfo)
		{
			Player p = UsedOn(c, item, kInfo);
			if (p == null) return null;
			p.iBuffSeasonId = _state.league.iSeasonId + item.iParam1 - 1;
			p.iBuff = item.iParam2;
			return new COut().Push((short)22).Push(p.ui64Id).Push(p.iBuffSeasonId).Push(p.iBuff).Push((short)item.iSlot).Push((short)item.iCount);
		}

		// Types 23 and 26, training items: every ability (23, to 20 at most) or every position value (26, to 100 at most)
		// up by the item's param1; the reply carries the cost level, the 16 position values and the 24 abilities.
		private COut UseTrainingItem(Connection c, InvenItem item, CIn kInfo)
		{
			Player p = UsedOn(c, item, kInfo);
			if (p == null) return null;
			int[] ai = item.iItemType == 23 ? p.aiStat : p.aiPosValue;
			for (int i = 0; i < ai.Length; ++i) ai[i] = Math.Min(item.iItemType == 23 ? 20 : 100, ai[i] + item.iParam1);
			p.iCostLevel = _state.cards.CostLevel(p);
			COut o = new COut().Push((short)item.iItemType).Push(p.ui64Id).Push((byte)p.iCostLevel);
			for (int i = 0; i < 16; ++i) o.Push((byte)p.aiPosValue[i]);
			for (int iAb = 0; iAb < 24; ++iAb) o.Push((byte)(StatIndex(p, iAb) < 0 ? 0 : p.aiStat[StatIndex(p, iAb)]));
			return o.Push((short)item.iSlot).Push((short)item.iCount);
		}

		// Type 25, a power-up item: the fusion of RequestPowerUp2 with the chance raised by CardRules.iPowerUpItemRate.
		private COut UsePowerUpItem(Connection c, InvenItem item, CIn kInfo)
		{
			ulong ui64PlayerId, ui64Consumed;
			kInfo.Pop(out ui64PlayerId).Pop(out ui64Consumed);
			Team team = TeamOf(c);
			Player p = PlayerOf(team, (long)ui64PlayerId), material = PlayerOf(team, (long)ui64Consumed);
			if (p == null || material == null || p == material) return null;
			int iError = PowerUp(team, p, material);
			if (iError != 0)
			{
				NotifyError(c, iError);
				return null;
			}
			UseUp(team, item);
			COut o = new COut().Push((short)25).Push((short)item.iSlot).Push((short)item.iCount);
			o.Push(Draw(p, material, _state.cards.iPowerUpItemRate * 100) ? 1 : 0).Push(team.iFP).Push(team.iDP).Push(ui64PlayerId).Push(ui64Consumed);
			PushEnchant(o, p);
			return o.Push(p.iBonusEnchant);
		}
	}
}
