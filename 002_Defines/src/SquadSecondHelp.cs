/*
 * Fills a help panel. Start gathers the child text boxes and sets the background texture from the
 * help asset bundle. It then gives each box, in child order, the tutorial description at
 * consecutive keys starting from 300029.
 */
using UnityEngine;

public class SquadSecondHelp : MonoBehaviour {

	public exSprite _bg;

	InfoTextBox[] textArray;

	// Use this for initialization
	void Start () 
	{
		textArray = transform.GetComponentsInChildren<InfoTextBox> ();
		SetBgSprite ();
		setTextPlayerTwoInfo ();
	}

	
	
	void setTextPlayerTwoInfo()
	{
		int count = 300029;

		foreach(InfoTextBox info in textArray)
		{
			info.SetText(StringData.dicTutorial[count].GetDesc());
			count++;
		}
	}


	public void SetBgSprite()
	{
		Texture2D	texture2D = (Texture2D)SharedData.wwwAssetHelp.assetBundle.Load("SQUAD_TWO");
		
		_bg.renderer.material.mainTexture = texture2D;
		_bg.Commit ();
	}
}
