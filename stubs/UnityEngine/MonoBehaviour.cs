// Stand-in for UnityEngine.MonoBehaviour: lifecycle messages found by reflection, coroutines, Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool _bAwoken;
		[NonSerialized] internal bool _bStarted;
		[NonSerialized] internal bool _bStartQueued;
		[NonSerialized] internal bool _bEnabledCalled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Coroutine.Start(this, routine);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			object r = Scene.CallMethod(this, methodName, value, value != null);
			IEnumerator e = r as IEnumerator;
			if (e == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Coroutine.Start(this, e);
		}


		public void Invoke(string methodName, float time) { Scene.AddInvoke(this, methodName, time); }
		public void CancelInvoke(string methodName) { Scene.CancelInvoke(this, methodName); }
	}
}
