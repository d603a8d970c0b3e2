/*
 * Lights a row of child sprites to show the team's league level on Awake: every exSprite child is
 * first hidden, then the shared team info chooses how many to turn back on, counting up from index
 * 0. Nothing is lit when the team info is null.
 */
using UnityEngine;

// 리그 메뉴 status 를 변경해주는 class
public class LeagueIndicator : MonoBehaviour {

	exSprite[] leagueLevel;
	void Awake(){
		GetChildControlComponents();
		showLeagueLevelIndex();
	}
	private void GetChildControlComponents()
	{
		leagueLevel = transform.GetComponentsInChildren<exSprite>();
		initLevelSprite();
	}

	private void showLeagueLevelIndex(){
		if(SharedData.stTeamInfo == null)
			return;

		int leagueIndex = SharedData.stTeamInfo.iGameLevel;

		switch(SharedData.stTeamInfo.eGameType){
		case Defines.E_GAMESTYPE.ROOKIELG:
			leagueLevel[0].gameObject.SetActive(true);	
			break;
		case Defines.E_GAMESTYPE.AMALG:
			// Higher levels light fewer sprites: level 3 gives 1 + (3 - 3 + 1) = 2 and level 1
			// gives 4.
			leagueIndex = 1 + (3 - leagueIndex + 1);
			setShowBar(leagueIndex);
			break;
		case Defines.E_GAMESTYPE.PROLG:
			// Level 4 gives 4 + 1 = 5 and level 1 gives 8.
			leagueIndex = 4 + (4 - leagueIndex + 1);
			setShowBar(leagueIndex);
			break;
		default:
			break;
		}
	}

	private void setShowBar(int index){
		for(int i = 0; i<index; i++){
			leagueLevel[i].gameObject.SetActive(true);	
		}
	}

	private void initLevelSprite(){
		if(leagueLevel == null)
			return;
		
		for(int i = 0; i < leagueLevel.Length; i++){
			leagueLevel[i].gameObject.SetActive(false);
		}
	}
}
