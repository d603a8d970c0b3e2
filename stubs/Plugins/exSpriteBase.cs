// Stand-in for ex2D's exSpriteBase: colour, scale, flip and atlas of a sprite, kept as state; nothing is drawn.
using UnityEngine;
using ex2D;

public class exSpriteBase : exPlane
{
	public Color color = Color.white;
	public Vector2 scale = Vector2.one;
	public bool hFlip;
	// Missing art is a blank placeholder atlas.
	public exAtlas atlas = new exAtlas();

	public bool useAtlas { get { return atlas != null; } }

	public void HFlip()
	{
		hFlip = !hFlip;
	}
}
