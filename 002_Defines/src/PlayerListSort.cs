/*
 * Orders lists of STPlayer for different list views, chosen by a numeric sort code passed to Sort.
 * Five nested comparers each turn several keys into one signed score, where each key has a fixed
 * weight and the player name breaks ties. Sort either sorts the list directly with one comparer,
 * or first splits the players into eight groups by their three lineup formation indices and joins
 * the groups in an order set by the code. Whichever path runs, Sort then writes each player's
 * 1-based position into its iIndex field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using STPlayer = Defines.STPlayer;

public class PlayerListSort
{
    /// <summary>
    /// Sorts by iMaxCostLevel, then iCostLevel, then ePlayerCardGrade, then iEnchantLevel, higher
    /// values first, and then by name in ordinal order.
    /// </summary>
    public class sortPotenLevel : IComparer<STPlayer>
    {
        public int Compare(STPlayer a, STPlayer b)
        {
            // Each key adds a weight ten times larger than the next key's, so the first key that
            // differs decides the sign. For example, if a has iMaxCostLevel 5 and b has 4, the
            // score gets -1000000. If a also has iCostLevel 1 and b has 3, it gets +100000, giving
            // -900000, so a still comes first. The largest possible total is about 1.1 million,
            // which fits in an int.
            int result = 0;

            if (a.iMaxCostLevel > b.iMaxCostLevel)
            {
                result += -1000000;
            }
            else if (a.iMaxCostLevel < b.iMaxCostLevel)
            {
                result += 1000000;
            }
            
            if (a.iCostLevel > b.iCostLevel)
            {
                result += -100000;
            }
            else if (a.iCostLevel < b.iCostLevel)
            {
                result += 100000;
            }
            
			if (a.ePlayerCardGrade > b.ePlayerCardGrade)
            {
                result += -10000;
            }
			else if (a.ePlayerCardGrade < b.ePlayerCardGrade)
            {
                result += 10000;
            }

            if (a.iEnchantLevel > b.iEnchantLevel)
            {
                result += -1000;
            }
            else if (a.iEnchantLevel < b.iEnchantLevel)
            {
                result += 1000;
            }

            // Only the sign of the ordinal comparison is used, so the name adds at most ±1 and can
            // only settle a tie on all the level keys. If the names are also equal the result is
            // 0, and List.Sort does not keep the earlier order of such players.
            int stringSc = string.CompareOrdinal(a.GetPlayerName(), b.GetPlayerName());
            result += Math.Sign(stringSc);

            return result;
        }
    }

    /// <summary>
    /// Uses the same keys as sortPotenLevel but with the first two swapped: iCostLevel now has the
    /// top weight and iMaxCostLevel the second.
    /// </summary>
    public class sortLevelPoten : IComparer<STPlayer>
    {
        public int Compare(STPlayer a, STPlayer b)
        {
            int result = 0;

            if (a.iCostLevel > b.iCostLevel)
            {
                result += -1000000;
            }
            else if (a.iCostLevel < b.iCostLevel)
            {
                result += 1000000;
            }

            if (a.iMaxCostLevel > b.iMaxCostLevel)
            {
                result += -100000;
            }
            else if (a.iMaxCostLevel < b.iMaxCostLevel)
            {
                result += 100000;
            }

			if (a.ePlayerCardGrade > b.ePlayerCardGrade)
            {
                result += -10000;
            }
			else if (a.ePlayerCardGrade < b.ePlayerCardGrade)
            {
                result += 10000;
            }
			
            if (a.iEnchantLevel > b.iEnchantLevel)
            {
                result += -1000;
            }
            else if (a.iEnchantLevel < b.iEnchantLevel)
            {
                result += 1000;
            }

            int stringSc = string.CompareOrdinal(a.GetPlayerName(), b.GetPlayerName());
            result += Math.Sign(stringSc);

            return result;
        }
    }

    /// <summary>
    /// Groups players by eBestPosAbType and then orders each group as sortPotenLevel does.
    /// </summary>
    public class sortPosPotenLevel : IComparer<STPlayer>
    {
        public int Compare(STPlayer a, STPlayer b)
        {
            int result = 0;

            // The signs here are the reverse of the level keys, so a lower eBestPosAbType sorts
            // first. Its weight of 10000000 is larger than all the lower weights added together,
            // so this key always decides when it differs.
            if (a.eBestPosAbType > b.eBestPosAbType)
            {
                result += 10000000;
            }
            else if (a.eBestPosAbType < b.eBestPosAbType)
            {
                result += -10000000;
            }

            if (a.iMaxCostLevel > b.iMaxCostLevel)
            {
                result += -1000000;
            }
            else if (a.iMaxCostLevel < b.iMaxCostLevel)
            {
                result += 1000000;
            }

            if (a.iCostLevel > b.iCostLevel)
            {
                result += -100000;
            }
            else if (a.iCostLevel < b.iCostLevel)
            {
                result += 100000;
            }

			if (a.ePlayerCardGrade > b.ePlayerCardGrade)
            {
                result += -10000;
            }
			else if (a.ePlayerCardGrade < b.ePlayerCardGrade)
            {
                result += 10000;
            }

            if (a.iEnchantLevel > b.iEnchantLevel)
            {
                result += -1000;
            }
            else if (a.iEnchantLevel < b.iEnchantLevel)
            {
                result += 1000;
            }

            int stringSc = string.CompareOrdinal(a.GetPlayerName(), b.GetPlayerName());
            result += Math.Sign(stringSc);

            return result;
        }
    }

    /// <summary>
    /// Groups players by ePlayerNationID, lowest first, then orders by iMaxCostLevel and
    /// iCostLevel, higher first, then by name. Card grade and enchant level are not compared.
    /// </summary>
    public class sortLeaguePotenLevel : IComparer<STPlayer>
    {
        public int Compare(STPlayer a, STPlayer b)
        {
            int result = 0;

            if (a.ePlayerNationID > b.ePlayerNationID)
            {
                result += 100000;
            }
            else if (a.ePlayerNationID < b.ePlayerNationID)
            {
                result += -100000;
            }

            if (a.iMaxCostLevel > b.iMaxCostLevel)
            {
                result += -10000;
            }
            else if (a.iMaxCostLevel < b.iMaxCostLevel)
            {
                result += 10000;
            }

            if (a.iCostLevel > b.iCostLevel)
            {
                result += -1000;
            }
            else if (a.iCostLevel < b.iCostLevel)
            {
                result += 1000;
            }

            int stringSc = string.CompareOrdinal(a.GetPlayerName(), b.GetPlayerName());
            result += Math.Sign(stringSc);

            return result;
        }
    }

    /// <summary>
    /// Like sortLeaguePotenLevel, but groups by iNationality, lowest first.
    /// </summary>
    public class sortNationality : IComparer<STPlayer>
    {
        public int Compare(STPlayer a, STPlayer b)
        {
            int result = 0;

            // Plain assignment gives the same result as += here, because result is still 0 at this
            // point.
            if (a.iNationality > b.iNationality)
            {
                result = 100000;
            }
            else if (a.iNationality < b.iNationality)
            {
                result = -100000;
            }

			if (a.iMaxCostLevel > b.iMaxCostLevel)
            {
                result += -10000;
            }
            else if (a.iMaxCostLevel < b.iMaxCostLevel)
            {
                result += 10000;
            }
			
            if (a.iCostLevel > b.iCostLevel)
            {
                result += -1000;
            }
            else if (a.iCostLevel < b.iCostLevel)
            {
                result += 1000;
            }

            int stringSc = string.CompareOrdinal(a.GetPlayerName(), b.GetPlayerName());
            result += Math.Sign(stringSc);

            return result;
        }
    }

    /// <summary>
    /// The list passed in is changed in place: it is sorted, or cleared and refilled, and the
    /// reference itself is never replaced. A code without a matching case leaves the order as it
    /// is, but still renumbers the players.
    /// </summary>
    public void Sort(ref List<STPlayer> listPlayer, int iSort)
    {
        switch (iSort)
        {
            // These three codes share one grouping. Each player falls into exactly one of eight
            // groups, decided by whether its formation index for the FIRST, SECOND and THIRD
            // lineups equals 100. Only the order in which the groups are joined differs between
            // the codes.
            case 3101:
            case 3102:
            case 3103:
                // _list0 holds players with no lineup index equal to 100, and _list7 holds players
                // with all three equal to 100. The other six groups cover each remaining mix of
                // the three tests. Because the eight tests together cover every case without
                // overlap, no player is lost or added twice.
                List<STPlayer> _list0 = listPlayer.Where(row => row.GetTeamFormationIdx(Defines.E_LINEUP.FIRST) != 100 && row.GetTeamFormationIdx(Defines.E_LINEUP.SECOND) != 100 && 100 != row.GetTeamFormationIdx(Defines.E_LINEUP.THIRD)).ToList();
                List<STPlayer> _list1 = listPlayer.Where(row => row.GetTeamFormationIdx(Defines.E_LINEUP.FIRST) != 100 && row.GetTeamFormationIdx(Defines.E_LINEUP.SECOND) == 100 && 100 == row.GetTeamFormationIdx(Defines.E_LINEUP.THIRD)).ToList();
                List<STPlayer> _list2 = listPlayer.Where(row => row.GetTeamFormationIdx(Defines.E_LINEUP.FIRST) != 100 && row.GetTeamFormationIdx(Defines.E_LINEUP.SECOND) != 100 && 100 == row.GetTeamFormationIdx(Defines.E_LINEUP.THIRD)).ToList();
                List<STPlayer> _list3 = listPlayer.Where(row => row.GetTeamFormationIdx(Defines.E_LINEUP.FIRST) != 100 && row.GetTeamFormationIdx(Defines.E_LINEUP.SECOND) == 100 && 100 != row.GetTeamFormationIdx(Defines.E_LINEUP.THIRD)).ToList();

                List<STPlayer> _list4 = listPlayer.Where(row => row.GetTeamFormationIdx(Defines.E_LINEUP.FIRST) == 100 && row.GetTeamFormationIdx(Defines.E_LINEUP.SECOND) != 100 && 100 == row.GetTeamFormationIdx(Defines.E_LINEUP.THIRD)).ToList();
                List<STPlayer> _list5 = listPlayer.Where(row => row.GetTeamFormationIdx(Defines.E_LINEUP.FIRST) == 100 && row.GetTeamFormationIdx(Defines.E_LINEUP.SECOND) != 100 && 100 != row.GetTeamFormationIdx(Defines.E_LINEUP.THIRD)).ToList();
                List<STPlayer> _list6 = listPlayer.Where(row => row.GetTeamFormationIdx(Defines.E_LINEUP.FIRST) == 100 && row.GetTeamFormationIdx(Defines.E_LINEUP.SECOND) == 100 && 100 != row.GetTeamFormationIdx(Defines.E_LINEUP.THIRD)).ToList();
                List<STPlayer> _list7 = listPlayer.Where(row => row.GetTeamFormationIdx(Defines.E_LINEUP.FIRST) == 100 && row.GetTeamFormationIdx(Defines.E_LINEUP.SECOND) == 100 && 100 == row.GetTeamFormationIdx(Defines.E_LINEUP.THIRD)).ToList();


                // Each group is sorted on its own with sortPotenLevel, so inside a group players
                // are ordered by their levels and then by name.
                _list0.Sort(new sortPotenLevel());         
                _list1.Sort(new sortPotenLevel());            
                _list2.Sort(new sortPotenLevel());            
                _list3.Sort(new sortPotenLevel());            
                _list4.Sort(new sortPotenLevel());            
                _list5.Sort(new sortPotenLevel());            
                _list6.Sort(new sortPotenLevel());            
                _list7.Sort(new sortPotenLevel());

                // The groups already hold their own references to the players, so clearing the
                // original list here loses nothing. After the groups are added back, the count is
                // the same as before.
                listPlayer.Clear();

                // _list0 always comes first, whatever the code.
                for (int i = 0; i < _list0.Count; i++)
                    listPlayer.Add(_list0[i]);               

                // Code 3101 joins the groups in order 1 to 6. 3102 puts groups 4 and 5, where
                // FIRST equals 100 but SECOND does not, before groups 1, 2, 3 and 6. 3103 joins
                // groups 6, 3, 5, 4, 2, 1.
                if (iSort == 3101)
                {
                    for (int i = 0; i < _list1.Count; i++)
                        listPlayer.Add(_list1[i]);
                    for (int i = 0; i < _list2.Count; i++)
                        listPlayer.Add(_list2[i]);
                    for (int i = 0; i < _list3.Count; i++)
                        listPlayer.Add(_list3[i]);
                    for (int i = 0; i < _list4.Count; i++)
                        listPlayer.Add(_list4[i]);
                    for (int i = 0; i < _list5.Count; i++)
                        listPlayer.Add(_list5[i]);
                    for (int i = 0; i < _list6.Count; i++)
                        listPlayer.Add(_list6[i]);
                }
                else if (iSort == 3102)
                {
                    for (int i = 0; i < _list4.Count; i++)
                        listPlayer.Add(_list4[i]);
                    for (int i = 0; i < _list5.Count; i++)
                        listPlayer.Add(_list5[i]);
                    for (int i = 0; i < _list1.Count; i++)
                        listPlayer.Add(_list1[i]);
                    for (int i = 0; i < _list2.Count; i++)
                        listPlayer.Add(_list2[i]);
                    for (int i = 0; i < _list3.Count; i++)
                        listPlayer.Add(_list3[i]);
                    for (int i = 0; i < _list6.Count; i++)
                        listPlayer.Add(_list6[i]);
                }
                else
                {
                    for (int i = 0; i < _list6.Count; i++)
                        listPlayer.Add(_list6[i]);
                    for (int i = 0; i < _list3.Count; i++)
                        listPlayer.Add(_list3[i]);
                    for (int i = 0; i < _list5.Count; i++)
                        listPlayer.Add(_list5[i]);
                    for (int i = 0; i < _list4.Count; i++)
                        listPlayer.Add(_list4[i]);
                    for (int i = 0; i < _list2.Count; i++)
                        listPlayer.Add(_list2[i]);
                    for (int i = 0; i < _list1.Count; i++)
                        listPlayer.Add(_list1[i]);
                }

                // _list7, where all three indices equal 100, always comes last.
                for (int i = 0; i < _list7.Count; i++)
                    listPlayer.Add(_list7[i]);
                break;
            // The codes from 3104 to 3108 each sort the whole list with one comparer, with no
            // grouping.
            case 3104:
                listPlayer.Sort(new sortPosPotenLevel());
                break;
            case 3105:
                listPlayer.Sort(new sortPotenLevel());
                break;
            case 3106:
                listPlayer.Sort(new sortLevelPoten());
                break;
            case 3107:
                listPlayer.Sort(new sortLeaguePotenLevel());
                break;
            case 3108:
                listPlayer.Sort(new sortNationality());
                break;
            // Codes 3109 and 3110 compare names with string.CompareTo, which depends on the
            // current culture. The comparers above use ordinal comparison instead. 3110 swaps the
            // arguments, which gives descending name order.
            case 3109:
                listPlayer.Sort((a, b) => a.GetPlayerName().CompareTo(b.GetPlayerName()));
                break;
            case 3110:
                listPlayer.Sort((a, b) => b.GetPlayerName().CompareTo(a.GetPlayerName()));
                break;
        }

        // This runs for every code and stores positions starting from 1.
        int iIndex = 0;

        while (iIndex < listPlayer.Count)
        {
            // The element is taken at the old iIndex before ++ runs, so element 0 gets 1, element
            // 1 gets 2, and so on. The increment also moves the loop forward.
            listPlayer[iIndex].iIndex = ++iIndex;
        }
    }
}
