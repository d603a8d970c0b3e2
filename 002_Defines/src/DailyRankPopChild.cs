/*
 * Fills one daily-ranking result panel. setResultData looks for the entry whose game type is 407
 * and whose level equals iLevel and passes it to Setting. When no entry matches, it calls
 * EmptySetting, which shows dashes instead. Both paths write the same eight text fields.
 */
using UnityEngine;

public class DailyRankPopChild : MonoBehaviour {

	public T3DynamicFont			_dfontType = null;
	public T3DynamicFont			_dfontGradeRank = null;
	public T3DynamicFont			_dfontGradePoint = null;
	public exSprite					_sprGradePoint = null;
	public T3DynamicFont			_dfontScoreWin = null;
	public T3DynamicFont			_dfontScoreDraw = null;
	public T3DynamicFont			_dfontScoreLose = null;
	public T3DynamicFont			_dfontRewardFp = null;
	public exSprite					_sprRewardFp = null;
	public T3DynamicFont			_dfontRewardDp = null;
	public exSprite					_sprRewardDp = null;

	/// <summary>
	/// The first matching entry wins and later duplicates are ignored. Null entries are skipped,
	/// and an empty list goes straight to EmptySetting.
	/// </summary>
	public void setResultData( System.Collections.Generic.List<Defines.STDailyRankingResult> listResult, int iLevel )
	{
		for( int i = 0; i < listResult.Count; ++i )
		{
			if( listResult[i] != null )
			{
				if( listResult[i]._iGamesType == 407 && (int)listResult[i]._eGamesLevel == iLevel )
				{
					Setting( listResult[i] );
					return;
				}
			}
		}

		EmptySetting( iLevel );
	}

	public void Setting( Defines.STDailyRankingResult stRankingResult )
	{
		// The level label comes from getGameLevelTextIndex. The rank is formatted into game text
		// 371 as its {0} argument.
		AMiscGame.SetGameText( _dfontType, getGameLevelTextIndex( stRankingResult._eGamesLevel ) );
        AMisc.SetTextDynamic(_dfontGradeRank, string.Format( AMiscGame.GetGameText( 371 ), stRankingResult._iRank ) );      
        AMisc.SetTextDynamic(_dfontGradePoint, stRankingResult._iPoint.ToString() );
        // Each score line puts the count, wrapped in the font's <c:...> markup, in front of its
        // game text. For example, 3 wins becomes a marked-up "3" followed by text 505.
        AMisc.SetTextDynamic(_dfontScoreWin, string.Format( "<c:0000ffff>{0}</c>" + AMiscGame.GetGameText( 505 ), stRankingResult._iWins.ToString() ) );
        AMisc.SetTextDynamic(_dfontScoreDraw, string.Format( "<c:0000ffff>{0}</c>" + AMiscGame.GetGameText( 506 ), stRankingResult._iDraws.ToString() ) );
        AMisc.SetTextDynamic(_dfontScoreLose, string.Format( "<c:0000ffff>{0}</c>" + AMiscGame.GetGameText( 507 ), stRankingResult._iLose.ToString() ) );

        AMisc.SetTextDynamic(_dfontRewardFp, stRankingResult._iFp.ToString() );
        AMisc.SetTextDynamic(_dfontRewardDp, stRankingResult._iDp.ToString() );
	}

	public void EmptySetting( int level )
	{
		// level is cast straight to the enum, so it must use the same numbering as _eGamesLevel.
		// Every value field shows "-".
		AMiscGame.SetGameText( _dfontType, getGameLevelTextIndex( (SDailyRank.E_GAME_LEVEL)level ) );
        AMisc.SetTextDynamic(_dfontGradeRank, string.Format( AMiscGame.GetGameText( 371 ), "-" ) );      
        AMisc.SetTextDynamic(_dfontGradePoint, "-" );
        AMisc.SetTextDynamic(_dfontScoreWin, string.Format( "<c:0000ffff>{0}</c>" + AMiscGame.GetGameText( 505 ), "-" ) );
        AMisc.SetTextDynamic(_dfontScoreDraw, string.Format( "<c:0000ffff>{0}</c>" + AMiscGame.GetGameText( 506 ), "-" ) );
        AMisc.SetTextDynamic(_dfontScoreLose, string.Format( "<c:0000ffff>{0}</c>" + AMiscGame.GetGameText( 507 ), "-" ) );

        AMisc.SetTextDynamic(_dfontRewardFp, "-" );
        AMisc.SetTextDynamic(_dfontRewardDp, "-" );
	}

	/// <summary>
	/// Maps a level to its game-text index. Any level other than ALL, AMA or PRO returns -1.
	/// </summary>
	private int getGameLevelTextIndex( SDailyRank.E_GAME_LEVEL _eGameLevel )
	{
		int iTextIndex = -1;
		switch( _eGameLevel )
		{
		case SDailyRank.E_GAME_LEVEL.ALL :
			iTextIndex = 5045;
			break;
		case SDailyRank.E_GAME_LEVEL.AMA :
			iTextIndex = 5046;
			break;
		case SDailyRank.E_GAME_LEVEL.PRO :
			iTextIndex = 5047;
			break;
		}
		return iTextIndex;
	}
}
