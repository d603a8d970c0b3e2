/*
 * Builds a popup showing the win, draw and loss counts of friendly matches against one friend's
 * team. InstantiatePrefab filters the shared schedule by team name and counts only finished
 * USERFRIENDLY games, scored from the player's side. It then combines localized labels with the
 * zero-padded totals into the popup text. OnTouchUp only closes the popup on its tagged button.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 친구와의 친선 경기 전적을 출력하는 팝업.
/// </summary>
public class PopupFriendRecord : T3Popup {
	
	const int	EVENT_FRIEND_RECORD	= 11305;
	
	static public T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType,
	                                        string friendTeamName, List<Defines.STSchedule> listSchedule)
	{
		T3Popup		result	= T3Popup.InstantiatePrefab(goParent, eType, "PopupFriendRecord");
		
		result.transform.localPosition	= new
			Vector3(result.transform.localPosition.x, result.transform.localPosition.y, -400);
		
		result.name				= "PopupFriendRecord";
		
		// The incoming listSchedule argument is overwritten here. Only rows of
		// SharedData.listSchedule whose team name compares equal to friendTeamName are counted.
		listSchedule	= 
			(from row in SharedData.listSchedule
			 where row.strTeamName.CompareTo(friendTeamName) == 0
			 select row).ToList();
				
		int		winCount		= 0;
		int		drawCount		= 0;
		int		loseCount		= 0;
				
		for (int i=0; i<listSchedule.Count; i++)
		{			
			if (listSchedule[i].eGameType != Defines.E_GAMESTYPE.USERFRIENDLY)
			{
				continue;
			}
			
			if (listSchedule[i].eResult != Defines.E_RESULT.RESULT)
			{
				continue;
			}
			
			int		iGoal1;
			int		iGoal2;
			int		iGoalPS1;
			int		iGoalPS2;
			
			// Goals are reordered so that iGoal1 is always the player's side: byGoal1 at home,
			// byGoal2 otherwise.
			if (listSchedule[i].eHomeAway == Defines.E_HOMEAWAY.HOME)
			{
				iGoal1		= listSchedule[i].byGoal1;
				iGoal2		= listSchedule[i].byGoal2;
				
				iGoalPS1	= listSchedule[i].byGoalPS1;
				iGoalPS2	= listSchedule[i].byGoalPS2;
			}
			else
			{
				iGoal1		= listSchedule[i].byGoal2;
				iGoal2		= listSchedule[i].byGoal1;
				
				iGoalPS1	= listSchedule[i].byGoalPS2;
				iGoalPS2	= listSchedule[i].byGoalPS1;
			}
			
			// Only regular goals decide the tally, so 3-1 is a win, 1-1 a draw and 0-2 a loss.
			if (iGoal1 > iGoal2)
			{
				winCount++;
			}
			else if (iGoal1 == iGoal2)
			{
				drawCount++;
			}
			else
			{
				loseCount++;
			}
		}
		
		// {0:00} pads to two digits, so 7 wins show as 07, while 123 stays 123.
		string	winStr			= string.Format("{0:00}", winCount);
		string	drawStr			= string.Format("{0:00}", drawCount);
		string	loseStr			= string.Format("{0:00}", loseCount);
		
		string	strTitle		= string.Empty;
		
		string	strContent		= string.Empty;
		// Every label depends on text 1066 being present; without it, both title and content stay
		// empty and the popup shows no record.
		if (true == StringData.dicGameText.ContainsKey(1066))	// 승
		{
			strTitle				+= StringData.dicGameText[1066].GetDesc() + "      ";
			
			if (true == StringData.dicGameText.ContainsKey(1068))	// 홈
			{
				strContent				+= StringData.dicGameText[1068].GetDesc() + "      ";
			}
			if (true == StringData.dicGameText.ContainsKey(1063))	// 총
			{
				strContent				+= StringData.dicGameText[1063].GetDesc() + "      ";
			}
			if (true == StringData.dicGameText.ContainsKey(1064))	// 습
			{
				strContent				+= StringData.dicGameText[1064].GetDesc() + "      ";
			}
			if (true == StringData.dicGameText.ContainsKey(1065))	// 패
			{
				strContent				+= StringData.dicGameText[1065].GetDesc() + "\n\n";
			}

			if (true == StringData.dicGameText.ContainsKey(1070))	// 원정
			{
				strContent				+= StringData.dicGameText[1070].GetDesc() + "      ";
			}
			// The three counts are appended after the 1070 label, separated by six spaces and
			// ending in a blank line.
			strContent				+= winStr + "      ";
			strContent				+= drawStr + "      ";
			strContent				+= loseStr + "\n\n";
			
			if (true == StringData.dicGameText.ContainsKey(1069))	// 중립
			{
				strContent				+= StringData.dicGameText[1069].GetDesc();
			}
		}
		
		result.SetText		(strTitle,
		                     strContent);
		
		result.SetButtonTag	(EVENT_FRIEND_RECORD, 8000);
		
		return result;
	}
	
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		if (true == T3Loading.IsRun())
		{	// 로딩 처리 중이면 리턴
			return;
		}
		
		int		iTag	= button.iTag;
		switch (iTag)
		{
		case EVENT_FRIEND_RECORD:
			{				
				Invisible(null, string.Empty);
			}
			break;
		}
	}
}
