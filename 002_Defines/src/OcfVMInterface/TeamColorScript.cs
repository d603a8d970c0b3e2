using System.Collections;

namespace OcfVMInterface
{
	/// <summary>
	/// Holds the team colour data; SRoot loads it once the string data is in.
	/// </summary>
	public class TeamColorScript
	{
		private static TeamColorScript _this;

		public TeamColorData scrTeamColorData = new TeamColorData();

		public static TeamColorScript Instance
		{
			get
			{
				if (null == _this)
				{ _this = new TeamColorScript(); }
				return _this;
			}
		}

		public static IEnumerator LoadTeamColorScript()
		{
			Instance.scrTeamColorData.Load();
			yield return null;
		}

		public void Release()
		{
			scrTeamColorData = new TeamColorData();
		}
	}
}
