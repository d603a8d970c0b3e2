/*
 * Shows and hides every child particle system as one group. Hiding stops emission and disables
 * rendering; showing re-enables rendering and plays them. Awake hides them at startup unless
 * bStartVisible is set, and bVisible holds the last requested state for GetVisible.
 */
using UnityEngine;

public class ParticleContainer : MonoBehaviour 
{
	public bool bStartVisible;
	protected bool bVisible;
	protected ParticleSystem[] objPart;

	void Awake () 
	{	
		objPart = GetComponentsInChildren<ParticleSystem>();

		// The visibility flag matches the real state: hidden particles record false.
		if(bStartVisible == false)
		{
			bVisible = false;

			for(int i = 0; i < objPart.Length; i++)
			{
				objPart[i].Stop();
				objPart[i].renderer.enabled = false;
			}
		}
		else bVisible = true;
	}

	public bool GetVisible()
	{
		return bVisible;
	}

	public void SetVisible(bool bV)
	{
		bVisible = bV;

		if(bVisible)
		{
			for(int i = 0; i < objPart.Length; i++)
			{
				objPart[i].renderer.enabled = true;
				objPart[i].Play();

				//VS2D 파티클
				if(objPart[i].animation != null)
					objPart[i].animation.Play();
			}
		}
		else
		{
			for(int i = 0; i < objPart.Length; i++)
			{
				objPart[i].Stop();
				objPart[i].renderer.enabled = false;

				//VS2D 파티클
				if(objPart[i].animation != null)
					objPart[i].animation.Stop();
			}
		}
	}
}
