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
			return Coroutine.Start(this, routine, null);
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
			return Coroutine.Start(this, e, methodName);
		}

		public void StopCoroutine(string methodName) { Coroutine.Stop(this, methodName, null, null); }
		public void StopCoroutine(IEnumerator routine) { Coroutine.Stop(this, null, routine, null); }
		public void StopCoroutine(Coroutine routine) { Coroutine.Stop(this, null, null, routine); }
		public void StopAllCoroutines() { Coroutine.Stop(this, null, null, null); }

		public void Invoke(string methodName, float time) { Scene.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Scene.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Scene.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Scene.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Scene.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Scene.IsInvoking(this, methodName); }
	}
}
