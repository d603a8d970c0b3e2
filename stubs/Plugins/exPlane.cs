// Stand-in for ex2D's exPlane: a plane's size and anchor, kept as state; nothing is drawn.
using UnityEngine;

public class exPlane : MonoBehaviour
{
	public enum Anchor
	{
		CC,
	}

	public Anchor anchor = Anchor.CC;
	public float width;
	public float height;

	// As ex2D's required component: a sprite always has a renderer (its visible switch and material).
	protected void Awake()
	{
		if (GetComponent<Renderer>() == null) gameObject.AddComponent<Renderer>();
	}

	public virtual void Commit()
	{
	}
}
