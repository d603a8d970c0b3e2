// Stand-in for UnityEngine.QualitySettings: Unity's default quality levels.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static readonly string[] _astrNames = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		static int _iLevel = 3;

		public static string[] names { get { return (string[])_astrNames.Clone(); } }

		public static void SetQualityLevel(int index)
		{
			// Only the index is kept here; Unity also applies that level's settings.
			if (index >= 0 && index < _astrNames.Length)
			{
				_iLevel = index;
			}
		}
	}
}
