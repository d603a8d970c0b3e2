/*
 * Holds one player's slot on either side of a match: an index offset by side and home/away status,
 * goal, assist and health counts, substitution markers, and an optional scene object that receives
 * time, index and info updates.
 */
using UnityEngine;

public class PlayerManager
{
    public int iIdx;
	public GOPlayer goPlayer;
	public Defines.STPlayer stPlayer;
	public bool bMy;
	public bool bInField;
	
	public int iGoal;
	public int iAssist;
	public int iHealth;
    
    public int iChangeIdx;
    public string strChangeTime;

    public enum INOUT
	{
		NONE = 0,
		IN,
		OUT,
	}
	public INOUT eChangeIn;

	public PlayerManager(bool bMy, int iIdx)
	{
		this.bMy = bMy;
		SetIdx(iIdx);

        // Uses the raw constructor argument, not the offset iIdx: an argument of 3 gives 300, and
        // anything above 10 gives 10000.
        if (10 >= iIdx)
        {
            iChangeIdx = iIdx * 100;
        }
        else
        {
            iChangeIdx = 10000;
        }
	}

	public void UpdateTime()
	{
		if (!bInField)
			return;

		if (goPlayer == null)
		{
			Debug.Log(iIdx);
			return;
		}
		goPlayer.UpdateTime(iIdx);
	}

    public void UpdateIDX()
    {
        if (goPlayer == null)
            return;

        goPlayer.UpdateIDX(iIdx);
    }

	public void SetPlayer(Defines.STPlayer stPlayer)
	{
		this.stPlayer = stPlayer;
        this.iHealth = stPlayer.iHealth;
		
		if (goPlayer != null)
		{
            goPlayer.SetInfo(stPlayer);
            goPlayer.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
		}
	}

	public void SetIdx(int iIdx)
	{
        if (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
        {
            if (bMy)
            {
                this.iIdx = 19 + iIdx;
            }
            else
            {
                this.iIdx = 1 + iIdx;
            }
        }
        else
        {
            if (bMy)
            {
                this.iIdx = 1 + iIdx;
            }
            else
            {
                this.iIdx = 19 + iIdx;
            }
        }
	}
}
