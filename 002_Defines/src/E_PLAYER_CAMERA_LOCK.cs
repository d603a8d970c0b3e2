// Match setting CAMERA_3D; 0 (the default) follows play.
public enum E_PLAYER_CAMERA_LOCK
{
	OFF = 0,
}
