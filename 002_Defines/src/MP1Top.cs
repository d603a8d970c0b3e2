/*
 * Fills a match header bar: a competition label, then both teams' emblems, names and zero scores,
 * with a home marker shown only on the left side.
 */
using UnityEngine;

public class MP1Top : MonoBehaviour {
	public T3DynamicFont	_fontGameType;

	public exSprite			_sprEmblemL;
	public T3DynamicFont	_fontTeamNameL;
	public T3DynamicFont	_fontScoreL;
	public exSprite			_sprHomeL;

	public exSprite			_sprEmblemR;
	public T3DynamicFont	_fontTeamNameR;
	public T3DynamicFont	_fontScoreR;
	public exSprite			_sprHomeR;

	//--------------------------------------------------------------

	public void Set( SMatch.MatchInfo stMatchInfo )
	{
		// The round suffix is added only for AMALG and PROLG games. For example, round 3 gives the
		// league name followed by "3R"; other game types get the name alone.
		string	strRound = string.Empty;
		switch( stMatchInfo.eGamesType ){
		case Defines.E_GAMESTYPE.AMALG:
		case Defines.E_GAMESTYPE.PROLG:
			strRound = stMatchInfo.iRound + "R";
			break;
		}
		AMisc.SetTextDynamic( _fontGameType, AMiscGame.GetLeagueName( stMatchInfo.eGamesType, stMatchInfo.iGamesLevel ) + strRound );

		string	strLeft, strRight;
		string	strEmblemLeft, strEmblemRight;
		// When eHomeAway is HOME the player's own team (SharedData) goes on the left; otherwise
		// the opponent from stMatchInfo does. The left home marker is shown in both cases.
		if( stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ){
			strLeft = SharedData.stTeamInfo.strTeamName;
			strRight = stMatchInfo.strTeamName;
			// Emblem keys are "emb" plus the emblem number, for example "emb12".
			strEmblemLeft = string.Format( "emb{0}", SharedData.stTeamInfo.iEmblem );
			strEmblemRight = string.Format( "emb{0}", stMatchInfo.iEmblem );
		}
		else{
			strLeft = stMatchInfo.strTeamName;
			strRight = SharedData.stTeamInfo.strTeamName;
			strEmblemLeft = string.Format( "emb{0}", stMatchInfo.iEmblem );
			strEmblemRight = string.Format( "emb{0}", SharedData.stTeamInfo.iEmblem );
		}

		AMisc.SetImageByWeb( _sprEmblemL.gameObject, strEmblemLeft, "emb" );
		AMisc.SetTextDynamic( _fontTeamNameL, strLeft );
		AMisc.SetTextDynamic( _fontScoreL, "0" );
		AMisc.SetVisibleEx( _sprHomeL, true );

		AMisc.SetImageByWeb( _sprEmblemR.gameObject, strEmblemRight, "emb" );
		AMisc.SetTextDynamic( _fontTeamNameR, strRight );
		AMisc.SetTextDynamic( _fontScoreR, "0" );
		AMisc.SetVisibleEx( _sprHomeR, false );
	}
}
