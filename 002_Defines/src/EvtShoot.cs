/*
 * Places the shot effect above a player, then plays its animation. It maps the player's position
 * through the ball camera to a screen point and back through the play camera. The resulting x, y +
 * 60 and z -1 become the effect's local position.
 */
using UnityEngine;

public class EvtShoot : MonoBehaviour 
{
	void Start () {
	
	}

    public void SetVisible(PlayerManager stMPlayer)
	{
		Vector3 vPosScreen		= MPGame._cameraBall.WorldToScreenPoint(stMPlayer.goPlayer.transform.position);
		Vector3 vPosWorld		= MPGame._cameraPlay.ScreenToWorldPoint(vPosScreen);

		gameObject.transform.localPosition	= new Vector3(vPosWorld.x, vPosWorld.y + 60.0f, -1.0f);

		AMisc.PlayAni(gameObject);
	}
}
