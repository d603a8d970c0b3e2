using UnityEngine;

/// <summary>
/// Fits a camera to the screen size: keeps the size and the width factor SRoot also uses
/// (640 * width / height / 1080). Nothing is drawn.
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
