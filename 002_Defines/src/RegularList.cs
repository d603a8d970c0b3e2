/*
 * Fills one row of the league table from a Defines.STLeagueTable and animates its promotion or
 * relegation arrow. SetRegularList picks the background by rank parity, writes the rank and
 * statistics, loads the emblem from the web and decides whether the arrow shows and which way it
 * bobs. Update then moves the arrow each frame while _bUpDown is set. SetSelectType swaps the
 * highlight sprite separately from the row data, so a caller sets the data first and then the
 * highlight.
 */
using UnityEngine;

public class RegularList : MonoBehaviour 
{
	// Components : Outlet
	public exSprite		_sprListBG;
	public exSprite		_sprSelect;
	public T3DynamicFont	_dfontRank;
	public exSprite		_sprEmblem;
	public exSprite		_sprUpDown;
	public T3DynamicFont	_dfontTeamName;
	public T3DynamicFont	_dfontGame;
	public T3DynamicFont	_dfontWin;
	public T3DynamicFont	_dfontDraw;
	public T3DynamicFont	_dfontLose;
	public T3DynamicFont	_dfontGoal;
	public T3DynamicFont	_dfontConc;
	public T3DynamicFont 	_dfontGD;	
	public T3DynamicFont	_dfontPTS;
	
	/// <summary>
	/// Kept so a touch handler that holds this row can read back the entry it shows.
	/// </summary>
	public Defines.STLeagueTable	_stLeagueTable = null;

	// Get & Set
	bool				_bUpDown = false;
	float				_fTimeTick = 0.0f;
	/// <summary>
	/// Base height of the bob: 2 for the up arrow and -2 for the down arrow.
	/// </summary>
	float				_fUpDownYFix = 0.0f;
	
    void Update()
	{
		if(_bUpDown == true)
		{
			_fTimeTick += Time.deltaTime;
			// With the up arrow (fix 2) the height swings between 2 and 6 around 4. With the down
			// arrow (fix -2) it swings between -2 and 2. The factor 6 gives one full swing about
			// every 1.05 seconds.
			float fTickY = _fUpDownYFix+2.0f + (2.0f*Mathf.Sin(_fTimeTick*6.0f));
			_sprUpDown.transform.localPosition = new Vector3(_sprUpDown.transform.localPosition.x, fTickY, _sprUpDown.transform.localPosition.z);
		}
	}
	
	public void SetRegularList(Defines.STLeagueTable stLeagueTable)
	{
		_stLeagueTable = stLeagueTable;
		
		// Restarting the tick and the height makes a refilled row start its bob from the same
		// point.
		_fTimeTick = 0.0f;
		_sprUpDown.transform.localPosition = new Vector3(_sprUpDown.transform.localPosition.x, 3, _sprUpDown.transform.localPosition.z);
		
		// Even ranks get one background and odd ranks the other, so adjacent rows alternate.
		if(stLeagueTable.iRank%2 == 0)
		{
			AMisc.SetImage(_sprListBG, "Images/Regular/regular_list_bg1");
		}
		else
		{
			AMisc.SetImage(_sprListBG, "Images/Regular/regular_list_bg2");
		}
		
		// A rank of zero or less takes the else branch, which blanks every text, clears the emblem
		// and stops the arrow.
		if(0 < stLeagueTable.iRank)
		{
			// Rank 100 shows a dash and no arrow, but the emblem and statistics below are still
			// written.
			if(stLeagueTable.iRank == 100)
			{
				// Rank
				AMisc.SetTextDynamic(_dfontRank, "-");
				
				// UpDown
				AMisc.SetImage(_sprUpDown, AMiscGame._texTrans);
				_bUpDown = false;
			}
			else
			{
				// Rank
				AMisc.SetTextDynamic(_dfontRank, stLeagueTable.iRank.ToString());
							
				// UpDown
				if(0 < stLeagueTable.iUpDown)
				{
					// In PROLG at game level 1, no up arrow is shown even for entries marked up.
					if(SharedData.stTeamInfo.eGameType == Defines.E_GAMESTYPE.PROLG && SharedData.stTeamInfo.iGameLevel == 1)
					{
					    AMisc.SetImage(_sprUpDown, AMiscGame._texTrans);
						_bUpDown = false;
					}
					else
					{
					    AMisc.SetImage(_sprUpDown, "Images/Regular/regular_list_up");
						_bUpDown = true;
						_fUpDownYFix = 2.0f;
					}
				}
				else if(0 > stLeagueTable.iUpDown)
				{
					// In ROOKIELG, no down arrow is shown even for entries marked down.
					if(SharedData.stTeamInfo.eGameType == Defines.E_GAMESTYPE.ROOKIELG)
					{
						AMisc.SetImage(_sprUpDown, AMiscGame._texTrans);
						_bUpDown = false;
					}
					else
					{
					    AMisc.SetImage(_sprUpDown, "Images/Regular/regular_list_down");
						_bUpDown = true;
						_fUpDownYFix = -2.0f;
					}
				}
				else
				{
				    AMisc.SetImage(_sprUpDown, AMiscGame._texTrans);
					_bUpDown = false;
				}
			}
					
			// Emblem
			AMisc.SetImageByWeb(_sprEmblem.gameObject, string.Format("emb{0}", stLeagueTable.iEmblem), "emblem");
			
			AMisc.SetTextDynamic(_dfontTeamName, stLeagueTable.strTeamName);
			AMisc.SetTextDynamic(_dfontGame, stLeagueTable.sGames.ToString());
			AMisc.SetTextDynamic(_dfontWin, stLeagueTable.sWin.ToString());
			AMisc.SetTextDynamic(_dfontDraw,stLeagueTable.sDraw.ToString());
			AMisc.SetTextDynamic(_dfontLose, stLeagueTable.sLose.ToString());
			AMisc.SetTextDynamic(_dfontGoal, stLeagueTable.sGoals.ToString());
			AMisc.SetTextDynamic(_dfontConc, stLeagueTable.sConc.ToString());
			AMisc.SetTextDynamic(_dfontGD, stLeagueTable.sGD.ToString());		
			AMisc.SetTextDynamic(_dfontPTS, stLeagueTable.sPts.ToString());
		}
		else
		{
			AMisc.SetTextDynamic(_dfontRank, string.Empty);
			AMisc.SetImage(_sprEmblem, AMiscGame._texTrans);
			AMisc.SetImage(_sprUpDown, AMiscGame._texTrans);
			_bUpDown = false;
					
			AMisc.SetTextDynamic(_dfontTeamName, string.Empty);
			AMisc.SetTextDynamic(_dfontGame, string.Empty);
			AMisc.SetTextDynamic(_dfontWin, string.Empty);
			AMisc.SetTextDynamic(_dfontDraw,string.Empty);
			AMisc.SetTextDynamic(_dfontLose, string.Empty);
			AMisc.SetTextDynamic(_dfontGoal, string.Empty);
			AMisc.SetTextDynamic(_dfontConc, string.Empty);
			AMisc.SetTextDynamic(_dfontGD, string.Empty);		
			AMisc.SetTextDynamic(_dfontPTS, string.Empty);
		}
	}	
	
	/// <summary>
	/// 1 and 2 choose the two highlight images. Any other value, including the 0 the adapter passes
	/// for other teams, makes the highlight transparent.
	/// </summary>
	public void SetSelectType(int iSelectType)
	{
		switch(iSelectType)
		{
		case 1:
			AMisc.SetImage(_sprSelect, "Images/Regular/regular_list_select1");
			break;
		case 2:
			AMisc.SetImage(_sprSelect, "Images/Regular/regular_list_select2");
			break;
		default:
			AMisc.SetImage(_sprSelect, AMiscGame._texTrans);
			break;
		}
	}
}
