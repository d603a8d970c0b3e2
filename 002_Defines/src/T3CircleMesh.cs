using UnityEngine;

/// <summary>
/// A ring gauge: a circle of iSegment pieces of the given radius, filled up to an angle in
/// degrees with an image and colour. The state is kept; nothing is drawn.
/// </summary>
public class T3CircleMesh : MonoBehaviour
{
	public int _iSegment = 0;
	public float _fRadius = 0f;
	public float _fAngleMax = 0f;
	public float _fAngle = 0f;
	public Color _color = Color.white;
	public Texture2D _texture = null;

	public void Create(int iSegment, float fRadius, float fAngle)
	{
		_iSegment = iSegment;
		_fRadius = fRadius;
		_fAngleMax = fAngle;
		_fAngle = fAngle;
	}

	public void SetAngle(float fAngle)
	{
		_fAngle = Mathf.Clamp(fAngle, 0f, 360f);
	}

	public void SetColor(Color color)
	{
		_color = color;
	}

	public void SetImage(Texture2D texture)
	{
		_texture = texture;
	}
}
