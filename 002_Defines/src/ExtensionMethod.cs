/*
 * Small extension helpers: copying a list, appending schedules or team histories, parenting a
 * GameObject through T3BaseObject.SetParent, and setting text on an object's T3DynamicFont.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ExtensionMethod
{
	public static List<T> DeepCopy<T>(this List<T> list)
	{
		// A null list gives null; the new list holds the same elements, so reference-type items
		// stay shared with the source.
		return (null == list) ? null : new List<T>(list);
	}

	public static void AddSchedule(this List<Defines.STSchedule> list, List<Defines.STSchedule> listAdd)
	{
		list.AddRange(listAdd);
	}

	public static void AddTeamHistory(this List<Defines.STTeamHistory> list, List<Defines.STTeamHistory> listAdd)
	{
		list.AddRange(listAdd);
	}

	public static void SetParent(this GameObject go, GameObject goParent)
	{
		T3BaseObject.SetParent(go, goParent);
	}

	public static void SetParent(this GameObject go, GameObject goParent, Vector3 vec3LocalPosition)
	{
		T3BaseObject.SetParent(go, goParent, vec3LocalPosition);
	}

	public static void SetTextDynamic(this GameObject go, string strText)
	{
		T3DynamicFont font = (null == go) ? null : go.GetComponent<T3DynamicFont>();
		// A null object, or one without a T3DynamicFont, is left unchanged.
		if (null != font)
		{
			font.SetText(strText);
		}
	}
}
