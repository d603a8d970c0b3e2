/*
 * Caches every child Renderer in Awake so that SetVisible can show or hide them all together.
 */
using UnityEngine;

public class ObjectBG : MonoBehaviour 
{
	public Renderer[] objChild;

	void Awake () 
	{	
		objChild = GetComponentsInChildren<Renderer>();
	}


	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetVisible(bool bV)
	{
		for (int i=0; i < objChild.Length; ++i)
		{
			if(objChild[i] != null)
				objChild[i].enabled = bV;
		}
	}
}
