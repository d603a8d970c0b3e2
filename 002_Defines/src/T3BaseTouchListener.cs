using UnityEngine;

/// <summary>
/// Base of scenes and scroll views. T3ButtonManager.AddSceneListener wires these handlers, so
/// every live listener gets every button and screen touch and filters on the button's iTag.
/// </summary>
public class T3BaseTouchListener : T3BaseObject
{
	public class Define
	{
		public enum POPUP_BUTTON_TYPE
		{
			ONE_BUTTON = 1,
			TWO_BUTTON = 2,
		}
	}

	public bool bActivity = false;

	public virtual void OnTouchDown(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
	}

	public virtual void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
	}

	public virtual void OnTouchMove(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
	}

	public virtual void OnLongPressed(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
	}

	public virtual void OnTouchDownInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
	{
	}

	public virtual void OnTouchUpInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
	{
	}

	public virtual void OnTouchMoveInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
	{
	}

	public static void print(object message)
	{
		Debug.Log(message);
	}

	public Vector3 GetGameObjectPosition()
	{
		return gameObject.transform.position;
	}
}
