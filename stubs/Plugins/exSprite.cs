// Stand-in for ex2D's exSprite: keeps atlas, sprite index/name, colour, size, scale; nothing is drawn.
using ex2D;

public class exSprite : exSpriteBase
{
	public int index = -1;
	public bool customSize;

	public string spriteName { get { return atlas == null ? null : atlas.GetNameByIndex(index); } }

	public void SetSprite(exAtlas newAtlas, int newIndex)
	{
		SetSprite(newAtlas, newIndex, true);
	}

	public void SetSprite(exAtlas newAtlas, int newIndex, bool bCheckSize)
	{
		atlas = newAtlas;
		index = newIndex;
	}
}
