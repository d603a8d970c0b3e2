using UnityEngine;


public static class GameObjectExtensions 
{
    //
    // 【참조】 
    //  Transform 과 GameObject 관련...
    //  Transform 에 유용한 걸 많이 정의해두었는데, 별도 Script로 궂이 사용할 필요 없이
    //  GameObject 의 Transform 변수를 통해, transform.에 바로 접근하면 됨.
    //  GameObject.transform.parent.gameObject.... ****

    #region Reparenting Extensions.
	public static void ReparentTo(this GameObject thisGO, GameObject newParent) 
	//  사용법
    //      새로운 부모 객체를 지정함. (이전에 부모가 있었어도 상관없이 모두 설정됨.)
    //  (예) objChild의 새로운 부모를 objDest 로 설정함.                                       ****
	//		objChild.ReparentTo(objDest);
    //  (주의)
    //      newParent 가 null 이면 부모가 없는 씬에 올려져 바로 자신을 가리킴 이하 고려해야됨.
	{
		// Setting Transform.parent keeps the world position, so the local position changes to
		// match the new parent.
		Transform t = thisGO.transform;
		// A null newParent moves the object to the scene root.
		t.parent = (newParent == null ? null : newParent.transform);
	}
	public static void ReparentTo(this GameObject thisGO, GameObject newParent, Vector3 pos)
	//  new parent 와 local position 설정.
	//  새로운 부모와 로컬 위치 설정.
	{
		Transform t = thisGO.transform;
		t.parent = (newParent == null ? null : newParent.transform);
		t.localPosition = pos; 
		// Scale is always reset to one in this overload, whatever it was before.
		t.localScale = Vector3.one;
    }
	public static void ReparentTo(this GameObject thisGO, GameObject newParent, Vector3 pos, Vector3 scale)
	//  new parent, loacal position, local scale 설정.
	//  새로운 부모와 로컬 위치 스케일 설정.
	{
		Transform t = thisGO.transform;
		// Position and scale are applied after reparenting, so they are taken relative to the new
		// parent.
		t.parent = (newParent == null ? null : newParent.transform);
		t.localPosition = pos; 
		t.localScale = scale; 
	}
	#endregion

	#region Getting GameObject from parent.

    /// <summary>
    /// 객체의 부모 객체(parent)를 구함.
    /// </summary>
	public static GameObject GetParent(this GameObject thisGO)
	{
		// Returns null both for a null object and for an object at the scene root.
		GameObject parent = null;
		if (thisGO != null)
        {
			Transform curT = thisGO.transform;
			if (curT.parent != null)
				parent = curT.parent.gameObject;
		}
		return parent;
	}
    /// <summary>
    /// 객체의 부모 객체( Transform )를 구함.
    /// </summary>
     public static Transform GetParentTransform(this GameObject thisGO)
	{
		// Null-safe, like GetParent. A root object also yields null.
		return (thisGO == null ? null : thisGO.transform.parent);
    }
    #endregion

    #region Getting information.
    /// <summary>
    /// 객체 경로명을 구함.
    /// </summary>
	public static string GetNamePath(this GameObject thisGO)
	{
        // Walks up to the root and prepends each parent name. For example, leaf "B" under "A"
        // gives "A/B", with no leading slash.
        string name = thisGO.name;
		for(Transform curr = thisGO.transform.parent; curr != null; curr = curr.parent)
		{               
			GameObject parent = curr.gameObject;
			name = parent.name	+ "/" + name;
		}
        
        // ex)
        //
        //     /Control
        //      /City_Menu(Clone)_0_0
        //       /ScrollWidget
        //        /ScrollBar
        //         /ActionBar
        //          /Button_CityMenuToggle

        return name;
	}
	#endregion

	#region Transfomation local position only.

	// Transform methods.  
    // Transform 에 유용한 걸 많이 정의해두었는데, 별도 Script로 궂이 사용할 필요 없이
    // GameObject 의 Transform 변수를 통해, transform.에 바로 접근하면 됨.
    // GameObject.transform.parent.gameObject...
    //
    // 【참조】 
    //  Transform 과 GameObject 관련...
    //  별도 Script 파일로 Transfrom만 모아 놓을 필요 없이
    //  GameObject 변수의 Transform 에 바로 접근하면 됨.
    //  GameObject.transform.parent.gameObject.... ****

    #region Position, Rotation, Scale Extentions.
    public static void LocalPositionX(this Transform trans, float x)
    {
        // localPosition is a struct copy, so a single component cannot be assigned in place. Each
        // helper here rebuilds and assigns the whole vector.
        trans.localPosition = new Vector3( x, trans.localPosition.y, trans.localPosition.z);
    }
    /// <summary>
    /// Adds a relative offset. LocalPositionX, by contrast, sets an absolute value.
    /// </summary>
    public static void LocalPositionPlusX(this Transform trans, float x)
    {
        trans.localPosition = trans.localPosition + new Vector3(x, 0, 0);
    }
    public static void LocalPositionMinusX(this Transform trans, float x)
    {
        trans.localPosition = trans.localPosition - new Vector3(x, 0, 0);
	}
    public static void LocalPositionPlusY(this Transform trans, float y)
    {
        trans.localPosition = trans.localPosition + new Vector3(0, y, 0);
    }
    public static void LocalPositionMinusY(this Transform trans, float y)
    {
        trans.localPosition = trans.localPosition - new Vector3(0, y, 0);
    }
	public static void LocalPositionY(this Transform trans, float y)
	{
		trans.localPosition = new Vector3( trans.localPosition.x, y, trans.localPosition.z);
	}
    public static void LocalPositionZ(this Transform trans, float z)
    {
        trans.localPosition = new Vector3(trans.localPosition.x, trans.localPosition.y, z);
    }
    /// <summary>
    /// Despite its name, this sets an absolute x and does not move by an offset. It behaves the
    /// same as LocalPositionX.
    /// </summary>
    public static void MoveLocalPosition(this Transform trans, float x)
	//	Move int x axis with local position 
	{
		trans.localPosition = new Vector3 (x, trans.localPosition.y, trans.localPosition.z);
	}
	/// <summary>
	/// Keeps the current z and sets x and y as absolute values.
	/// </summary>
	public static void MoveLocalPosition(this Transform trans, float x, float y)
	//	Move int x,y axis with local position 
	{
		trans.localPosition = new Vector3 (x, y, trans.localPosition.z);
	}
	public static void MoveLocalPosition(this Transform trans, float x, float y, float z)
	//	Move int x,y,z axis with local position 
	{
		trans.localPosition = new Vector3 (x, y, z);
    }
    #endregion

    #endregion
}
