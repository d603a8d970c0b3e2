/*
 * Resets the helper to local y -30 on start; Play picks man_1, man_2 or man_3 at random, since the
 * integer Range excludes 4, and shows it on Helper/Girl.
 */
using System;
using UnityEngine;

public class HomeHelperGirl : MonoBehaviour
{
	private void Start()
	{
		base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x, -30f, base.gameObject.transform.localPosition.z);
	}

	public void Play(Defines.E_GAMESTYPE eGameType)
	{
		int num = UnityEngine.Random.Range(1, 4);
		string name = string.Format("man_{0}", num);
		Texture2D t = SharedData.wwwAssetGirl.assetBundle.Load(name) as Texture2D;
		GameObject target = GameObject.Find("Helper/Girl");
		AMisc.SetImage(target, t, false, default(Vector3));
	}
}
