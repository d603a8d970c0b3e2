/// <summary>
/// Sound switches. The sounds themselves are missing art, so nothing is ever heard.
/// </summary>
public static class SoundSystem
{
	public delegate void AudioCallback();

	public static bool EnableBGM = true;
	public static bool EnableFX = true;
}
