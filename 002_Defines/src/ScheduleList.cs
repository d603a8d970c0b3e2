/*
 * Fills one row of a match schedule list from a Defines.STSchedule record. SetScheduleList stores
 * the record and picks an alternating background. If the game or schedule id is zero it blanks the
 * row; otherwise it writes the date, league, opponent, emblem, score, result button, prediction,
 * lineup selector and reward icon. Goal, shootout and lineup values come from the fields ending in
 * 1 for a home game and from those ending in 2 otherwise. In the RESULT case, GameResult runs
 * after the score text is placed and may shift it to make room for the shootout line.
 */
using UnityEngine;
using System;

public class ScheduleList : MonoBehaviour 
{
	public exSprite _sprListBG;
    public T3DynamicFont _dfontDate;
	public T3DynamicFont _dfontLeague;
    public T3DynamicFont _dfontTeamName;
    public T3DynamicFont _dfontScore;
    public exSprite _sprEmblem;
	public exSprite _sprScore;
	public T3DynamicFont _dfontScoreFont;	
	public exSprite _sprReward;
	public exSprite _sprLineup;
    public exSprite _sprHomeAway;
	public T3BaseButton _btnResult;
	public T3DynamicFont _btnResultFont;
	
	/// <summary>
	/// Last record shown. In the RESULT, READY, PLAY and NONE cases the result button's _obj is set
	/// to this same record.
	/// </summary>
	public Defines.STSchedule _stSchedule;

    // PSO(승부차기)
    public GameObject _goPSO;
    public T3DynamicFont _fontGoalPso1;
    public T3DynamicFont _fontGoalPso2;

    public SelectLineUp _scrLineup;
    public exSprite _sprPredict;

	/// <summary>
	/// iPosition -1 keeps the current background. Other values alternate by parity: index 4 gives
	/// bg1 and index 5 gives bg2.
	/// </summary>
	public void SetScheduleList(Defines.STSchedule stSchedule, int iPosition)
	{
		_stSchedule = stSchedule;
		
		if(iPosition!=-1)
		{		
			if(iPosition%2==0)
			{
                AMisc.SetImage(_sprListBG, "Images/Schedule/schedule_list_bg1", false);
			}
			else
			{
				AMisc.SetImage(_sprListBG, "Images/Schedule/schedule_list_bg2", false);
			}
		}		
        // Becomes true only for a home user-friendly game. It is applied at the end for both
        // branches, so a blank row also hides the icon.
        bool bHomeAway = false;

		// A row counts as real only when both ids are nonzero; otherwise every widget is cleared
		// in the else branch.
		if(_stSchedule.iGameID!=0 && _stSchedule.iScheduleID!=0 )
		{
			DateTime time = _stSchedule.time.GetDate(true);
			// For example, 5 March at 14:30 is shown as "3/5 14:30".
			string strTime = time.ToString("M/d HH:mm");			
            AMisc.SetTextDynamic(_dfontDate, strTime);
            AMisc.SetTextDynamic(_dfontLeague, AMiscGame.GetLeagueName(_stSchedule.eGameType, _stSchedule.iGameLevel));

            // League games and user-friendly games enable the lineup selector. The RESULT and PLAY
            // cases below turn it off again, so it stays on only for the other result states.
            bool bLineUp = false;
		
            switch(_stSchedule.eGameType)
            {
                case Defines.E_GAMESTYPE.ROOKIELG:
                case Defines.E_GAMESTYPE.AMALG:
                case Defines.E_GAMESTYPE.PROLG:
                    bLineUp = true;
			        break;
                default:
			        // 친선경기
                    if (_stSchedule.eGameType == Defines.E_GAMESTYPE.USERFRIENDLY)
                    {
                        bLineUp = true;

                        // 홈&어웨이
                        if (_stSchedule.eHomeAway == Defines.E_HOMEAWAY.HOME)
                        {
                            bHomeAway = true;

                            // The league text set above is measured here, so it must be written
                            // first. The icon goes at x = 40 + width, so a 120-wide label puts it
                            // at 160.
                            int width = _dfontLeague.GetLineWidth();
                            _sprHomeAway.transform.localPosition = new Vector3(40 + width,
                                _sprHomeAway.transform.localPosition.y, _sprHomeAway.transform.localPosition.z);
                        }
                    }
			    break;
            }           

            AMisc.SetTextDynamic(_dfontTeamName, _stSchedule.strTeamName);

            // An emblem id of 12 becomes the name "emb12", which is loaded under the "emblem"
            // category.
            string strEmb = string.Format("emb{0}",_stSchedule.iEmblem);
            AMisc.SetImageByWeb(_sprEmblem.gameObject, strEmb, "emblem");

            // PSO
            _goPSO.SetActive(false);
            switch(_stSchedule.eResult)
            {
                case Defines.E_RESULT.RESULT:
                    int iGoal1 = 0;
			        int iGoal2 = 0;
                    int iGoalPS1 = 0;
                    int iGoalPS2 = 0;
			        // Swaps values so the order follows eHomeAway. With byGoal1 2 and byGoal2 1,
			        // an away game shows "1:2".
			        if(_stSchedule.eHomeAway== Defines.E_HOMEAWAY.HOME)
			        {
				        iGoal1 = _stSchedule.byGoal1;
				        iGoal2 = _stSchedule.byGoal2;
                        iGoalPS1 = _stSchedule.byGoalPS1;
                        iGoalPS2 = _stSchedule.byGoalPS2;
			        }
			        else
			        {
				        iGoal1 = _stSchedule.byGoal2;
				        iGoal2 = _stSchedule.byGoal1;
                        iGoalPS1 = _stSchedule.byGoalPS2;
                        iGoalPS2 = _stSchedule.byGoalPS1;
			        }
			
			        Defines.E_MATCH_RESULT eMatchResult = _stSchedule.GetMatchResult();
			        // 폰트 위치 컨트롤
			        _dfontScore.transform.localPosition = new Vector3(_dfontScore.transform.localPosition.x
                        , -3.0f, _dfontScore.transform.localPosition.z);
                    AMisc.SetTextDynamic(_dfontScore, string.Format("{0}:{1}", iGoal1, iGoal2));
                    GameResult(eMatchResult, iGoalPS1, iGoalPS2);

                    // 경기가 끝난 경우에는 라인업 체크는 하지 않는다.
                    if (bLineUp)
                    {
                        bLineUp = false;
                    }

			        _btnResult.SetImage("Images/Schedule/schedule_lang_type_result_n"
				        , "Images/Schedule/schedule_lang_type_result_p", string.Empty);
			        _btnResult._obj = _stSchedule;
                    AMiscGame.SetGameText(_btnResultFont, 504);
                    break;
                case Defines.E_RESULT.READY:
                    AMisc.SetTextDynamic(_dfontScore, string.Empty);
                    AMisc.SetTextDynamic(_dfontScoreFont, string.Empty);
                    // Unplayed games clear both score texts and set the result sprite to the
                    // transparent texture.
                    AMisc.SetImage(_sprScore, AMiscGame._texTrans, false);
			
			        _btnResult.SetImage("Images/Schedule/schedule_lang_type_ready_n"
				        , "Images/Schedule/schedule_lang_type_ready_p", string.Empty);
			        _btnResult._obj = _stSchedule;
                    AMiscGame.SetGameText(_btnResultFont, 503);
                    break;
                case Defines.E_RESULT.PLAY:
                    AMisc.SetTextDynamic(_dfontScore, string.Empty);
                    AMisc.SetTextDynamic(_dfontScoreFont, string.Empty);
                    AMisc.SetImage(_sprScore, AMiscGame._texTrans, false);
			
			        _btnResult.SetImage("Images/Schedule/schedule_lang_type_play_n"
				        , "Images/Schedule/schedule_lang_type_play_p", string.Empty);
			        _btnResult._obj = _stSchedule;
                    AMiscGame.SetGameText(_btnResultFont, 502);

                    // 경기가 끝나지 않은 경우에는 라인업 체크는 하지 않는다.
                    if (bLineUp)
                    { 
                        bLineUp = false;
                    }
                    break;
                case Defines.E_RESULT.NONE:
                    AMisc.SetTextDynamic(_dfontScore, string.Empty);
                    AMisc.SetTextDynamic(_dfontScoreFont, string.Empty);
                    AMisc.SetImage(_sprScore, AMiscGame._texTrans, false);
				    _btnResult.SetImage("Images/Schedule/schedule_lang_type_info_n"
					    , "Images/Schedule/schedule_lang_type_info_p", string.Empty);
				    _btnResult._obj = _stSchedule;
                    AMiscGame.SetGameText(_btnResultFont, 501);
                    break;
                default:
				break;
			}

            // A WIN, DRAW or LOSE prediction shows the predict sprite. It moves the button label
            // to x 28 and replaces the label text set above with id 1066 minus the enum's integer
            // value. Any other value hides the sprite and centres the label at x 0.
            switch (_stSchedule.ePredict)
            {
                case Defines.E_MATCH_RESULT.LOSE:
                case Defines.E_MATCH_RESULT.DRAW:
                case Defines.E_MATCH_RESULT.WIN:
                    _sprPredict.enabled = true;
                    _btnResultFont.transform.localPosition = new Vector3(28.0f, -4.0f, -1.0f);
                    AMiscGame.SetGameText(_btnResultFont, 1066 - (int)_stSchedule.ePredict);
                    break;
                default:
                    _sprPredict.enabled = false;
                    _btnResultFont.transform.localPosition = new Vector3(0.0f, -4.0f, -1.0f);
                    break;
            }

            AMisc.SetVisibleGo(_btnResult.gameObject, true);
            _scrLineup.gameObject.SetActive(bLineUp);

            // The lineup index is read from the same side as the goals. It is applied even when
            // the selector is hidden.
            byte byLineUp = 0;
            if (_stSchedule.eHomeAway == Defines.E_HOMEAWAY.HOME)
            {
                byLineUp = _stSchedule.byLineUp1;
            }
            else
            {
                byLineUp = _stSchedule.byLineUp2;
            }

            _scrLineup.SetCheck((int)byLineUp);
            // The image name is one-based, so lineup 0 loads squad_lineup_1s.
            AMisc.SetImage(_sprLineup, string.Format("Images/Squad/squad_lineup_{0}s", byLineUp + 1), false);

            // visible 체크(아이콘)
            if (_stSchedule.iGameID != 0 && 
                _stSchedule.iScheduleID != 0 &&
                _stSchedule.eReward == Defines.E_COMPETITION_REWARD.NONE
                )
            {
                AMisc.SetImage(_sprReward, "Images/Schedule/schedule_reward", false);
            }
            else
            {
                AMisc.SetImage(_sprReward, AMiscGame._texTrans, false);
            }
		}
		else
		{
            // Empty slot: text, emblem, score and reward images are blanked, and the result button
            // and lineup selector are hidden.
            AMisc.SetTextDynamic(_dfontDate, string.Empty);
            AMisc.SetTextDynamic(_dfontLeague, string.Empty);
            AMisc.SetTextDynamic(_dfontTeamName, string.Empty);
            AMisc.SetTextDynamic(_dfontScore, string.Empty);
            AMisc.SetTextDynamic(_dfontScoreFont, string.Empty);

            AMisc.SetImage(_sprEmblem, AMiscGame._texTrans, false);
            AMisc.SetImage(_sprScore, AMiscGame._texTrans, false);
            AMisc.SetImage(_sprReward, AMiscGame._texTrans, false);
            AMisc.SetVisibleGo(_btnResult.gameObject, false);

            // PSO
            _goPSO.SetActive(false);

            _scrLineup.gameObject.SetActive(false);
		}

        // Runs after either branch, so the home icon always matches the current record.
        _sprHomeAway.gameObject.SetActive(bHomeAway);
	}	

	/// <summary>
	/// Sets the result sprite and text for WIN (505), DRAW (506) or LOSE (507); any other value
	/// leaves both unchanged. Goals are passed in the already swapped order.
	/// </summary>
	public void GameResult(Defines.E_MATCH_RESULT eMatchResult, int iGoalPS1, int iGoalPS2)
	{		
		switch(eMatchResult)
		{
			case Defines.E_MATCH_RESULT.WIN:
                AMisc.SetImage(_sprScore, "Images/Schedule/schedule_lang_result_win", false);
                AMiscGame.SetGameText(_dfontScoreFont, 505);
				break;
			case Defines.E_MATCH_RESULT.DRAW:
                AMisc.SetImage(_sprScore, "Images/Schedule/schedule_lang_result_draw", false);
                AMiscGame.SetGameText(_dfontScoreFont, 506);
                // A shootout is shown only when the two shootout totals sum above zero. For
                // example, 4 and 3 give 7, so the group is shown; 0 and 0 leave it hidden.
                if (0 < iGoalPS1 + iGoalPS2)
                {
                    _goPSO.SetActive(true);
                    AMisc.SetTextDynamic(_fontGoalPso1, iGoalPS1.ToString());
                    AMisc.SetTextDynamic(_fontGoalPso2, iGoalPS2.ToString());

                    // Raises the score to y 5 so it sits above the shootout numbers. The z value
                    // is taken from the score sprite rather than the text.
                    _dfontScore.transform.localPosition = new Vector3(_dfontScore.transform.localPosition.x, 5f, _sprScore.transform.localPosition.z);
                }
				break;
			case Defines.E_MATCH_RESULT.LOSE:
                AMisc.SetImage(_sprScore, "Images/Schedule/schedule_lang_result_lose", false);
                AMiscGame.SetGameText(_dfontScoreFont, 507);
				break;
		}
    }	
}
