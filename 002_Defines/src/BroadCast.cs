/*
 * Turns match events (fouls, play-mode changes, set-piece kickers and kick intentions) into one
 * commentary line. The line's colour and uniform image depend on the team. Each public SetExplain
 * method picks a phrase ID from the event data and a pseudo-random selector, then formats it with
 * player names through BroadCastString. A new line is drawn only when it is non-empty and differs
 * from the last one stored in _strLatestAnnMsg. SetExplainKickIntention records the last kicker,
 * team and intention. SetExplainPlayModeChange reads those values to name the player and choose
 * phrases, then resets them.
 */
using UnityEngine;

public class BroadCast : MonoBehaviour
{
    public T3DynamicFont _font=null;
    public exSprite _sprUniform=null;


    /// <summary>
    /// Last line passed through the duplicate check, including empty strings; an empty one lets any
    /// following line be drawn again.
    /// </summary>
    string _strLatestAnnMsg = null;
	/// <summary>
	/// Player, team and intention of the most recent SetExplainKickIntention call; -1 and NONE mean
	/// nothing is recorded since the last play-mode change.
	/// </summary>
	int _lastIntention_playerid=-1;
	int _lastIntention_teamid=-1;
	Defines.EGSIM_VSM_KICK_INTENTION _lastIntention_kick = Defines.EGSIM_VSM_KICK_INTENTION.NONE;
    /// <summary>
    /// Consecutive-dribble tiers for the same player; they choose the dribble phrase set in
    /// SetExplainKickIntention.
    /// </summary>
    int _iDribbleRepeat;
    int _iWeakDribbleRepeat;

	/// <summary>
	/// Phrase IDs are offset by 23000 to form the key in the Lua "T_MATCH" table, e.g. 23002 reads
	/// entry 2.
	/// </summary>
	private string BroadCastString(int iIdx) {
		return StringData.GetStringFromBroadcastMsg(T3Lua.GetString("T_MATCH", iIdx-23000));
	}
	/// <summary>
	/// The phrase is used as a format string, so {0} (and {1} in the next overload) receive the
	/// player names or numbers in argument order.
	/// </summary>
	private string BroadCastString(int iIdx, string str1) {
		return string.Format(BroadCastString(iIdx), str1);
	}
	private string BroadCastString(int iIdx, string str1, string str2) {
		return string.Format(BroadCastString(iIdx), str1, str2);
	}

	/// <summary>
	/// Team numbers other than HOME or AWAY draw nothing; this includes the -1 stored after a
	/// play-mode change.
	/// </summary>
	private void DrawBroadCast(int iTeamNum, string strText) {
        if (iTeamNum != (int)Defines.eTEAM.HOME && iTeamNum != (int)Defines.eTEAM.AWAY)
            return;

        Color tColor = FindTextColor(iTeamNum);
		AMisc.SetTextDynamic( _font, strText, tColor );

        // Empty text swaps the uniform to the transparent texture, so the banner shows nothing
        // rather than a stale uniform.
        if (strText.Length == 0)
        {
            AMisc.SetImage(_sprUniform, AMiscGame._texTrans, false);
        }
		else{
			if( iTeamNum == (int)Defines.eTEAM.HOME )
				AMisc.SetImage(_sprUniform, MPGame._this._tex2DUniformH, false);
			else AMisc.SetImage(_sprUniform, MPGame._this._tex2DUniformA, false);
		}
	}

	// 반칙
	public void SetExplainFoul(int iTeamNum, int playerNum, int oppPlayerNum, int foulKind) {
		string broadCastStr = string.Empty;
		// The selector is the sum of the inputs mod 6, e.g. team 1, player 4, opponent 7, foul 2
		// gives 14 % 6 = 2. A negative sum yields a negative remainder, which matches no case and
		// leaves the line empty.
		int iWordSelect = (iTeamNum+playerNum+oppPlayerNum+foulKind)%6;
		string strPlayer1 = MPGame._this.FindPlayer(iTeamNum, playerNum).stPlayer.GetPlayerName();
		// Looks up the opposing player with oppPlayerNum.
		string strPlayer2 = MPGame._this.FindPlayer(MPGame.OppTeam(iTeamNum), oppPlayerNum).stPlayer.GetPlayerName();
		// Foul kinds without a case here leave the line empty, so nothing is drawn.
		switch((Defines.eFOULKIND_TYPE)foulKind)
		{
		case Defines.eFOULKIND_TYPE.COLLISION:
			switch(iWordSelect){
			case 0:
				broadCastStr = BroadCastString(23002, strPlayer1);
				break;
			case 1:
				broadCastStr = BroadCastString(23003, strPlayer1, strPlayer2);
				break;
			case 2:
				broadCastStr = BroadCastString(23004, strPlayer1);
				break;
			case 3:
				broadCastStr = BroadCastString(23005, strPlayer2);
				break;
			case 4:
			case 5:
				broadCastStr = BroadCastString(23006, strPlayer1);
				break;
			}
			break;
		case Defines.eFOULKIND_TYPE.TACKLE:
			switch(iWordSelect){
			case 0:
			case 1:
			case 2:
			case 3:
				broadCastStr = BroadCastString(23007+iWordSelect, strPlayer1);
				break;
			case 4:
				broadCastStr = BroadCastString(23011, strPlayer1, strPlayer2);
				break;
			case 5:
				broadCastStr = BroadCastString(23012, strPlayer1);
				break;
			}
			break;
		case Defines.eFOULKIND_TYPE.OFFSIDE:
			broadCastStr = BroadCastString(23013, strPlayer1);
			break;
		}

		// A line is skipped when it is empty, or when it is longer than two characters and equals
		// the last one; a one- or two-character line is redrawn even when repeated.
		if(broadCastStr.Length == 0 || (broadCastStr.Length > 2 && _strLatestAnnMsg == broadCastStr)) ;
		else DrawBroadCast(iTeamNum, broadCastStr);
		// The line is stored even when it is skipped or empty.
		_strLatestAnnMsg = broadCastStr;
	}
	public void SetExplainPlayModeChange(float fTime, Defines.EFmtPlayMode ePlayMode) {
		string broadCastStr = string.Empty;
		int iWordSelect = (int)fTime*1000%6;
		Defines.EFmtPlayMode curPlayMode = ePlayMode;

		string t_strLastPlayerName=string.Empty;
		// A name is only looked up when a kick intention has been recorded since the last reset;
		// otherwise phrases receive an empty name.
		if(_lastIntention_teamid>=0)
			t_strLastPlayerName = MPGame._this.FindPlayer(_lastIntention_teamid, _lastIntention_playerid).stPlayer.GetPlayerName();

		switch(curPlayMode)
		{
		case Defines.EFmtPlayMode.Corners:
			switch(iWordSelect){
			case 0:
			case 1:
			case 2:
			default:
				broadCastStr = BroadCastString(23014);
				break;
			}
			break;
		case Defines.EFmtPlayMode.HalfTime:
			broadCastStr = BroadCastString(23015);
			break;
		case Defines.EFmtPlayMode.GK_Catch:
			// Looks up player index 0 of the team opposing the last kicker.
			string oppPlayerName = MPGame._this.FindPlayer(MPGame.OppTeam(_lastIntention_teamid), 0).stPlayer.GetPlayerName();
			// Catches and goals are only commented when the last recorded intention was a shot
			// (KICK); after any other intention the line stays empty.
			if(_lastIntention_kick == Defines.EGSIM_VSM_KICK_INTENTION.KICK){
				switch(iWordSelect){
				case 0: broadCastStr = BroadCastString(23016, t_strLastPlayerName); break;
				case 1: broadCastStr = BroadCastString(23017, oppPlayerName); break;
				case 2: broadCastStr = BroadCastString(23018, oppPlayerName); break;
				case 3: broadCastStr = BroadCastString(23019, t_strLastPlayerName, oppPlayerName); break;
				case 4: broadCastStr = BroadCastString(23020, oppPlayerName); break;
				case 5:
				default: broadCastStr = BroadCastString(23021, oppPlayerName); break;
				}
			}
			break;
		case Defines.EFmtPlayMode.Goal:
			if(_lastIntention_kick == Defines.EGSIM_VSM_KICK_INTENTION.KICK){
				switch(iWordSelect){
				case 0: broadCastStr = BroadCastString(23022, t_strLastPlayerName); break;
				case 1: broadCastStr = BroadCastString(23023, t_strLastPlayerName); break;
				case 2: broadCastStr = BroadCastString(23024); break;
				case 3: broadCastStr = BroadCastString(23025, t_strLastPlayerName); break;
				case 4: broadCastStr = BroadCastString(23026); break;
				case 5: 
				default: broadCastStr = BroadCastString(23027, t_strLastPlayerName); break;
				}
			}
			break;
		case Defines.EFmtPlayMode.ThrowIn:
			// A throw-in that follows a pass gets no line; any other last intention gets the
			// generic throw-in phrases.
			if(_lastIntention_kick == Defines.EGSIM_VSM_KICK_INTENTION.PASS){
			}
			else{
				switch(iWordSelect){
				case 0:
				case 1:
					broadCastStr = BroadCastString(23031+iWordSelect);
					break;
				case 2:
				default:
					broadCastStr = BroadCastString(23033);
					break;
				}
			}
			break;
        case Defines.EFmtPlayMode.GoalKick:
			if(_lastIntention_kick == Defines.EGSIM_VSM_KICK_INTENTION.KICK){
				switch(iWordSelect){
				case 0: 
				case 1: 
					broadCastStr = BroadCastString(23034+iWordSelect);
					break;
				case 2: 
				case 3: 
					broadCastStr = BroadCastString(23036+iWordSelect, t_strLastPlayerName); 
					break;
				default: 
					broadCastStr = BroadCastString(23038, t_strLastPlayerName);
					break;
				}
			}
			else{
				switch(iWordSelect){
				case 0:
				case 1:
					broadCastStr = BroadCastString(23039+iWordSelect);
					break;
				case 2: 
				default: 
					broadCastStr = BroadCastString(23041);
					break;
				}
			}
			break;
		}
		
		if(broadCastStr.Length == 0 || (broadCastStr.Length > 2 && _strLatestAnnMsg == broadCastStr)) ;
		else DrawBroadCast(_lastIntention_teamid, broadCastStr);

		_strLatestAnnMsg = broadCastStr;
		// The reset must follow the draw. Until the next kick intention, later play-mode changes
		// find no kicker, and the next SetExplainKickIntention sees a team change.
		_lastIntention_playerid=-1;
		_lastIntention_teamid=-1;
		_lastIntention_kick = Defines.EGSIM_VSM_KICK_INTENTION.NONE;
	}


	// 키커.
	public void SetExplainKicker(int iTeamNum, int playerNum, int distToGoal, Defines.EFmtPlayMode pm) {
		string broadCastStr = string.Empty;
		string strPlayer = MPGame._this.FindPlayer(iTeamNum, playerNum).stPlayer.GetPlayerName();
		// Mod 5 followed by Abs keeps the selector in 0..4, e.g. team 0, player 9, mode 3,
		// distance 25 gives 37 % 5 = 2. For corners, 2 has no case and falls to the default
		// phrase.
		int iWordSelect = (iTeamNum+playerNum+(int)pm+distToGoal)%5;
		iWordSelect = Mathf.Abs(iWordSelect);
		switch(pm)
		{
		case Defines.EFmtPlayMode.Corners:
			switch(iWordSelect){
			case 0:
				broadCastStr = BroadCastString(23042);
				break;
			case 1:
				broadCastStr = string.Empty;
				break;
			case 3:
				broadCastStr = BroadCastString(23044, strPlayer);
				break;
			case 4: 
				broadCastStr = BroadCastString(23045, strPlayer);
				break;
			case 5:
			default:
				broadCastStr = BroadCastString(23046, strPlayer);
				break;
			}
			break;
		case Defines.EFmtPlayMode.IndirectFreeKick:
			switch(iWordSelect){
			case 0:
				broadCastStr = BroadCastString(23047, strPlayer);
				break;
			case 1:
			case 2:
				broadCastStr = BroadCastString(23048, strPlayer);
				break;
			case 3:
			case 4:
			default:
				broadCastStr = BroadCastString(23049, strPlayer);
				break;
			}
			break;
		case Defines.EFmtPlayMode.PenaltyKick:
			switch(iWordSelect){
			case 0:
			case 1:
			case 2:
			case 3:
				broadCastStr = BroadCastString(23050+iWordSelect, strPlayer);
				break;
			case 4:
			default:
				broadCastStr = BroadCastString(23054,strPlayer);
				break;
			}
			break;
		case Defines.EFmtPlayMode.FreeKick:
			// The goal lies on the x axis at ±STADIUM_FIELD_MAX_X; the sign comes from
			// GetReverseFactor for the kicking team.
			Vector3 goalPos = new Vector3( MPGame.STADIUM_FIELD_MAX_X * GetReverseFactor(iTeamNum), 0, 0);
			Vector3 kickerPos = new Vector3( FcmCallback.GetObjectX(0), 0, FcmCallback.GetObjectZ(SharedData.iReserve, 0));
			// For free kicks the distance argument is replaced by the measured planar distance
			// from object 0 to the goal. The selector has already been computed from the passed
			// value. The measured distance picks a band: over 30, under 20, or 20 to 30.
			distToGoal = (int)Vector3.Distance(goalPos, kickerPos);
			
			if(distToGoal > 30) {
				switch(iWordSelect){
				case 0: broadCastStr = BroadCastString(23055, strPlayer, distToGoal.ToString()); break;
				case 1: broadCastStr = BroadCastString(23056, strPlayer); break;
				case 2: broadCastStr = BroadCastString(23057, distToGoal.ToString(), strPlayer); break;
				case 3: broadCastStr = BroadCastString(23058, strPlayer); break;
				case 4: 
				default: broadCastStr = BroadCastString(23059, strPlayer); break;
				}
			}
			else if(distToGoal < 20) {
				switch(iWordSelect){
				case 0: 
				case 1: 
				case 2: 
					broadCastStr = BroadCastString(23060+iWordSelect, strPlayer); 
					break;
				case 3: broadCastStr = BroadCastString(23063, strPlayer, distToGoal.ToString()); break;
				case 4: 
				default: broadCastStr = BroadCastString(23064, strPlayer, distToGoal.ToString()); break;
				}
			}
			else {
				switch(iWordSelect){
				case 0: 
				case 1: 
				case 2: 
					broadCastStr = BroadCastString(23065+iWordSelect, strPlayer); 
					break;
				case 3: broadCastStr = BroadCastString(23068, strPlayer, distToGoal.ToString()); break;
				case 4: 
				default: broadCastStr = BroadCastString(23069, strPlayer, distToGoal.ToString()); break;
				}
			}
			break;
		}	
		if(broadCastStr.Length == 0 || (broadCastStr.Length > 2 && _strLatestAnnMsg != broadCastStr)) DrawBroadCast(iTeamNum, broadCastStr);
		else _strLatestAnnMsg = broadCastStr;
	}
	/// <summary>
	/// Returns -1 when the team's low byte equals the match's home/away byte and +1 otherwise; this
	/// flips which end's goal x is used.
	/// </summary>
	private int GetReverseFactor(int iTeam){
		int iReverse = 1;
		if( (byte)iTeam == (byte)SMatch._stMatchInfo.eHomeAway )
			iReverse = -1;
		return iReverse;
	}

	// 플레이 의도
	public void SetExplainKickIntention(int iTeamNum, int PlayerNum, int ActionIndex, int KickIntention, int PassTarget, float angleXZ, float angleXZ_rel, float angleY, float kickPower) {
		string broadCastStr = string.Empty;
		string strTargetPlayer = string.Empty;
		bool bFlagTeamChange = false;
		string strPlayer = MPGame._this.FindPlayer(iTeamNum, PlayerNum).stPlayer.GetPlayerName();
        // Seven selector values (0..6); value 6 reaches the default branches.
        int iTotalMsg = 7;
		// Power and horizontal angle are scaled by 100 and truncated before summing. For example,
		// team 1, player 3, action 2, intention 1, target -1, power 0.5 and angleXZ 0.1 sum to 66,
		// and 66 % 7 = 3.
		int iWordSelect = (iTeamNum+PlayerNum+ActionIndex+KickIntention+PassTarget+(int)(kickPower*100f)+(int)(angleXZ*100f))%iTotalMsg;
		Vector3 goalPos = new Vector3( MPGame.STADIUM_FIELD_MAX_X * GetReverseFactor(iTeamNum), 0, 0);
		Vector3 fmtPos = new Vector3( FcmCallback.GetObjectX(0), 0, FcmCallback.GetObjectZ(SharedData.iReserve, 0));
		// Planar distance from object 0 to the attacked goal; used for the distance bands of shot
		// phrases.
		float distToGoal = Vector3.Distance(goalPos, fmtPos);
		
		float distToTarget = 0f;
		float angleToTarget = 0f;
		iWordSelect = Mathf.Abs(iWordSelect);
		// Target name, distance and angle are only filled for a non-negative pass target;
		// otherwise they stay empty or 0.
		if(PassTarget >= 0) {
			Vector3 target = FcmCallback.GetVector(SharedData.iReserve, iTeamNum, PassTarget);
			Vector3 me = FcmCallback.GetVector(SharedData.iReserve, iTeamNum, PlayerNum);
			strTargetPlayer = MPGame._this.FindPlayer(iTeamNum, PassTarget).stPlayer.GetPlayerName();

			distToTarget = Vector3.Distance(me,target);
			// Angle from MPGame.UT_GetAngle using the kicker's position, the point on the goal's x
			// line at the kicker's z, and the target; the pass branches compare it against ±20,
			// ±60 and 120 degrees.
			angleToTarget = MPGame.UT_GetAngle(me.x, me.z, MPGame.STADIUM_FIELD_MAX_X * GetReverseFactor(iTeamNum), me.z, target.x, target.z);
		}
		
		// Repeat counters only grow while the same player of the same team repeats the same
		// intention; any change, even from DRIBBLE to WEAKDRIBBLE, resets both.
		if(_lastIntention_playerid == PlayerNum
		    && _lastIntention_teamid == iTeamNum
            &&  (Defines.EGSIM_VSM_KICK_INTENTION)KickIntention == _lastIntention_kick){
            if (KickIntention == (int)Defines.EGSIM_VSM_KICK_INTENTION.DRIBBLE
                || KickIntention == (int)Defines.EGSIM_VSM_KICK_INTENTION.WEAKDRIBBLE)
            {
                switch ((Defines.EGSIM_VSM_KICK_INTENTION)KickIntention)
                {
                    case Defines.EGSIM_VSM_KICK_INTENTION.DRIBBLE:
                        ++_iDribbleRepeat;
                        break;
                    case Defines.EGSIM_VSM_KICK_INTENTION.WEAKDRIBBLE:
                        ++_iWeakDribbleRepeat;
                        // Every second consecutive weak dribble counts as one dribble. For
                        // example, four weak dribbles in a row raise _iDribbleRepeat from 0 to 2.
                        if (_iWeakDribbleRepeat == 2)
                        {
                            ++_iDribbleRepeat;
                            _iWeakDribbleRepeat = 0;
                        }
                        break;
                }
            }
            else
            {
                _iDribbleRepeat = 0;
                _iWeakDribbleRepeat = 0;
            }	
        }
        else
        {
            _iDribbleRepeat = 0;
            _iWeakDribbleRepeat = 0;
        }

        // True whenever the previous recorded intention belongs to another team or was reset to
        // -1, e.g. the first touch after a play-mode change.
        if (_lastIntention_teamid != iTeamNum) bFlagTeamChange = true;

		switch(KickIntention)
		{
		// 슈팅
		case (int)Defines.EGSIM_VSM_KICK_INTENTION.KICK:
			switch(iWordSelect){
			case 0: broadCastStr = BroadCastString(23070, strPlayer); break;
			case 1:
				if(angleY < 5f) broadCastStr = BroadCastString(23071, strPlayer);
				else broadCastStr = BroadCastString(23072, strPlayer);
				break;
			case 2:
				if(kickPower > 0.8f) broadCastStr = BroadCastString(23073, strPlayer);
				else broadCastStr = BroadCastString(23074, strPlayer);
				break;
			case 3:
				if(Mathf.Abs(angleXZ_rel) > 45f) broadCastStr = BroadCastString(23075, strPlayer);
				else if(Mathf.Abs(angleXZ_rel) < 10f) broadCastStr = BroadCastString(23076, strPlayer);
				else broadCastStr = BroadCastString(23077, strPlayer);
				break;
			case 4:
				if(kickPower > 0.95f) broadCastStr = BroadCastString(23078, strPlayer);
				else broadCastStr = BroadCastString(23079, strPlayer);
				break;
			case 5:
				if(distToGoal > 30f) broadCastStr = BroadCastString(23080, strPlayer);
				else if(distToGoal < 18f) broadCastStr = BroadCastString(23081, strPlayer);
				else broadCastStr = BroadCastString(23082, strPlayer);
				break;
			default:
				if(distToGoal > 30f) broadCastStr = BroadCastString(23083, strPlayer);
				else if(distToGoal < 11f) broadCastStr = string.Format("{0}!!!", strPlayer);
				else broadCastStr = BroadCastString(23084, strPlayer);
				break;
			}
			break;
        case (int)Defines.EGSIM_VSM_KICK_INTENTION.WEAKDRIBBLE:
        case (int)Defines.EGSIM_VSM_KICK_INTENTION.DRIBBLE:
                // The tiers follow the repeat count: 0 gives varied opening phrases, 1 uses IDs
                // 23101 to 23103, 2 uses its own set, and 3 or more uses the last set; most
                // higher-tier selectors leave the line empty.
                if (_iDribbleRepeat == 0)
                {
                    switch (iWordSelect)
                    {
                        case 0:
                            broadCastStr = BroadCastString(23085, strPlayer);
                            break;
                        case 1:
                            if (bFlagTeamChange)
                                broadCastStr = BroadCastString(23086, strPlayer);
                            else if (_lastIntention_kick == Defines.EGSIM_VSM_KICK_INTENTION.PASS)
                                broadCastStr = BroadCastString(23087, strPlayer);
                            else
                                broadCastStr = string.Empty;
                            break;
                        case 2:
                            // A ball height above 0.7 selects the aerial-control phrase before the
                            // team-change check.
                            if(FcmCallback.GetBall(SharedData.iReserve).y > 0.7f)
                                broadCastStr = BroadCastString(23089, strPlayer);
                            else if(bFlagTeamChange)
                                broadCastStr = BroadCastString(23090, strPlayer);
                            else
                                broadCastStr = BroadCastString(23091, strPlayer);
                            break;
                        case 3:
                            if(FcmCallback.GetBall(SharedData.iReserve).y > 0.7f)
                                broadCastStr = BroadCastString(23092, strPlayer);
                            else if(bFlagTeamChange)
                                broadCastStr = BroadCastString(23093, strPlayer);
                            else
                                broadCastStr = BroadCastString(23094, strPlayer);
                            break;
                        case 4:
                            if(FcmCallback.GetBall(SharedData.iReserve).y > 0.7f)
                                broadCastStr = BroadCastString(23095, strPlayer);
                            else if(kickPower>0.3f) {
                                if(bFlagTeamChange) 
                                    broadCastStr = BroadCastString(23096, strPlayer);

                                broadCastStr = BroadCastString(23097, strPlayer);
                            }
                            else 
                                broadCastStr = BroadCastString(23098, strPlayer);
                            break;
                        case 5:
                            if(kickPower<0.2f)
                                broadCastStr = BroadCastString(23099, strPlayer);
                            else 
                                broadCastStr = BroadCastString(23100, strPlayer);
                            break;
                        default:
                            broadCastStr = string.Empty;
                            break;
                        }
                    }
                else if (_iDribbleRepeat == 1)
                {
                    switch (iWordSelect)
                    {
                        case 0:
                        case 1:
                        case 2:
                            broadCastStr = BroadCastString(23101 + iWordSelect, strPlayer);
                            break;
                        default:
                            broadCastStr = string.Empty;
                            break;
                    }
                }
                else if (_iDribbleRepeat == 2)
                {
                    switch (iWordSelect)
                    {
                        case 0:
                            broadCastStr = BroadCastString(23104, strPlayer);
                            break;
                        case 1:
                            broadCastStr = string.Empty;
                            break;
                        case 2:
                            if( Mathf.Abs(angleXZ_rel) < 30)
                                broadCastStr = BroadCastString(23105, strPlayer);
                            else 
                                broadCastStr = BroadCastString(23106, strPlayer);
                            break;
                        case 3:
                            if(kickPower>0.3f)
                                broadCastStr = BroadCastString(23107, strPlayer);
                            else 
                                broadCastStr = string.Empty;
                            break;
                        default:
                            broadCastStr = string.Empty;
                            break;
                    }
                }
                else
                {
                    switch (iWordSelect)
                    {
                        case 0:
                            broadCastStr = BroadCastString(23108, strPlayer);
                            break;
                        case 1:
                            broadCastStr = BroadCastString(23109, strPlayer);
                            break;
                        default:
                            broadCastStr = string.Empty;
                            break;
                    }
                }
			break;
		// 패스
		case (int)Defines.EGSIM_VSM_KICK_INTENTION.PASS:
			switch(iWordSelect){
			case 0: broadCastStr = BroadCastString(23138, strPlayer, strTargetPlayer); break;
			case 1:
				if(distToTarget > 35f) 
					broadCastStr = BroadCastString(23139, strPlayer, strTargetPlayer);
				else if(distToTarget < 15f) 
					broadCastStr = BroadCastString(23140, strPlayer, strTargetPlayer);
				else broadCastStr = BroadCastString(23141, strPlayer, strTargetPlayer);
				break;
			case 2:
				if(distToTarget > 25f) {
					if( Mathf.Abs(angleToTarget) > 120f )
						broadCastStr = BroadCastString(23142, strPlayer); // 크로스패스

					if(angleToTarget > 60f) broadCastStr = BroadCastString(23143, strPlayer);
					else if(angleToTarget < -60f) broadCastStr = BroadCastString(23144, strPlayer);
					else if( Mathf.Abs(angleToTarget) < 20f ) broadCastStr = BroadCastString(23145, strPlayer);
					else broadCastStr = BroadCastString(23146, strPlayer);
				}
				else broadCastStr = BroadCastString( 23147,  strTargetPlayer);
				break;
			case 3:
				// This selector only comments when possession just changed teams; otherwise the
				// line stays empty.
				if(bFlagTeamChange) broadCastStr = BroadCastString(23148, strPlayer, strTargetPlayer);
				break;
			case 4:
				// Pass launch angles between 5 and 30 degrees leave this selector's line empty.
				if(angleY < 5f) broadCastStr = BroadCastString(23149, strPlayer, strTargetPlayer);
				else if(angleY > 30f) {
					if(kickPower > 0.5f)
						broadCastStr = BroadCastString(23150, strPlayer, strTargetPlayer);
					else
						broadCastStr = BroadCastString(23151, strPlayer, strTargetPlayer);
				}
				break;
			case 5:
				if(distToTarget < 20f) {
					if(bFlagTeamChange) broadCastStr = BroadCastString(23152, strPlayer, strTargetPlayer);

					if( Mathf.Abs(angleToTarget) > 120f )
						broadCastStr = BroadCastString( 23153, strPlayer); // 크로스패스

					if(angleToTarget > 60f) broadCastStr = BroadCastString(23154, strPlayer);
					else if(angleToTarget < -60f) broadCastStr = BroadCastString(23155, strPlayer);
					else if( Mathf.Abs(angleToTarget) < 20f ) broadCastStr = BroadCastString(23156, strPlayer);
					else broadCastStr = BroadCastString(23157, strPlayer);
				}
				else if(distToTarget > 35f) {
					if( Mathf.Abs(angleToTarget) > 120f )
						broadCastStr = BroadCastString( 23158, strPlayer); // 크로스패스

					if(angleToTarget > 60f) broadCastStr = BroadCastString(23159, strPlayer);
					else if(angleToTarget < -60f) broadCastStr = BroadCastString(23160, strPlayer);
					else if( Mathf.Abs(angleToTarget) < 20f ) broadCastStr = BroadCastString(23161, strPlayer);
					else broadCastStr = BroadCastString(23162, strPlayer);
				}
				else {
					broadCastStr = BroadCastString(23163, strPlayer, strTargetPlayer);
				}
				break;
			default:
				if(distToTarget > 40f) broadCastStr = BroadCastString(23164,  strPlayer, strTargetPlayer);
				else broadCastStr = BroadCastString(23165,  strPlayer, strTargetPlayer);
				break;
			}
			break;
		// 크로스
		case (int)Defines.EGSIM_VSM_KICK_INTENTION.CROSS:
			switch(iWordSelect){
			case 0: 
			case 1: 
			case 2: 
				broadCastStr = BroadCastString( 23166+iWordSelect, strPlayer); 
				break;
			case 3: 
				if(bFlagTeamChange) broadCastStr = BroadCastString( 23169, strPlayer);
				else broadCastStr = BroadCastString( 23170, strPlayer);
				break;
			case 4: 
				broadCastStr = BroadCastString( 23171, strPlayer);
				break;
			case 5:
			default:
				broadCastStr = BroadCastString( 23172, strPlayer); 
				break;
			}
			break;
		}

		// 저장
		_lastIntention_kick = (Defines.EGSIM_VSM_KICK_INTENTION)KickIntention;
		_lastIntention_playerid = PlayerNum;
		_lastIntention_teamid = iTeamNum;

		// 출력 및 최신정보저장
		if(broadCastStr.Length == 0 || (broadCastStr.Length > 2 && _strLatestAnnMsg == broadCastStr)) ;
		else DrawBroadCast(iTeamNum, broadCastStr);
		_strLatestAnnMsg = broadCastStr;
	}

	private Color FindTextColor(int iTeamNum )
    {
        Color tColor;

        // White when MPGame.OppTeam returns AWAY for this team, gray otherwise.
        if ( MPGame.OppTeam(iTeamNum) == (int)Defines.eTEAM.AWAY)
        {
            tColor = new Color32( 255, 255, 255, 255 ); /// White
        }
        else
        {
            tColor = new Color32( 170, 173, 184, 255 ); /// Gray
        }

        return tColor;
    }
}
