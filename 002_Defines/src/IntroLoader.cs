/*
 * On start, spawns the SIntroDefault prefab under this object's parent at unit scale, then
 * destroys this loader object immediately.
 */
using UnityEngine;

public class IntroLoader : MonoBehaviour
{
	void Start()
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Intro/SIntroDefault"));
		go.transform.parent = gameObject.transform.parent;
		go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		GameObject.DestroyImmediate(gameObject);
	}
}
