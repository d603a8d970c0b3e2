/*
 * Lays out squad players on a field view. Each starter gets a grid cell (line and column) from the
 * formation, a local target position worked out from that cell, a position index from a lookup
 * table, and a start point below the field. Bench players get a fixed three-column grid to the
 * right instead. aiLineCenter is shared by SetSquadField, SetSquadFieldFormation and the position
 * maths, so it must be filled for the whole formation before any starter's x is worked out. Every
 * entry then has SetSquadPlayer called on its SquadPlayer component.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class SquadFieldUtil {

	// #. Variable

	#region Variable

		private int[] aiLineCenter = new int[6];
		private int[,] aiPosAbIndex = new int[,]
		{
			{2, 0, 0, 0, 1},
			{5, 3, 3, 3, 4},
			{8, 6, 6, 6, 7},
			{11, 9, 9, 9,10},
			{14,12,12,12,13},
			{-1,15,15,15,-1}
		};

	#endregion
	
	// #. Method

	#region Method

		#region SetSquadField

		public void SetSquadField(
			Defines.E_LINEUP eLineUp,
			ref List<GameObject> listFieldGo,
			ref List<SquadField.STSquadFieldPlayer> listPlayerField,
			vsmMatchFormation.FmtFormation FmtFormation,
			List<Defines.STPlayer> listPlayer
		)
		{
			// Flags are rebuilt from scratch so that an earlier formation's centre lines do not
			// carry over.
			for( int i = 0; i < 6; ++i )
			{
				aiLineCenter[i] = 0;
			}
			for( int i = 0; i < 11; ++i )
			{
				if( FmtFormation.loc_normal[i].seq == vsmMatchFormation.EFmtLocHorizontal.eFmtLocCenterCenter )
				{
					aiLineCenter[(int)FmtFormation.loc_normal[i].line] = 1;
				}
			}

			listPlayerField.Clear();

			// Starters are players with a formation index from 0 to 10, sorted by that index, so
			// the i-th starter takes listFieldGo[i] and the i-th depth slot.
			List<Defines.STPlayer> listPlayerStarting = listPlayer.Where( row => ( (0 <= row.GetTeamFormationIdx(eLineUp)) && (row.GetTeamFormationIdx(eLineUp) < 11) ) ).ToList();
			listPlayerStarting.Sort( (a, b) => a.GetTeamFormationIdx(eLineUp).CompareTo( b.GetTeamFormationIdx(eLineUp) ) );
			for( int i = 0; i < listPlayerStarting.Count; ++i )
			{
				listPlayerField.Add( CreatePlayerStarting( listPlayerStarting[i], listPlayerStarting[i].GetTeamFormationIdx(eLineUp), FmtFormation, i, listFieldGo[i], eLineUp ) );
			}
			
			// Bench players (index 11 to 17) keep listPlayer's order and use listFieldGo from 11
			// upward, so listFieldGo needs at least 11 plus the bench count entries.
			List<Defines.STPlayer> listPlayerSub = listPlayer.Where( row => (11 <= row.GetTeamFormationIdx(eLineUp) && row.GetTeamFormationIdx(eLineUp) < 18 ) ).ToList();
			for( int i = 0; i < listPlayerSub.Count; ++i )
			{
				listPlayerField.Add( CreatePlayerSub( listPlayerSub[i], listPlayerSub[i].GetTeamFormationIdx(eLineUp), i, listFieldGo[i + 11], eLineUp ) );
			}
		}

			#region CreatePlayerStarting

			private SquadField.STSquadFieldPlayer CreatePlayerStarting(
				Defines.STPlayer stPlayer,
				int iTeamFormatIdx,
				vsmMatchFormation.FmtFormation FmtFormation,
				int iIndex,
				GameObject go,
				Defines.E_LINEUP _eLineUp
			)
			{
				SquadField.STSquadFieldPlayer stSquadFieldPlayer = new SquadField.STSquadFieldPlayer();
				stSquadFieldPlayer._stPlayer = stPlayer.Clone();
				stSquadFieldPlayer._iTeamFormatIdx = iTeamFormatIdx;
				// Column comes from seq and line from line; _iType2Index flattens them as
				// line*5+column, giving 0 to 29.
				stSquadFieldPlayer._iType2IndexX = (int)FmtFormation.loc_normal[stSquadFieldPlayer._iTeamFormatIdx].seq;
				stSquadFieldPlayer._iType2IndexY = (int)FmtFormation.loc_normal[stSquadFieldPlayer._iTeamFormatIdx].line;
				stSquadFieldPlayer._iType2Index = (stSquadFieldPlayer._iType2IndexY * 5) + stSquadFieldPlayer._iType2IndexX;
				// Example: column 3 on a line with a centre gives 180-270=-90. Without a centre it
				// gives 180-(2*120)=-60, so columns 0, 1, 3 and 4 sit at 180, 60, -60 and -180
				// with no gap.
				if( aiLineCenter[stSquadFieldPlayer._iType2IndexY] == 1 )
				{
					stSquadFieldPlayer._iType2X = 180 - ((stSquadFieldPlayer._iType2IndexX) * 90);
				}
				else
				{
					if( stSquadFieldPlayer._iType2IndexX < 2 )
					{
						stSquadFieldPlayer._iType2X = 180 - ((stSquadFieldPlayer._iType2IndexX) * 120);
					}
					else
					{
						stSquadFieldPlayer._iType2X = 180 - ((stSquadFieldPlayer._iType2IndexX - 1) * 120);
					}
				}

				stSquadFieldPlayer._iType2Y = 240 - ((stSquadFieldPlayer._iType2IndexY) * 96);
				stSquadFieldPlayer._iType1Index = GetPosAbIndex( stSquadFieldPlayer._iType2IndexX, stSquadFieldPlayer._iType2IndexY );
				stSquadFieldPlayer._go = go;
				SquadPlayer squadPlayer = stSquadFieldPlayer._go.GetComponent<SquadPlayer>();
				squadPlayer.SetSquadPlayer( "Player/SquadPlayer", stSquadFieldPlayer, _eLineUp );
				// Every starter starts at (0,-450) with z stepping -10 per slot (slot 3 gives
				// -80). The target keeps that z, and _fDistance is the straight-line length from
				// start to target.
				stSquadFieldPlayer._go.transform.localPosition = new Vector3( 0f, -450f, (-10f * iIndex) - 50 );
				stSquadFieldPlayer._vecTargetPosition = new Vector3( stSquadFieldPlayer._iType2X, stSquadFieldPlayer._iType2Y, stSquadFieldPlayer._go.transform.localPosition.z );
				stSquadFieldPlayer._fDistance = Vector3.Distance( stSquadFieldPlayer._go.transform.localPosition, stSquadFieldPlayer._vecTargetPosition );		

				return stSquadFieldPlayer;
			}

				private int GetPosAbIndex( int iX, int iY )
				{
					return aiPosAbIndex[ iY, iX ];
				}

				/// <summary>
				/// Casts through byte to E_PLAYER_POS_AB and returns the enum member's name.
				/// </summary>
				private string GetPosAbName( int iPosAbIndex )
				{
					return ( ( Defines.E_PLAYER_POS_AB ) ( byte ) iPosAbIndex ).ToString();
				}

			#endregion

			#region CreatePlayerSub

			private SquadField.STSquadFieldPlayer CreatePlayerSub( Defines.STPlayer stPlayer, int iTeamFormatIdx, int iIndex, GameObject go, Defines.E_LINEUP _eLineUp )
			{
				SquadField.STSquadFieldPlayer stSquadFieldPlayer = new SquadField.STSquadFieldPlayer();
				stSquadFieldPlayer._stPlayer = stPlayer.Clone();
				stSquadFieldPlayer._iTeamFormatIdx = iTeamFormatIdx;

				// Index 11 sits in cell (2,2). Indexes 12 to 17 fill three columns per row; for
				// example, 16 gives iTemp 4, so column 1, row 1.
				if( iTeamFormatIdx == 11 )
				{
					stSquadFieldPlayer._iType2IndexX = 2;
					stSquadFieldPlayer._iType2IndexY = 2;
				}
				else
				{
					int iTemp = iTeamFormatIdx - 12;
					stSquadFieldPlayer._iType2IndexX = iTemp % 3;
					stSquadFieldPlayer._iType2IndexY = iTemp / 3;
				}

				// -1 marks a bench entry with no field cell, and its position index is its order
				// among bench players.
				stSquadFieldPlayer._iType2Index = -1;
				// Example: index 16 lands at (295+93, -50-95) = (388,-145). The object itself is
				// not moved, and _fDistance stays 0.
				stSquadFieldPlayer._iType2X = 295 + ( stSquadFieldPlayer._iType2IndexX * 93 );
				stSquadFieldPlayer._iType2Y = -50 - ( stSquadFieldPlayer._iType2IndexY * 95 );
				stSquadFieldPlayer._iType1Index = iIndex;
				stSquadFieldPlayer._go = go;
				SquadPlayer squadPlayer = stSquadFieldPlayer._go.GetComponent<SquadPlayer>();
				squadPlayer.SetSquadPlayer( "Player/SquadPlayer", stSquadFieldPlayer, _eLineUp );
				stSquadFieldPlayer._vecTargetPosition = new Vector3( stSquadFieldPlayer._iType2X, stSquadFieldPlayer._iType2Y, stSquadFieldPlayer._go.transform.localPosition.z );
				stSquadFieldPlayer._fDistance = 0f;

				return stSquadFieldPlayer;
			}

			#endregion

		#endregion
	
		#region SetSquadFieldFormation

		/// <summary>
		/// Re-lays out the existing starters for one of the twelve rows of aLocPos without
		/// recreating them. iFormationIndex must be 0 to 11, and listPlayerField must hold at least
		/// 11 starters, since the loop reads 11 entries.
		/// </summary>
		public void SetSquadFieldFormation(
			ref List<SquadField.STSquadFieldPlayer> listPlayerField,
			int iFormationIndex,
			Defines.E_LINEUP _eLineUp
		)
		{
			byte[,] aLocPos = new byte[,]
			{
				{27, 20, 21, 23, 24, 10, 11, 13, 14,  1, 3},
				{27, 20, 21, 23, 24, 10, 12, 14,  0,  2, 4},
				{27, 20, 21, 23, 24, 10, 11, 12, 13, 14, 2},
				{27, 20, 22, 24, 10, 11, 13, 14,  0,  2, 4},
				{27, 21, 22, 23, 10, 11, 12, 13, 14,  1, 3},
				{27, 21, 22, 23, 17, 10, 11, 12, 13, 14, 2},
				{27, 20, 21, 22, 23, 24, 10, 12, 14,  1, 3},
				{27, 20, 21, 22, 23, 24, 10, 11, 13, 14, 2},
				{27, 20, 21, 23, 24, 11, 13,  5,  9,  1, 3},
				{27, 21, 22, 23, 11, 12, 13,  0,  1,  3, 4},
				{27, 21, 23, 10, 11, 13, 14,  0,  1,  3, 4},
				{27, 21, 23, 10, 11, 12, 13, 14,  1,  2, 3}
			};

			for( int i = 0; i < 6; ++i )
			{
				aiLineCenter[i] = 0;
			}
			for( int i = 0; i < 11; ++i )
			{
				// Column 2 is the centre column, so any slot whose value%5 is 2 flags its line.
				if( ( aLocPos[ iFormationIndex, i ] % 5 ) == 2 )
				{
					aiLineCenter[ aLocPos[ iFormationIndex, i ] / 5 ] = 1;
				}
			}

			List<SquadField.STSquadFieldPlayer> listPlayerStarting = listPlayerField.Where( row => ( (0 <= row._iTeamFormatIdx) && (row._iTeamFormatIdx < 11) ) ).ToList();
			// The entries are class instances, so writing through the filtered list updates the
			// same entries held in listPlayerField.
			for( int i = 0; i < 11; ++i )
			{
				int iTeamFormat = listPlayerStarting[i]._iTeamFormatIdx;
				listPlayerStarting[i]._iType2IndexX = aLocPos[ iFormationIndex, iTeamFormat ] % 5;
				listPlayerStarting[i]._iType2IndexY = aLocPos[ iFormationIndex, iTeamFormat ] / 5;
				listPlayerStarting[i]._iType2Index = (listPlayerStarting[i]._iType2IndexY * 5) + listPlayerStarting[i]._iType2IndexX;
				if( aiLineCenter[listPlayerStarting[i]._iType2IndexY] == 1 )
				{
					listPlayerStarting[i]._iType2X = 180 - ((listPlayerStarting[i]._iType2IndexX) * 90);
				}
				else
				{
					if( listPlayerStarting[i]._iType2IndexX < 2 )
					{
						listPlayerStarting[i]._iType2X = 180 - ((listPlayerStarting[i]._iType2IndexX) * 120);
					}
					else
					{
						listPlayerStarting[i]._iType2X = 180 - ((listPlayerStarting[i]._iType2IndexX - 1) * 120);
					}
				}

				listPlayerStarting[i]._iType2Y = 240 - ( (listPlayerStarting[i]._iType2IndexY) * 96 );
				listPlayerStarting[i]._iType1Index = GetPosAbIndex( listPlayerStarting[i]._iType2IndexX, listPlayerStarting[i]._iType2IndexY );
				SquadPlayer squadPlayer = listPlayerStarting[i]._go.GetComponent<SquadPlayer>();
				squadPlayer.SetSquadPlayer( "Player/SquadPlayer", listPlayerStarting[i], _eLineUp );
				listPlayerStarting[i]._go.transform.localPosition = new Vector3( 0f, -450f, (-10f * i) - 50 );
				listPlayerStarting[i]._vecTargetPosition = new Vector3( listPlayerStarting[i]._iType2X, listPlayerStarting[i]._iType2Y, listPlayerStarting[i]._go.transform.localPosition.z );
				listPlayerStarting[i]._fDistance = Vector3.Distance( listPlayerStarting[i]._go.transform.localPosition, listPlayerStarting[i]._vecTargetPosition );		
			}
		}


		#endregion

	#endregion
}
