using UnityEngine;

/// <summary>
/// Base of the game's behaviours: overridable Awake and Start, and parenting that keeps the
/// child's local placement unless a position or scale is given.
/// </summary>
public class T3BaseObject : MonoBehaviour
{
	protected Vector3 _vec3Temp = Vector3.zero;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}

	public static void SetParent(GameObject go, GameObject goParent)
	{
		if (null == go)
		{
			return;
		}
		SetParent(go, goParent, go.transform.localPosition, go.transform.localScale);
	}

	public static void SetParent(GameObject go, GameObject goParent, Vector3 vec3LocalPosition)
	{
		if (null == go)
		{
			return;
		}
		SetParent(go, goParent, vec3LocalPosition, go.transform.localScale);
	}

	public static void SetParent(GameObject go, GameObject goParent, Vector3 vec3LocalPosition, Vector3 vec3LocalScale)
	{
		if (null == go)
		{
			return;
		}
		Quaternion qLocalRotation = go.transform.localRotation;
		go.transform.parent = (null == goParent) ? null : goParent.transform;
		go.transform.localPosition = vec3LocalPosition;
		go.transform.localRotation = qLocalRotation;
		go.transform.localScale = vec3LocalScale;
	}
}
