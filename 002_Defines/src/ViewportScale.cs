using UnityEngine;

/// <summary>
/// Fits a camera to the screen: keeps the screen size and the width factor against the 4:3
/// design ratio (1080 x 640 scaled), which the rest of the UI uses as well.
/// </summary>
public class ViewportScale : MonoBehaviour
{
	public int _iWidth = 0;
	public int _iHeight = 0;
	public float _fScaleWidth = 1f;

	public void Init(int iWidth, int iHeight)
	{
		_iWidth = iWidth;
		_iHeight = iHeight;
		_fScaleWidth = (0 == iHeight) ? 1f : (640f * iWidth / iHeight) / 1080f;
	}
}
