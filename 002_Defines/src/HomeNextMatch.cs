/*
 * Shows the next-match panel. SetNextMatch picks a schedule entry, fills in the emblem, team,
 * league and date, or a placeholder text if none is found, then slides the panel in. Update
 * switches the panel sprite between two textures every half second.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class HomeNextMatch : MonoBehaviour 
{
	public GameObject				_goHomeNextMatch;

	public exSprite					_sprEmblem;
	public T3DynamicFont			_dfontTeamName;
	public T3DynamicFont			_dfontLeague;
	public T3DynamicFont			_dfontSeason;

	public exSprite					_sprNextMatch;
	public Defines.STSchedule		_stSchedule;

	Texture2D						_texNextMatch1;
	Texture2D						_texNextMatch2;

	/// <summary>
	/// Tells which texture the next swap shows; SetNextMatch resets it along with the timer.
	/// </summary>
	bool							_bNextMatch1 = true;
	float							_fTimeTick;

	void Update()
	{
		_fTimeTick += Time.deltaTime;
		if (0.5f <= _fTimeTick)
		{
			// Subtracting the interval, not zeroing the timer, carries over extra time: 0.6
			// seconds swaps once and leaves 0.1.
			_fTimeTick -= 0.5f;
			if (_bNextMatch1 == true)
				_sprNextMatch.renderer.material.mainTexture = _texNextMatch1;
			else
				_sprNextMatch.renderer.material.mainTexture = _texNextMatch2;
			_sprNextMatch.Commit();
			_bNextMatch1 = !_bNextMatch1;
		}
	}

	public void MoveIn(float fDelay, float fTime)
	{
		// Slides the panel to local x -350 after fDelay, over fTime.
		iTween.MoveTo(_goHomeNextMatch,
					  iTween.Hash("x", -350.0f,
									"islocal" , true,
									"easeType", iTween.EaseType.easeOutExpo,
									"delay"   , fDelay,
									"time"    , fTime)
					 );
	}

	public void SetNextMatch(List<Defines.STSchedule> listSchedule, float fDelay, float fTime)
	{
		_stSchedule = null;
		if (0 < listSchedule.Count())
		{
			// Searches from the end, so the last READY or PLAY entry wins.
			for (int i = listSchedule.Count - 1; 0 <= i; --i)
			{
				if (listSchedule[i].eResult == Defines.E_RESULT.READY || listSchedule[i].eResult == Defines.E_RESULT.PLAY)
				{
					_stSchedule = listSchedule[i];
					break;
				}
			}

			if (_stSchedule == null)
			{
				// Fallback scan from the front for a READY entry whose game and schedule IDs are
				// both nonzero.
				for (int i = 0; i < listSchedule.Count; ++i)
				{
					if (0 != listSchedule[i].iGameID && 0 != listSchedule[i].iScheduleID && Defines.E_RESULT.READY == listSchedule[i].eResult)
					{
						_stSchedule = listSchedule[i];
						break;
					}
				}
			}
		}

		if (_stSchedule != null)
		{
			AMisc.SetImageByWeb(_sprEmblem.gameObject, string.Format("emb{0}", _stSchedule.iEmblem), "emblem");
			// The team name sits at x -50 next to an emblem and moves to -110 when no emblem is
			// shown.
			_dfontTeamName.transform.localPosition	= new Vector3(-50.0f, _dfontTeamName.transform.localPosition.y, _dfontTeamName.transform.localPosition.z);
			string strName																= _stSchedule.strTeamName;
			AMisc.SetTextDynamic(_dfontTeamName, strName);
			AMisc.SetTextDynamic(_dfontLeague, AMiscGame.GetLeagueName(_stSchedule.eGameType, _stSchedule.iGameLevel));
			AMisc.SetTextDynamic(_dfontSeason, _stSchedule.time.GetDate(true).ToString("MM/dd HH:mm"));
			_texNextMatch1	= (Texture2D)Resources.Load("Images/Home/home_nextmatch_1");
			// Both textures are the same asset here, so the Update swap shows no change.
			_texNextMatch2	= _texNextMatch1;
			_bNextMatch1		= true;
			_fTimeTick			= 0.0f;
			MoveIn(fDelay, fTime);
		}
		else
		{
			
			// No match: transparent emblem, Lua string SHOME 1 as the name, empty league and date.
			AMisc.SetImage(_sprEmblem, AMiscGame._texTrans);
			_dfontTeamName.transform.localPosition		= new Vector3(-110.0f, _dfontTeamName.transform.localPosition.y, _dfontTeamName.transform.localPosition.z);
			AMisc.SetTextDynamic(_dfontTeamName, StringData.GetStringFromGameText(T3Lua.GetString("SHOME", 1)));
			AMisc.SetTextDynamic(_dfontLeague, string.Empty);
			AMisc.SetTextDynamic(_dfontSeason, string.Empty);
			_texNextMatch1	= (Texture2D)Resources.Load("Images/Common/transparence");
			_texNextMatch2	= (Texture2D)Resources.Load("Images/Common/transparence");
			_bNextMatch1		= true;
			_fTimeTick			= 0.0f;
			MoveIn(fDelay, fTime);
		}
	}
}
