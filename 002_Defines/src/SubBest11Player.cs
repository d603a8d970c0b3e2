/*
 * Shows one best-eleven player's team name and round text on two labels.
 */
using UnityEngine;

public class SubBest11Player : MonoBehaviour
{
	public T3DynamicFont _fontTeamName;
	public T3DynamicFont _fontRound;

	public	void	Set(string strTeamName, string strRound)
	{
		AMisc.SetTextDynamic(_fontTeamName, strTeamName );
		AMisc.SetTextDynamic( _fontRound, strRound );
	}
}
