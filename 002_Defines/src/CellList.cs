/*
 * Sets a list cell's label text and its main and sub sprite textures. Each change is committed so
 * it is redrawn. The components are looked up once, in Awake.
 */
using UnityEngine;

public class CellList : MonoBehaviour
{
	private exSprite mainSprite;
	private exSprite subSprite;

	private T3DynamicFont label;

	void Awake()
	{
		mainSprite = transform.GetComponent<exSprite>();
		subSprite = transform.GetComponentInChildren<exSprite>();
		label = transform.GetComponentInChildren<T3DynamicFont>();
	}

	public void SetTextLabel(string text)
	{
		label.text = text;
		label.Commit();
	}

	public void SetMainTexture(Texture tex)
	{
		mainSprite.renderer.material.mainTexture = tex;
		mainSprite.Commit();
	}

	public void SetSubTexture(Texture tex)
	{
		subSprite.renderer.material.mainTexture = tex;
		subSprite.Commit();
	}
}
