/*
 * Fills a home-screen panel with the team's league and cup standings and slides it into view.
 * Start sets the two strength titles and hides the disqualification mark, and MoveIn tweens the
 * panel root. SetHomeInfoRank writes the league name and resets the rank labels to dashes. It then
 * walks the result list and sends each entry, by game type, to the league, cup or other-rank
 * labels, where a later entry overwrites an earlier one's text.
 */
using UnityEngine;
using System.Collections.Generic;


public class HomeInfo : MonoBehaviour {

	public GameObject		_goHomeInfo;
	public T3CircleMesh		_sprLeagueCircle;
	public T3CircleMesh		_sprLeagueCirclePlus;
	public T3DynamicFont	_dfontLeagueStrength;
	public T3DynamicFont	_dfontLeagueStrengthPlus;
	public T3DynamicFont	_dfontLeagueName;
	public T3DynamicFont	_dfontLeagueRank;

	public T3CircleMesh		_sprFreeCircle;
	public T3CircleMesh		_sprFreeCirclePlus;
	public T3DynamicFont	_dfontFreeStrength;
	public T3DynamicFont	_dfontFreeStrengthPlus;
	public T3DynamicFont	_dfontFreeNameCup;
	public T3DynamicFont	_dfontFreeNameRank;
	public T3DynamicFont	_dfontFreeRankCup;
	public T3DynamicFont	_dfontFreeRankRank;
	public T3DynamicFont	_dfontRegularUpDown;

	public exSprite _sprDisqualify;

	public T3DynamicFont	_dfontLeagueStrengthTitle;
	public T3DynamicFont	_dfontFreeStrengthTitle;

	//调整值
	int			_iLeagueStrength;
	int			_iLeagueStrengthPlus;
	int			_iFreeStrength;
	int			_iFreeStrengthPlus;

	float		_fLeagueRank;
	float		_fFreeRankCup;
	float		_fFreeRankRank;


	// Use this for initialization
	void Start () {
		// Both titles use game text 484 and differ only in color.
		AMiscGame.SetGameText(_dfontLeagueStrengthTitle, 484, Color.yellow);
		AMiscGame.SetGameText(_dfontFreeStrengthTitle, 484, Color.cyan);
		// Stays hidden until a cup result with a negative rank turns it on.
		_sprDisqualify.gameObject.SetActive(false);
	}

	/// <summary>
	/// Tweens to local x -350 with an expo ease-out after fDelay seconds over fTime seconds; iTween
	/// runs it across frames, so the call returns at once.
	/// </summary>
	public void MoveIn( float fDelay, float fTime ) {
		iTween.MoveTo(_goHomeInfo,
		              iTween.Hash("x",-350.0f,
		            "islocal",		true,
		            "easeType", iTween.EaseType.easeOutExpo,
		            "delay",fDelay,"time",fTime));
	}


	/// <summary>
	/// On an empty list only the name and the dash defaults are shown, and entries whose game type
	/// is not in the switch are skipped.
	/// </summary>
	public void	SetHomeInfoRank( List<Defines.STLeagueResult> listLeagueResult ){
		//二级联赛名字
		AMisc.SetTextDynamic(_dfontLeagueName,
		                     AMiscGame.GetLeagueName(SharedData.stTeamInfo.eGameType,
		                                             SharedData.stTeamInfo.iGameLevel));
		//杯赛区默认值
		AMisc.SetTextDynamic(_dfontFreeNameCup,_fFreeRankCup.ToString(StringData.GetStringFromGameText(T3Lua.GetString("SHOME_INFO", 1))));
		//非杯赛区域名
		AMisc.SetTextDynamic(_dfontFreeNameRank,_fFreeRankRank.ToString(StringData.GetStringFromGameText(T3Lua.GetString("SHOME_INFO", 2))));

		//设置默认值
		AMisc.SetTextDynamic(_dfontLeagueRank,_fLeagueRank.ToString("-"));
		AMisc.SetTextDynamic(_dfontFreeRankCup,_fFreeRankCup.ToString("-"));
		AMisc.SetTextDynamic(_dfontFreeRankRank,_fFreeRankRank.ToString("-"));
		AMisc.SetTextDynamic(_dfontRegularUpDown,_fFreeRankRank.ToString("-"));

		//取名次
		for( int i=0; i<listLeagueResult.Count; i++){
			//按照游戏类型取名次
			switch(listLeagueResult[i].eGameType ){
			// League entries get the grouped rank number plus a suffix text, and the up/down label
			// is colored by thresholds read from REGULAR_UPDOWN for this type and level.
			case Defines.E_GAMESTYPE.ROOKIELG:
			case Defines.E_GAMESTYPE.AMALG:
			case Defines.E_GAMESTYPE.PROLG:
				//排除因为掉线,系统自动打0分的情况.
				if( 0<listLeagueResult[i].sRank ){
					//联赛名次取得
					AMisc.SetTextDynamic(_dfontLeagueRank,string.Format("{0}{1}",listLeagueResult[i].sRank.ToString("n0"),StringData.GetStringFromGameText(T3Lua.GetString("SHOME_INFO", 3)))
					                     );

					#region 定级赛升降级
					//设置定级赛升降级
					int iRankStart	= 20;
					int iRankUp = T3Lua.GetInt("REGULAR_UPDOWN",(int)listLeagueResult[i].eGameType,listLeagueResult[i].iGameLevel,1);				//从多少排名开始表示升级.
					int iRankDown = T3Lua.GetInt("REGULAR_UPDOWN",(int)listLeagueResult[i].eGameType,listLeagueResult[i].iGameLevel,2);		//降级了.
					// With iRankUp 3 and iRankDown 4, rank 3 takes the red branch, rank 17 exceeds
					// 20-4=16 and takes the blue branch, and rank 16 stays yellow.
					if( iRankUp >= listLeagueResult[i].sRank ){
						//升级
						AMiscGame.SetGameText(_dfontRegularUpDown,458,Color.red);
					}else{
						if( (iRankStart - iRankDown) < (listLeagueResult[i].sRank) ){
							//降级
							AMiscGame.SetGameText(_dfontRegularUpDown,460,Color.blue);
						}else{
							//正常
							AMiscGame.SetGameText(_dfontRegularUpDown,459,Color.yellow);
						}
					}
					#endregion
				}
				break;
			//杯赛区
			case Defines.E_GAMESTYPE.FREECUP:
			case Defines.E_GAMESTYPE.SILVERCUP:
			case Defines.E_GAMESTYPE.GOLDCUP:
			case Defines.E_GAMESTYPE.CHAMPIONCUP:
			case Defines.E_GAMESTYPE.AMA3LGCUP:
			case Defines.E_GAMESTYPE.AMA2LGCUP:
			case Defines.E_GAMESTYPE.AMA1LGCUP:
			case Defines.E_GAMESTYPE.V2CUP:
			case Defines.E_GAMESTYPE.SUPERCUP:
			case Defines.E_GAMESTYPE.PROLGCUP:
			case Defines.E_GAMESTYPE.CLUBWORLDCUP:
			case Defines.E_GAMESTYPE.FACUP:		//FA杯.
				//算出名次
				int iRound = Mathf.Abs((int)listLeagueResult[i].sRank);
				int iLoopToRound = 0;
				// The loop counts up to iRound, so iLoopToRound ends equal to iRound.
				for( int r=0;r<iRound;r++){
					++iLoopToRound;
				}

				// Any exception from the round-name lookup is swallowed, which leaves the label at
				// its earlier text.
				try{
					//杯赛区
					AMisc.SetTextDynamic(_dfontFreeRankCup,SCup.GetRoundName(iLoopToRound));
				}catch{ }

				// Every cup entry sets the mark, so the last cup entry in the list decides whether
				// it shows.
				bool bDisqualify = false;
				if( 0>listLeagueResult[i].sRank ){
					bDisqualify = true;
				}
				//取消比赛
				_sprDisqualify.gameObject.SetActive(bDisqualify);

				break;
			//杯赛类无名次的区
			case Defines.E_GAMESTYPE.FRIENDLYRANKING:
			case Defines.E_GAMESTYPE.USERFRIENDLY:
			// As with leagues, a rank of zero or below leaves the dash in place.
			case Defines.E_GAMESTYPE.USER:
				//排除因为掉线,系统自动打0分的情况.
				if( 0<listLeagueResult[i].sRank ){
					//非杯赛名次.
					AMisc.SetTextDynamic(_dfontFreeRankRank,string.Format("{0}{1}",listLeagueResult[i].sRank.ToString("n0"),StringData.GetStringFromGameText(T3Lua.GetString("SHOME_INFO", 3)))
					                     );
				}
				break;
			}
		}

	}


}
