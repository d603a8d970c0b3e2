using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Base of the schedule screens that show a fixture list as text lines: one line per match with
/// date, league, home/away, opponent and, once played, the score.
/// </summary>
public class SScheduleBase : GameScene
{
	protected static List<Defines.STSchedule>	_listSchedule	= new List<Defines.STSchedule>();

	public T3DynamicFont	_dfontTitle;
	public T3DynamicFont	_dfontSchedule;

	public static void DeDestroy()
	{
		_listSchedule.Clear();
	}

	protected void ShowSchedule(List<Defines.STSchedule> listSchedule)
	{
		_listSchedule.Clear();
		if (null != listSchedule)
			_listSchedule.AddRange(listSchedule);

		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < _listSchedule.Count; ++i)
			sb.AppendLine(GetScheduleText(_listSchedule[i]));
		AMisc.SetTextDynamic(_dfontSchedule, sb.ToString());
	}

	public static string GetScheduleText(Defines.STSchedule stSchedule)
	{
		string strDate = null == stSchedule.time ? string.Empty : stSchedule.time.GetDate(true).ToString("MM/dd HH:mm");
		string strScore = (Defines.E_RESULT.RESULT == stSchedule.eResult) ? string.Format("{0} : {1}", stSchedule.byGoal1, stSchedule.byGoal2) : "-";
		return string.Format("{0}  {1}  {2}  {3}  {4}", strDate, AMiscGame.GetLeagueName(stSchedule.eGameType, stSchedule.iGameLevel),
			Defines.E_HOMEAWAY.HOME == stSchedule.eHomeAway ? "H" : "A", stSchedule.strTeamName, strScore);
	}
}
