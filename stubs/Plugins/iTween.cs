// Stand-in for the iTween plug-in (with the game's own DNumberTo/GaugeTo/UpdateTime additions): each tween is a component on its target that runs over frames on the engine clock and calls its onupdate/oncomplete targets.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad,
		easeOutQuad,
		easeInOutQuad,
		easeOutCubic,
		easeInOutCubic,
		easeInQuart,
		easeOutQuart,
		easeInOutQuart,
		easeOutExpo,
		easeOutSine,
		easeInBack,
		easeOutBack,
		easeInOutBack,
		linear,
	}

	string _strMethod;
	Hashtable _args;
	float _fDelay;
	float _fTime;
	float _fElapsed;
	bool _bRunning;
	bool _bDone;
	EaseType _eEase;
	bool _bLocal;
	Vector3 _v3From;
	Vector3 _v3To;
	float _fFrom;
	float _fTo;
	exSpriteBase[] _aSprite;
	Color[] _aColorFrom;

	/// <summary>
	/// An odd number of arguments drops the last one here, where iTween's Hash logs an error and
	/// returns null.
	/// </summary>
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	/// <summary>
	/// Does nothing in this stub, where iTween's Init preloads by running a zero MoveBy on the
	/// target.
	/// </summary>
	public static void Init(GameObject target)
	{
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "MoveTo"); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "MoveBy"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "ScaleTo"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "RotateTo"); }
	public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "RotateBy"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "ShakePosition"); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, "FadeTo"); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, "ColorTo"); }
	public static void GaugeTo(GameObject target, Hashtable args) { Launch(target, args, "GaugeTo"); }
	public static void DNumberTo(GameObject target, Hashtable args) { Launch(target, args, "DNumberTo"); }
	public static void UpdateTime(GameObject target, Hashtable args) { Launch(target, args, "UpdateTime"); }

	// MoveFrom puts the target at the given place now and tweens it back to where it was.
	public static void MoveFrom(GameObject target, Hashtable args)
	{
		args = Clean(args);
		bool bLocal = GetBool(args, "islocal", false);
		Vector3 v3Now = bLocal ? target.transform.localPosition : target.transform.position;
		Vector3 v3From = Axes(args, v3Now);
		SetPosition(target.transform, bLocal, v3From);
		args["x"] = v3Now.x;
		args["y"] = v3Now.y;
		args["z"] = v3Now.z;
		Launch(target, args, "MoveTo");
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.Dispose();
		}
	}

	public static bool IsPlaying(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			if (!tween._bDone) return true;
		}
		return false;
	}

	static void Launch(GameObject target, Hashtable args, string strMethod)
	{
		iTween tween = target.AddComponent<iTween>();
		tween._strMethod = strMethod;
		tween._args = Clean(args);
		tween._fDelay = GetFloat(tween._args, "delay", 0f);
		tween._fTime = GetFloat(tween._args, "time", 1f);
		tween._bLocal = GetBool(tween._args, "islocal", false);
		object objEase = tween._args["easetype"];
		tween._eEase = objEase is string ? (EaseType)Enum.Parse(typeof(EaseType), (string)objEase, true)
			: objEase != null ? (EaseType)objEase : EaseType.easeOutExpo;
	}

	static Hashtable Clean(Hashtable args)
	{
		Hashtable hash = new Hashtable(args.Count);
		foreach (DictionaryEntry entry in args)
		{
			hash[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		}
		return hash;
	}

	static float GetFloat(Hashtable args, string strKey, float fDefault)
	{
		return args.Contains(strKey) ? Convert.ToSingle(args[strKey]) : fDefault;
	}

	static bool GetBool(Hashtable args, string strKey, bool bDefault)
	{
		return args.Contains(strKey) ? Convert.ToBoolean(args[strKey]) : bDefault;
	}

	// The x/y/z keys that are present replace those axes of v3.
	static Vector3 Axes(Hashtable args, Vector3 v3)
	{
		return new Vector3(GetFloat(args, "x", v3.x), GetFloat(args, "y", v3.y), GetFloat(args, "z", v3.z));
	}

	static void SetPosition(Transform trans, bool bLocal, Vector3 v3)
	{
		if (bLocal) trans.localPosition = v3;
		else trans.position = v3;
	}

	void Dispose()
	{
		_bDone = true;
		Destroy(this);
	}

	void Update()
	{
		if (_bDone) return;
		if (!_bRunning)
		{
			_fDelay -= Time.deltaTime;
			if (0f < _fDelay) return;
			TweenStart();
			if (_bDone) return;
		}

		_fElapsed += Time.deltaTime;
		float fPercent = _fTime <= 0f ? 1f : Mathf.Clamp01(_fElapsed / _fTime);
		Apply(Ease(_eEase, fPercent), fPercent);

		string strUpdate = _args["onupdate"] as string;
		if (strUpdate != null)
		{
			GameObject goUpdate = _args.Contains("onupdatetarget") ? _args["onupdatetarget"] as GameObject : gameObject;
			if (goUpdate) goUpdate.SendMessage(strUpdate, _args.Contains("onupdateparams") ? _args["onupdateparams"] : Mathf.Lerp(_fFrom, _fTo, Ease(_eEase, fPercent)));
		}

		if (1f <= fPercent)
		{
			TweenComplete();
		}
	}

	void TweenStart()
	{
		_bRunning = true;
		if (ConflictCheck()) return;

		Transform trans = transform;
		switch (_strMethod)
		{
		case "MoveTo":
			_v3From = _bLocal ? trans.localPosition : trans.position;
			_v3To = Axes(_args, _v3From);
			if (_args.Contains("speed"))
			{
				Vector3 v3Way = _v3To - _v3From;
				_fTime = Mathf.Sqrt(v3Way.x * v3Way.x + v3Way.y * v3Way.y + v3Way.z * v3Way.z) / GetFloat(_args, "speed", 1f);
			}
			break;
		case "MoveBy":
		case "ShakePosition":
			_v3From = _bLocal ? trans.localPosition : trans.position;
			_v3To = Axes(_args, Vector3.zero);
			break;
		case "ScaleTo":
			_v3From = trans.localScale;
			_v3To = Axes(_args, _v3From);
			break;
		case "RotateTo":
			_v3From = _bLocal ? trans.localRotation.eulerAngles : trans.rotation.eulerAngles;
			_v3To = Axes(_args, _v3From);
			break;
		case "RotateBy":
			_v3From = _bLocal ? trans.localRotation.eulerAngles : trans.rotation.eulerAngles;
			_v3To = _v3From + Axes(_args, Vector3.zero) * 360f;
			break;
		case "FadeTo":
		case "ColorTo":
			// These act on every exSpriteBase under the target, inactive ones too, where iTween
			// itself tweens the colours of renderer materials.
			_aSprite = GetComponentsInChildren<exSpriteBase>(true);
			_aColorFrom = new Color[_aSprite.Length];
			for (int i = 0; i < _aSprite.Length; i++) _aColorFrom[i] = _aSprite[i].color;
			break;
		case "GaugeTo":
			_aSprite = GetComponents<exSpriteBase>();
			_fFrom = _aSprite.Length > 0 ? _aSprite[0].width : 0f;
			_fTo = GetFloat(_args, "width", _fFrom);
			break;
		case "DNumberTo":
			_fFrom = 0f;
			_fTo = GetFloat(_args, "value", 0f);
			break;
		}
	}

	// As iTween: a running tween of the same method is replaced, unless it has the same arguments, when the new one is dropped.
	bool ConflictCheck()
	{
		if (_strMethod == "UpdateTime") return false;
		foreach (iTween other in GetComponents<iTween>())
		{
			if (other == this || other._bDone || !other._bRunning || other._strMethod != _strMethod) continue;
			if (SameArgs(other._args, _args))
			{
				Dispose();
				return true;
			}
			other.Dispose();
		}
		return false;
	}

	static bool SameArgs(Hashtable a, Hashtable b)
	{
		if (a.Count != b.Count) return false;
		foreach (DictionaryEntry entry in a)
		{
			if (!b.Contains(entry.Key) || !Equals(entry.Value, b[entry.Key])) return false;
		}
		return true;
	}

	void Apply(float fEase, float fPercent)
	{
		Transform trans = transform;
		switch (_strMethod)
		{
		case "MoveTo":
			SetPosition(trans, _bLocal, Vector3.Lerp(_v3From, _v3To, fEase));
			break;
		case "MoveBy":
			SetPosition(trans, _bLocal, _v3From + _v3To * fEase);
			break;
		case "ShakePosition":
			float fDecay = 1f - fPercent;
			Vector3 v3Shake = new Vector3(UnityEngine.Random.Range(-_v3To.x, _v3To.x), UnityEngine.Random.Range(-_v3To.y, _v3To.y), UnityEngine.Random.Range(-_v3To.z, _v3To.z));
			SetPosition(trans, _bLocal, 1f <= fPercent ? _v3From : _v3From + v3Shake * fDecay);
			break;
		case "ScaleTo":
			trans.localScale = Vector3.Lerp(_v3From, _v3To, fEase);
			break;
		case "RotateTo":
		case "RotateBy":
			Vector3 v3Euler = _v3From + (_v3To - _v3From) * fEase;
			if (_bLocal) trans.localRotation = Quaternion.Euler(v3Euler.x, v3Euler.y, v3Euler.z);
			else trans.rotation = Quaternion.Euler(v3Euler.x, v3Euler.y, v3Euler.z);
			break;
		case "FadeTo":
		case "ColorTo":
			for (int i = 0; i < _aSprite.Length; i++)
			{
				if (!_aSprite[i]) continue;
				Color from = _aColorFrom[i];
				Color to = new Color(GetFloat(_args, "r", from.r), GetFloat(_args, "g", from.g), GetFloat(_args, "b", from.b),
					GetFloat(_args, _strMethod == "FadeTo" ? "alpha" : "a", from.a));
				_aSprite[i].color = Color.Lerp(from, to, fEase);
			}
			break;
		case "GaugeTo":
			foreach (exSpriteBase sprite in _aSprite)
			{
				if (sprite) sprite.width = Mathf.Lerp(_fFrom, _fTo, fEase);
			}
			break;
		case "DNumberTo":
			string strHead = _args["head"] as string;
			SetText(strHead + ((int)Mathf.Lerp(_fFrom, _fTo, fEase)).ToString());
			break;
		}
	}

	// The game's font component is not known here: its string "text" is set and its Commit called, by name.
	void SetText(string strText)
	{
		foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
		{
			PropertyInfo prop = behaviour.GetType().GetProperty("text", typeof(string));
			FieldInfo field = behaviour.GetType().GetField("text");
			if (prop != null && prop.CanWrite) prop.SetValue(behaviour, strText);
			else if (field != null && field.FieldType == typeof(string)) field.SetValue(behaviour, strText);
			else continue;
			MethodInfo commit = behaviour.GetType().GetMethod("Commit", Type.EmptyTypes);
			if (commit != null) commit.Invoke(behaviour, null);
		}
	}

	void TweenComplete()
	{
		Dispose();
		string strComplete = _args["oncomplete"] as string;
		if (strComplete == null) return;
		GameObject goTarget = _args.Contains("oncompletetarget") ? _args["oncompletetarget"] as GameObject : gameObject;
		if (!goTarget) return;
		if (_args.Contains("oncompleteparams")) goTarget.SendMessage(strComplete, _args["oncompleteparams"]);
		else goTarget.SendMessage(strComplete);
	}

	static float Ease(EaseType eEase, float t)
	{
		const float s = 1.70158f;
		switch (eEase)
		{
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return -t * (t - 2f);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -2f * t * t + 4f * t - 1f;
		case EaseType.easeOutCubic: t -= 1f; return t * t * t + 1f;
		case EaseType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f + 4f * (t - 1f) * (t - 1f) * (t - 1f);
		case EaseType.easeInQuart: return t * t * t * t;
		case EaseType.easeOutQuart: t -= 1f; return 1f - t * t * t * t;
		case EaseType.easeInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * (t - 1f) * (t - 1f) * (t - 1f) * (t - 1f);
		case EaseType.easeOutExpo: return 1f <= t ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		case EaseType.easeOutSine: return Mathf.Sin(t * (float)Math.PI / 2f);
		case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
		case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
		case EaseType.easeInOutBack:
			const float s2 = s * 1.525f;
			t *= 2f;
			if (t < 1f) return 0.5f * t * t * ((s2 + 1f) * t - s2);
			t -= 2f;
			return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
		default: return t;
		}
	}
}
