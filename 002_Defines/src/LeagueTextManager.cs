/*
 * Fills the league menu's text fields. Awake finds the fonts by path and blanks the selected
 * league and rank to "-". Start fills the league names and button titles from the string table and
 * colours the entry for the team's current league. It commits every font only after all of these
 * text changes, so the highlight is drawn too.
 */
using UnityEngine;

public class LeagueTextManager : MonoBehaviour {

	T3DynamicFont seasonDate;
	T3DynamicFont seasonRemainDay;
	T3DynamicFont seasonRemainHour;
	
	T3DynamicFont selectedLeague;
	T3DynamicFont selectedMyRank;
	
	
	T3DynamicFont selectRankTitle;
	T3DynamicFont famebtnTitle;
	
	T3DynamicFont gobtnLeague;
	
	/// <summary>
	/// Every T3DynamicFont under this object in hierarchy order. Indices 0 to 7 hold the league
	/// names and 8 and 9 hold header strings, so there must be at least ten.
	/// </summary>
	T3DynamicFont[] stringTableText;
	
	public void SetTextSeasonDate(string date){
		seasonDate.text = date;
		seasonDate.Commit();
	}
	
	public void SetTextSeasonRemainDay(string date){
		seasonRemainDay.text = date;
		seasonRemainDay.Commit();
	}
	
	public void SetTextSeasonRemainHour(string hour){
		seasonRemainHour.text = hour;
		seasonRemainHour.Commit();
	}

	public void SetTextSelectedLeague(string date){
		selectedLeague.text = date;
		selectedLeague.Commit();
	}
	
	public void SetTextMyRank(string date){
		selectedMyRank.text = date;
		selectedMyRank.Commit();
	}
	
	void Awake(){
		GetChildControlComponents();
	}

	// Use this for initialization
	void Start () {

		// Indices 8 and 9 are set before showLeagueLevelIndex, which only writes indices 0 to 7.
		stringTableText[8].text = StringData.dicGameText[10001].GetDesc ();
		stringTableText[9].text = "<c:3eddffff>" + StringData.dicGameText[10033].GetDesc () + "</c>";
		famebtnTitle.text = StringData.dicGameText[10017].GetDesc();
		gobtnLeague.text = StringData.dicGameText[10018].GetDesc();
		selectRankTitle.text = StringData.dicGameText[10019].GetDesc();
		
		showLeagueLevelIndex();
		
		// 리그 스트링을 input 한다.
		for(int i = 0; i < stringTableText.Length; i++){
			stringTableText[i].Commit();
		}

		famebtnTitle.Commit();
		gobtnLeague.Commit();
		selectRankTitle.Commit();
	}
	
	private void GetChildControlComponents()
	{
		seasonDate = transform.Find("dfontDate").GetComponent<T3DynamicFont>();
		selectedLeague = transform.parent.Find("SelectLeague/dfontSelectTitle").GetComponent<T3DynamicFont>();
		selectedMyRank = transform.parent.Find("SelectLeague/dfontSelectRank").GetComponent<T3DynamicFont>();
		famebtnTitle = transform.parent.Find("SelectLeague/btnHallofFame/dfontFame").GetComponent<T3DynamicFont>();
		gobtnLeague= transform.parent.Find("SelectLeague/btnGoLeague/dfontLeague").GetComponent<T3DynamicFont>();
		selectRankTitle = transform.parent.Find ("SelectLeague/dfontSelectRankTitle").GetComponent<T3DynamicFont>();

		// Collected after the named lookups, which search the parent, so those fonts are not part
		// of this array.
		stringTableText = transform.GetComponentsInChildren<T3DynamicFont>();

		SetTextSelectedLeague("-");
		SetTextMyRank("-");

	}

	/// <summary>
	/// Writes the eight league names from text ids 10020 to 10027 and wraps the current league's
	/// entry in a colour tag. When team info is null the loop is skipped too, so indices 0 to 7
	/// keep their existing text.
	/// </summary>
	private void showLeagueLevelIndex(){
		if(SharedData.stTeamInfo == null)
			return;

		// cache선택시 디폴트 글씨설정
		for (int i = 0; i < 8; i++) {
			stringTableText [i].text = StringData.dicGameText [10020 + i].GetDesc ();
		}

		// match server선택시
		int leagueIndex = SharedData.stTeamInfo.iGameLevel;
		
		switch(SharedData.stTeamInfo.eGameType){
		case Defines.E_GAMESTYPE.ROOKIELG:
			stringTableText[0].text = "<c:c9fe53>" + stringTableText[0].text + "</c>";
			break;
		case Defines.E_GAMESTYPE.AMALG:
			// Same mapping as LeagueIndicator minus one, so the highlighted name lines up with the
			// last lit bar: level 3 gives index 1 and level 1 gives index 3.
			leagueIndex = 1 + (3 - leagueIndex);
			stringTableText[leagueIndex].text = "<c:c9fe53>" + stringTableText[leagueIndex].text + "</c>";
			break;
		case Defines.E_GAMESTYPE.PROLG:
			// Level 4 gives index 4 and level 1 gives index 7, the last league name.
			leagueIndex = 4 + (4 - leagueIndex);
			stringTableText[leagueIndex].text = "<c:c9fe53>" + stringTableText[leagueIndex].text + "</c>";
			break;
		default:
			break;
		}
	}
}
