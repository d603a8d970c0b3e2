using System.Collections.Generic;

public static class ExtentionMethod
{
	public static List<T> DeepCopy<T>(this List<T> list)
	{
		return (null == list) ? null : new List<T>(list);
	}
}
