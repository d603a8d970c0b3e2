// Stand-in for UnityEngine.Coroutine, with the scheduler that runs coroutines on the player loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		enum E_WAIT { FRAME, SECONDS, END_OF_FRAME, FIXED, DONE }

		static readonly List<Coroutine> _listRun = new List<Coroutine>();

		MonoBehaviour _mb;
		readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		bool _bDone;
		E_WAIT _eWait;
		object _objWait;
		double _dWakeTime;
		int _iWakeFrame;

		Coroutine() { }

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!Object.IsAlive(mb) || !mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + (Object.IsAlive(mb) ? mb.name : "null") + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co._mb = mb;
			co._stack.Push(routine);
			_listRun.Add(co);
			co.Step();
			return co;
		}

		internal static void Stop(MonoBehaviour mb)
		{
			foreach (Coroutine co in _listRun)
			{
				if (ReferenceEquals(co._mb, mb)) co._bDone = true;
			}
			_listRun.RemoveAll(c => c._bDone);
		}

		internal static void Clear()
		{
			_listRun.Clear();
		}

		// Resumes the coroutines whose wait is over in the given phase of the frame.
		internal static void Resume(bool bEndOfFrame, bool bFixed)
		{
			int iFrame = Time._iFrame;
			foreach (Coroutine co in _listRun.ToArray())
			{
				if (co._bDone) continue;
				if (!Object.IsAlive(co._mb) || !co._mb.gameObject.activeInHierarchy)
				{
					co._bDone = true;
					continue;
				}
				bool bReady;
				switch (co._eWait)
				{
					case E_WAIT.END_OF_FRAME: bReady = bEndOfFrame && iFrame >= co._iWakeFrame; break;
					case E_WAIT.FIXED: bReady = bFixed && iFrame >= co._iWakeFrame; break;
					case E_WAIT.SECONDS: bReady = !bEndOfFrame && !bFixed && iFrame >= co._iWakeFrame && Time.Reached(co._dWakeTime); break;
					case E_WAIT.DONE: bReady = !bEndOfFrame && !bFixed && iFrame >= co._iWakeFrame && IsDone(co._objWait); break;
					default: bReady = !bEndOfFrame && !bFixed && iFrame >= co._iWakeFrame; break;
				}
				if (bReady) co.Step();
			}
			_listRun.RemoveAll(c => c._bDone);
		}

		static bool IsDone(object o)
		{
			if (o is Coroutine) return ((Coroutine)o)._bDone;
			if (o is AsyncOperation) return ((AsyncOperation)o).isDone;
			if (o is WWW) return ((WWW)o).isDone;
			return true;
		}

		void Step()
		{
			while (!_bDone)
			{
				IEnumerator e = _stack.Peek();
				bool bMore;
				try
				{
					bMore = e.MoveNext();
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
					_bDone = true;
					return;
				}
				if (!bMore)
				{
					_stack.Pop();
					if (_stack.Count == 0) _bDone = true;
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator)
				{
					_stack.Push((IEnumerator)y);
					continue;
				}
				_objWait = y;
				_iWakeFrame = Time._iFrame + 1;
				if (y is WaitForSeconds)
				{
					_eWait = E_WAIT.SECONDS;
					_dWakeTime = Time._dTime + ((WaitForSeconds)y)._fSeconds;
				}
				else if (y is WaitForEndOfFrame)
				{
					_eWait = E_WAIT.END_OF_FRAME;
					if (!Scene._bInEndOfFrame) _iWakeFrame = Time._iFrame;
				}
				else if (y is WaitForFixedUpdate) _eWait = E_WAIT.FIXED;
				else if (y is Coroutine || y is AsyncOperation || y is WWW) _eWait = E_WAIT.DONE;
				else _eWait = E_WAIT.FRAME;
				return;
			}
		}
	}
}
