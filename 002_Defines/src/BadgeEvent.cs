using UnityEngine;

/// <summary>
/// 각 씬에서 보상 이벤트가 발생되면 표시
/// </summary>
public class BadgeEvent : MonoBehaviour {
	public static BadgeEvent InstantiatePrefab(GameObject goParent, string strName, Vector3 vec3Pos)
	{
		// Returns null if any object in the scene already has this name, so each badge needs a
		// unique name and callers must allow for null.
		if (null != GameObject.Find(strName))
			return null;
		
		GameObject go = Instantiate(Resources.Load("Prefab/Home/BadgeEvent")) as GameObject;
		go.name = strName;

		T3BaseObject.SetParent(go, goParent, vec3Pos);
		return go.GetComponent<BadgeEvent>();
	}
	public void SetPostion(Vector3 vec3Pos)
	{
		// 보상이펙트위치는 보상 스프라이트와 연동되어 있으므로 인디케이터의 좌표를 가져가 넣어주면 된다.
		transform.localPosition = vec3Pos;
	}
}
