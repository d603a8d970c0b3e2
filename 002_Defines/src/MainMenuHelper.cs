/*
 * A popup that spawns one MainMenuHelperBox under itself on start and draws it with an empty
 * description. It tracks the box in _listGo so that OnDestroy destroys it along with the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuHelper : PopupScene
{
	List<GameObject> _listGo = new List<GameObject>();

	public MainMenuHelper()
	{
	}

	public override void OnDestroy()
	{
		for (int i=0; i<_listGo.Count; ++i)
		{
			GameObject.Destroy(_listGo[i]);
		}
	}

	// Use this for initialization
	public override void Start()
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(string.Format("Prefab/MainMenu/MainMenuHelperBox")));
		go.name = "MainMenuHelperBox";
		SetParent(go, gameObject);
		
		// Draw uses only the description string; the position and size arguments are not read.
		go.GetComponent<MainMenuHelperBox>().Draw(100, 0, 80, 80, string.Empty);

		_listGo.Add(go);
	}
}
