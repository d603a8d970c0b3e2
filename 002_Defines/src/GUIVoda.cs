public class GUIVoda
{
	public enum Touch_IDs
	{
		/// <summary>
		/// EXIT is fixed at 5540, and a member added after it would be 5541.
		/// </summary>
		EXIT = 5540,
	}
}
