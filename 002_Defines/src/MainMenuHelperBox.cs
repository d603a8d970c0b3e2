/*
 * Popup box whose Draw writes the description into the object found at "MainMenuHelperBox/dfont".
 * The position and size arguments are not used.
 */
using UnityEngine;

public class MainMenuHelperBox : PopupScene
{
	public MainMenuHelperBox()
	{
	}
	
	public override void OnDestroy()
	{
	}
		
	public override void Awake()
	{
	}
	
	public override void Start()
	{
	}

	public void Draw(int iX, int iY, int iW, int iH, string strDescription)
	{
		AMisc.SetTextDynamic(GameObject.Find(string.Format("MainMenuHelperBox/dfont")), strDescription);
	}
}
