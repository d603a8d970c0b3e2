/*
 * Registers with the login network if present, enables touch input, and parents the scene under
 * the shared root.
 */
using UnityEngine;

public class GameScene : BaseScene
{
	public override void Awake()
	{
		base.Awake();

		if (BaseScene._loginNet != null)
			BaseScene._loginNet.SetScene(this);

		gameObject.GetComponent<T3BaseTouchListener>().bActivity = true;
        
		T3BaseObject.SetParent(gameObject, BaseScene._goRoot, Vector3.zero);
    }
}
