/*
 * Scales the attached object's transform for the screen's aspect ratio: the static Set turns one
 * ratio into zoom-in and zoom-out factors shared by all instances, and each instance applies one
 * pair in Start according to its ZoomIn and iPadHorizontal flags. Set must run before Start,
 * because Start reads the factors only once.
 */
using UnityEngine;

public class AdjustResolution : MonoBehaviour {

	static float _gfZoomInWidth = 1.0f;
	static float _gfZoomInHeight = 1.0f;
	static float _gfZoomOutWidth = 1.0f;
	static float _gfZoomOutHeight = 1.0f;
	
	public bool ZoomIn;

	public bool iPadHorizontal;

	/// <summary>
	/// Set the specified fGameScaleWidth.
	/// </summary>
	/// <param name="fGameScaleWidth">1.6f(16:10) or 1.33333f(4:3) or 1.77777f(16:9)</param>
	public static void Set(float fGameScaleWidth)
	{
		// Example: 1.6 gives zoom-in (1, 1.6) and zoom-out (0.625, 1), while 0.75 takes the else
		// branch and gives zoom-in (1.333, 1) and zoom-out (1, 0.75).
		if (1.0f < fGameScaleWidth)
		{
			_gfZoomInWidth	= 1.0f;
			_gfZoomInHeight	= fGameScaleWidth;
			_gfZoomOutWidth	= 1.0f / fGameScaleWidth;
			_gfZoomOutHeight	= 1.0f;
		}
		else
		{
			_gfZoomInWidth	= 1.0f / fGameScaleWidth;
			_gfZoomInHeight	= 1.0f;
			_gfZoomOutWidth	= 1.0f;
			_gfZoomOutHeight	= fGameScaleWidth;
		}
	}
	
	void Start()
	{
		if (ZoomIn)
		{
			gameObject.transform.localScale = new Vector3(_gfZoomInWidth, _gfZoomInHeight, _gfZoomInHeight);
		}
		else
		{
			if (iPadHorizontal)
			{

				// Zoom-out height is below 1 only after a ratio under 1. Otherwise, for example
				// after Set(1.6), the x scale becomes 1/0.625 = 1.6.
				if (1.0 > _gfZoomOutHeight)
				{
					gameObject.transform.localScale = new Vector3(_gfZoomOutHeight, _gfZoomOutWidth, _gfZoomOutHeight);
				}
				else
				{
					gameObject.transform.localScale = new Vector3(1.0f/_gfZoomOutWidth, _gfZoomOutHeight, _gfZoomOutHeight);
				}
			}
			else
			{
					gameObject.transform.localScale = new Vector3(_gfZoomOutWidth, _gfZoomOutHeight, _gfZoomOutHeight);																									
			}

		}
	}

	public Vector3 GetLocalScale()
	{
		if (ZoomIn)
		{
			return new Vector3(_gfZoomInWidth, _gfZoomInHeight, _gfZoomInHeight);
		}
		else
		{
			if (iPadHorizontal)
			{
				if (1.0 > _gfZoomOutHeight)
				{
					return new Vector3(_gfZoomOutHeight, _gfZoomOutWidth, _gfZoomOutHeight);
				}
			}
			else
			{
				return new Vector3(_gfZoomOutWidth, _gfZoomOutHeight, _gfZoomOutHeight);
			}
		}

		return new Vector3(1.0f, 1.0f, 1.0f);
	}
}
