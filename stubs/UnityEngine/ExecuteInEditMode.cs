// Stand-in for UnityEngine.ExecuteInEditMode (no effect outside the editor).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute
	{
	}
}
