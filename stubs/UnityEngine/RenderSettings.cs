// Stand-in for UnityEngine.RenderSettings: keeps what the code sets.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogDensity { get; set; } = 0.01f;
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static Material skybox { get; set; }
	}
}
