// Stand-in for UnityEngine.Screen: a fixed 1080x640 landscape screen, the layout the game's scaling
// code is written for (SRoot.Awake gives a scale of 1 for it; ShopUseItemRoulette keeps 1080x640).
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 640; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}
}
