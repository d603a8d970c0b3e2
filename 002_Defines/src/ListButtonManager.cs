/*
 * Drives a three-tab league list: touch-down checks the pressed button, reads the tab index from
 * the last character of its name, and asks the parent SGlobalLeague to show the rank text and
 * reward texture for that tab. While CanMove is set from outside, ScrollMove shifts every cell by
 * the pointer's vertical delta. ListTouchUp turns the last delta into remainSpeed and ends the
 * drag, and Update eases that speed toward zero each frame. The cells snap to targetPos once they
 * pass the top or bottom bound captured in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using Defines;

public class ListButtonManager : MonoBehaviour {

    /// <summary>
    /// Cells in child hierarchy order, with index 0 as the top cell; setInitRestrictPosition reads
    /// index 2, so at least three are needed.
    /// </summary>
    CellList[] inventoryList;
    T3SpriteButton[] buttonList;

    /// <summary>
    /// World-space vertical spacing between the first two cells, applied as a local offset in
    /// goSetStartPosition and goSetLastPosition.
    /// </summary>
    float cellDistance;
    float accSpeed = 1f;
    /// <summary>
    /// Snap destination for each cell, filled by goSetStartPosition or goSetLastPosition.
    /// </summary>
    Vector3[] targetPos;
    Transform clickTransform;

    /// <summary>
    /// Pointer position at the previous ScrollMove or touch-down; each drag delta is measured from
    /// it.
    /// </summary>
    Vector2 lastClickPos;
    Vector2 firstClickPos;
    float gap;
    /// <summary>
    /// Per-frame offset handed to LocalPositionMinusY; its sign picks the branch in
    /// smoothUpAndDown.
    /// </summary>
    float remainSpeed;

    /// <summary>
    /// Gates dragging and the fling; ListTouchUp clears it, so CanMove must be set again before the
    /// next drag.
    /// </summary>
    bool canMove;
    /// <summary>
    /// True selects the branch for negative remainSpeed, false the one for positive.
    /// </summary>
    bool upandDown;
    /// <summary>
    /// While true, Update keeps easing or snapping the cells.
    /// </summary>
    bool anyMove;

    /// <summary>
    /// Local positions of the first and third cells at Awake, used as the top and bottom bounds.
    /// </summary>
    Vector3 startRestrictPos;
    Vector3 lastRestrictPos;

    SGlobalLeague leagueController;

    Texture2D regularReward;
    Texture2D systemReward;
    Texture2D weeklyReward;

    int checkListNumber;
    /// <summary>
    /// Tab index parsed in ListTouchDown, always a single digit 0 to 9.
    /// </summary>
    public int CheckListNumber
    {
        get { return checkListNumber; }
    }

	public bool CanMove
	{
		get
		{
			return this.canMove;
		}
		set
		{
			this.canMove = value;
		}
	}

    /// <summary>
    /// An index outside inventoryList throws IndexOutOfRangeException.
    /// </summary>
    public void SetListLabelText(int listIndex, string barText)
    {
        CellList currentList = inventoryList[listIndex];
        currentList.SetTextLabel(barText);
    }

    /// <summary>
    /// Acts only while no drag is enabled. Index must be a valid button index, and values other
    /// than 0 to 2 only change the checked state.
    /// </summary>
    public void SelectListBoxIndex(int Index)
    {
        if (!canMove)
        {
            anyMove = false;   
            for(int i = 0; i< buttonList.Length; i++)
            {
                buttonList[i].SetChecked(false);
            }

            buttonList[Index].SetChecked(true);

            // Clearing the speed, together with anyMove, stops any easing still running.
            remainSpeed = 0f;
            switch(Index)
            {
                case 0:
                    leagueController.RequestRegularRankInfo();
                    if(regularReward == null)
                        regularReward = Resources.Load("Images/League/LeagueReward") as Texture2D;
                    leagueController.SetRewordTexture(regularReward);
                    break;
                case 1:
                    leagueController.ShowMyRankSelectedListBox("-");
                    if(systemReward == null)
                        systemReward = Resources.Load("Images/League/SysCupReward") as Texture2D;
                    break;
                case 2:
                    leagueController.RequestWeeklyRankInfo();
                    if(weeklyReward == null)
                        weeklyReward = Resources.Load("Images/League/RankingReward") as Texture2D;
                    break;
            }
        }
    }

    /// <summary>
    /// Records the drag start only when dragging is off, but it always re-checks the buttons,
    /// refreshes the tab panel and returns the parsed index.
    /// </summary>
    public int ListTouchDown(T3BaseButton button, Vector2 hitpos)
    {
        {
            if (!canMove)
            {
                anyMove = false;

                firstClickPos = hitpos;
                remainSpeed = 0f;
            }
            for (int i = 0; i < buttonList.Length; i++)
            {
                buttonList[i].SetChecked(false);
            }
            button.SetChecked(true);
            string name = button.gameObject.name;
            // A button named "Tab2" gives '2', so the index is 2. A non-digit final character
            // makes int.Parse throw FormatException.
            char z = name[name.Length - 1];
            checkListNumber = int.Parse(new string(z, 1));


            switch (checkListNumber)
            {
                case 0:
                    leagueController.ShowMyRankSelectedListBox(calculateLeagueRank());
                    if (regularReward == null)
                        regularReward = Resources.Load("Images/League/regularReward") as Texture2D;
                    leagueController.SetRewordTexture(regularReward);
                    break;
                case 1:
                    leagueController.ShowMyRankSelectedListBox("-");
                    if (systemReward == null)
                        systemReward = Resources.Load("Images/League/SysCupReward") as Texture2D;
                    leagueController.SetRewordTexture(systemReward);
                    break;
                case 2:
                    leagueController.RequestWeeklyRankInfo();
                    if (weeklyReward == null)
                        weeklyReward = Resources.Load("Images/League/RankingReward") as Texture2D;
                    leagueController.SetRewordTexture(weeklyReward);
                    break;
            }

            clickTransform = button.transform;
            // Seeds the previous point so the first ScrollMove delta starts from the touch.
            lastClickPos = hitpos;
        }
        return checkListNumber;
    }

    /// <summary>
    /// Refreshes the panel for the current tab again, then converts a drag into a fling only if
    /// dragging was enabled.
    /// </summary>
    public void ListTouchUp(Vector2 hitpos)
    {
        switch (checkListNumber)
        {
            case 0:
                leagueController.ShowMyRankSelectedListBox(calculateLeagueRank());
                if (regularReward == null)
                    regularReward = Resources.Load("Images/League/regularReward") as Texture2D;
                leagueController.SetRewordTexture(regularReward);
                break;
            case 1:
                leagueController.ShowMyRankSelectedListBox("-");
                if (systemReward == null)
                    systemReward = Resources.Load("Images/League/SysCupReward") as Texture2D;
                leagueController.SetRewordTexture(systemReward);
                break;
            case 2:
                leagueController.RequestWeeklyRankInfo();
                if (weeklyReward == null)
                    weeklyReward = Resources.Load("Images/League/RankingReward") as Texture2D;
                leagueController.SetRewordTexture(weeklyReward);
                break;
        }

        {
            if (!canMove)
            {
                return;
            }
            canMove = false;

            // The last ScrollMove left lastClickPos equal to the previous point. For example, 300
            // minus 290 gives 10, which is positive, so upandDown becomes false.
            remainSpeed = lastClickPos.y - hitpos.y;

            // A release at the exact touch-down point starts no easing here.
            if (firstClickPos == hitpos)
            {
            }
            else
            {
                anyMove = true;
                // A zero speed means the pointer stopped before release. If restrictOver finds the
                // list past a bound, it has already set targetPos, and the next Update snaps there
                // because the speed is 0.
                if (remainSpeed == 0f)
                {
                    if (restrictOver())
                    {
                        if (firstClickPos.y - hitpos.y < 0f)
                        {
                            upandDown = false;
                        }
                        else
                        {
                            upandDown = true;
                        }
                    }
                    else
                    {
                        anyMove = false;
                    }
                }
                else
                {
                    if (0f > remainSpeed)
                        upandDown = true;
                    else
                        upandDown = false;
                }
            }
        }
    }

    /// <summary>
    /// A move from y 300 to 280 gives a gap of 20, which listMove applies to every cell.
    /// </summary>
    public void ScrollMove(Vector2 hitpos)
    {
        if (canMove)
        {
            gap = lastClickPos.y - hitpos.y;
            listMove(gap);
            lastClickPos = hitpos;
        }
    }

	/// <summary>
	/// Components and bounds must be read first, because goSetStartPosition needs targetPos,
	/// startRestrictPos and cellDistance.
	/// </summary>
	void Awake()
	{
        GetChildControlComponents();
        goSetStartPosition();
        findMotherController();
    }

    void Start()
    {
        // Repeats the parent lookup after all Awake calls have run.
        findMotherController();
    }

	void Update()
	{
        smoothUpAndDown();
    } // Update

    private void GetChildControlComponents()
    {
        inventoryList = GetComponentsInChildren<CellList>();
        buttonList = GetComponentsInChildren<T3SpriteButton>();

        // With fewer than two cells, cellDistance stays 0 and all targets coincide.
        if (inventoryList.Length > 1)
        {
            cellDistance = Mathf.Abs(inventoryList[0].transform.position.y - inventoryList[1].transform.position.y);
        }
        targetPos = new Vector3[inventoryList.Length];

        setInitRestrictPosition();
    }

    private void findMotherController()
    {
        // GetComponentInParent also checks this object. If none is found, it returns null and
        // later league calls throw NullReferenceException.
        leagueController = this.transform.GetComponentInParent<SGlobalLeague>();
    }

    private void findShortDistance()
    {
    }

    /// <summary>
    /// Finds the table entry whose team name matches the player's own. Rank 7 gives "7"; rank 100,
    /// no match or a null table gives "-".
    /// </summary>
    private string calculateLeagueRank()
    {
        List<STLeagueTable> list = SharedData.listLeagueTable;

        if( null != list )
        {
            STLeagueTable myTeamInfo = list.Find(element => (0 == element.strTeamName.CompareTo(SharedData.stTeamInfo.strTeamName)));

            if( null != myTeamInfo )
            {
                if (myTeamInfo.iRank == 100)
                    return "-";
                return myTeamInfo.iRank.ToString();
            }
            return "-";
        }
        return "-";
    } // calculateLeagueRank

    void setInitRestrictPosition()
    {
        startRestrictPos = inventoryList[0].transform.localPosition;
        lastRestrictPos = inventoryList[2].transform.localPosition;
    }



    //목적지 설정
    void goSetStartPosition()
    {
        for (int i = 0; i < targetPos.Length; i++)
        {
            targetPos[i] = startRestrictPos;
            targetPos[i].y -= cellDistance * i;
        }
    }

    /// <summary>
    /// Puts the last cell on the bottom bound and the others above it; a bottom y of -200 with
    /// three cells gives 0, -100 and -200.
    /// </summary>
    void goSetLastPosition()
    {
        float lastIndex = targetPos.Length - 1; 
        for (int i = 0; i < targetPos.Length; i++)
        {
            targetPos[i] = lastRestrictPos;
            targetPos[i].y += cellDistance * (lastIndex - i);
        }
    }

    void listMove(float moveValue)
    {
        if (canMove)
        {
            for (int i = 0; i < inventoryList.Length; i++)
            {
                inventoryList[i].transform.LocalPositionMinusY(moveValue);
            }
        }
    }

    /// <summary>
    /// Checks the top first: a first cell at y -10 against a bound of 0 returns true after setting
    /// start targets. Otherwise a last cell above its bound sets last targets. The only side effect
    /// is on targetPos.
    /// </summary>
    bool restrictOver()
    {
        float topDistance =  
              inventoryList[0].transform.localPosition.y 
            - startRestrictPos.y;
        float bottomDistance =
              inventoryList[inventoryList.Length - 1].transform.localPosition.y 
            - lastRestrictPos.y;

        if (topDistance < 0f)
        {
            goSetStartPosition();
            return true;
        }
        else if (bottomDistance > 0f)
        {
            goSetLastPosition();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Lerp with t 0.1 keeps 90% of the speed each frame, so -20 becomes -18, then -16.2, and so
    /// on. Easing stops without snapping once the magnitude falls to 0.1 or less, and snaps to
    /// targetPos when a bound is crossed.
    /// </summary>
    void smoothUpAndDown()
    {
        if (anyMove)
        {
            if (upandDown)
            {
                // An exact zero comes from ListTouchUp after restrictOver set the targets, so the
                // cells jump straight there.
                if (remainSpeed == 0f)
                {
                    for (int i = 0; i < inventoryList.Length; i++)
                    {
                        inventoryList[i].transform.localPosition =  targetPos[i];
                    }
                    anyMove = false;
                }
                else if (remainSpeed < -0.1f)
                {                
                    if (!restrictOver())
                    {
                        remainSpeed = Mathf.Lerp(remainSpeed, 0f, 0.1f);
                        for (int i = 0; i < inventoryList.Length; i++)
                        {
                            inventoryList[i].transform.LocalPositionMinusY(remainSpeed);
                        }
                    }
                    else
                    {
                        remainSpeed = 0f;
                        anyMove = false;
                        for (int i = 0; i < inventoryList.Length; i++)
                        {
                            inventoryList[i].transform.localPosition = targetPos[i];
                        }                        
                    }
                }
                else
                {
                    // The speed is small or has the sign of the other branch, so the cells stay
                    // where they are.
                    remainSpeed = 0f;
                    anyMove = false;
                }

            }

            else
            {
                if (remainSpeed == 0f)
                {
                    for (int i = 0; i < inventoryList.Length; i++)
                    {
                        inventoryList[i].transform.localPosition = targetPos[i];
                    }
                    anyMove = false;
                }
                else if (remainSpeed > 0.1f)
                {
                    if (!restrictOver())
                    {
                        remainSpeed = Mathf.Lerp(remainSpeed, 0f, 0.1f);
                        for (int i = 0; i < inventoryList.Length; i++)
                        {
                            inventoryList[i].transform.LocalPositionMinusY(remainSpeed);
                        }
                    }
                    else
                    {
                        remainSpeed = 0f;
                        anyMove = false;
                        for (int i = 0; i < inventoryList.Length; i++)
                        {
                            inventoryList[i].transform.localPosition = targetPos[i];
                        }
                    }
                }
                else
                {
                    remainSpeed = 0f;
                    anyMove = false;
                }
            }
        }
    }
}
