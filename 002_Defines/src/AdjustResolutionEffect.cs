using UnityEngine;

/// <summary>
/// Multiplies the particle start size by the ratio given to Set, once in Start.
/// </summary>
public class AdjustResolutionEffect : MonoBehaviour {

	static float _gfGameScaleWidth = 1.0f;
	
	public ParticleSystem particleSystem;

	/// <summary>
	/// Set the specified fGameScaleWidth.
	/// </summary>
	/// <param name="fGameScaleWidth">1.6f(16:10) or 1.33333f(4:3) or 1.77777f(16:9)</param>
	public static void Set(float fGameScaleWidth)
	{
		_gfGameScaleWidth = fGameScaleWidth;
	}
	
	void Start()
	{
		// Skips the write at ratio 1, where it would not change the size.
		if (null != particleSystem && 1.0f != _gfGameScaleWidth)
		{
			particleSystem.startSize = particleSystem.startSize * _gfGameScaleWidth;
		}
	}
}
