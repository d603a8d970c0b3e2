/// <summary>
/// The game's sounds. Their clips are missing art: playing one is silent and has no length, and
/// an end callback is never called (a looping caller such as the crowd cheer would otherwise
/// restart itself at once).
/// </summary>
public static class ASound
{
	public static void InstallAssetBundle() { }
	public static void ReleaseAsset() { }

	public static void PlayBGM(SoundSystem.AudioCallback callback) { }
	public static void PlayMatchReady() { }
	public static void PlaySelectButton() { }
	public static void PlayGradeCard(int iGrade) { }
	public static void PlayAirplane(SoundSystem.AudioCallback callback) { }
	public static void PlayCheer(SoundSystem.AudioCallback callback) { }
	public static void PlayJeer(SoundSystem.AudioCallback callback) { }
	public static void PlayGoal(SoundSystem.AudioCallback callback) { }
	public static void PlayNoGoal(SoundSystem.AudioCallback callback) { }
	public static void PlayShout(SoundSystem.AudioCallback callback) { }
	public static void PlayRain(SoundSystem.AudioCallback callback) { }
	public static void PlayWind(SoundSystem.AudioCallback callback) { }
	public static void PlayFireWork1(SoundSystem.AudioCallback callback) { }
	public static void PlayFireWork2(SoundSystem.AudioCallback callback) { }
	public static void PlayFireWork3(SoundSystem.AudioCallback callback) { }
	public static void PlayShootKick(SoundSystem.AudioCallback callback) { }
	public static void PlayShootHead(SoundSystem.AudioCallback callback) { }
	public static void PlayWhistleShort(SoundSystem.AudioCallback callback) { }
	public static void PlayWhistleLong(SoundSystem.AudioCallback callback) { }
	public static void PlayWhistleTwice(SoundSystem.AudioCallback callback) { }
	public static void PlayWhistleThree(SoundSystem.AudioCallback callback) { }

	public static void StopCheer(SoundSystem.AudioCallback callback) { }
	public static void StopJeer(SoundSystem.AudioCallback callback) { }
	public static void StopShout(SoundSystem.AudioCallback callback) { }
	public static void StopRain(SoundSystem.AudioCallback callback) { }
	public static void StopWind(SoundSystem.AudioCallback callback) { }
}
