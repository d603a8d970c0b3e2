// FieldCamera.nCameraMode: CAM_MODE_DYNAMIC follows play, CAM_MODE_SIMPLE keeps a fixed angle.
public enum E_PLAYER_CAMERA_MODE
{
	INPLAY = 0,
	LOCK = 1,
}
