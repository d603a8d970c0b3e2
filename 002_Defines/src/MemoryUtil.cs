/// <summary>
/// Frees what the game no longer holds: unused assets, then a full collection.
/// </summary>
public static class MemoryUtil
{
	public static void GC()
	{
		UnityEngine.Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
