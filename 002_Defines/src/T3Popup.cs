/*
 * Popup dialog built from the "Prefab/Popup/Popup" resource. InstantiatePrefab creates and parents
 * the popup, adds T3Popup or a named subclass as a component, finds the child objects, grows the
 * background from zero scale, and lays out the buttons for the requested type. When SMainMenu
 * exists, the popup is registered with it and Invisible closes it through BackScene; otherwise
 * Invisible calls Back directly. Back shrinks the background, and unless Invisible supplied
 * another target, the tween's completion calls OnComplete, which runs the SetComplete delegate and
 * destroys the popup.
 */
using UnityEngine;

public class T3Popup : PopupScene
{
#region Variables
	public GameObject _goBG;
	public GameObject _goOK;
	public GameObject _goClose;
	public GameObject _goDark;
	public T3DynamicFont _fontHead;
	public T3DynamicFont _fontBody;
	public T3DynamicFont _fontOK;
	public T3DynamicFont _fontClose;
	public exSprite _icon;

	public bool _bAbleHardBackButton;

	public delegate void Complete();
	/// <summary>
	/// Called once from OnComplete, before the popup object is destroyed.
	/// </summary>
	private Complete _delComplete;
	public void SetComplete(Complete delComplete)
	{
		_delComplete = delComplete;
	}
#endregion
#region Awake, Start, OnDestroy
	public override void OnDestroy()
	{
		base.OnDestroy();
	}
#endregion
#region Functions
	public enum E_TYPE
	{
		CLOSE,
		OK,
		OK_CLOSE
	}

	/// <summary>
	/// 팝업 생성. T3Popup 상속받은 함수를 써줄 경우 strClassName에 파생클래스의 이름을 넣어준다.
	/// </summary>
	/// <param name="goParent">부모 오브젝트</param>
	/// <param name="eType">버튼 타입</param>
	/// <param name="strClassName">컴포넌트로 추가시킬 클래스 이름</param>
	public static T3Popup InstantiatePrefab(GameObject goParent, E_TYPE eType, string strClassName="T3Popup", bool bAbleHardBackButton = true)
	{
		GameObject goPopup = (GameObject)Instantiate(Resources.Load("Prefab/Popup/Popup"));
		goPopup.name = "Popup";
		T3BaseObject.SetParent(goPopup, goParent, goPopup.transform.localPosition, Vector3.one);

		// strClassName must name T3Popup or a class derived from it, because the cast gives null
		// otherwise and the calls that follow use the result.
		T3Popup popup = goPopup.AddComponent(strClassName) as T3Popup;

		// InitFind has to come first: it finds _goBG and sets it to zero scale, which the tween
		// then grows to 1, and it finds _goOK and _goClose, which SetType moves.
		popup.InitFind();
		iTween.ScaleTo(popup._goBG, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeInOutQuart, "time", TWEEN_TIME));
		popup.SetType(eType);

		// Scene이 추가된 경우만 팝업을 추가시켜준다.
		if (null != SMainMenu._this)
		{
			// The back-button flag is only set for registered popups; otherwise it keeps the bool
			// default of false.
			popup._bAbleHardBackButton = bAbleHardBackButton;

			SMainMenu._this.AddPopup(popup);
		}

		// 일부 팝업 생성 타입은 매니저를 거치지 않기 때문에 강제로 Progress를 호출시켜준다.
		AMisc.Progress(false, true);

		return popup;
	}

	public override void Start()
	{
		base.Start();

		// AdjustResolution is added only when neither this object nor a parent already has one.
		AdjustResolution adjust = base.gameObject.GetComponent<AdjustResolution>();
		AdjustResolution parent = base.gameObject.GetComponentInParent<AdjustResolution>();
		if (adjust == null && parent == null)
		{
			AdjustResolution newAdjust = base.gameObject.AddComponent<AdjustResolution>();
			_goDark = GameObject.Find(base.name + "/dark");	// 팝업 전체를 감싸는 다크 스프라이트 ('다크' 이름일 때만 사용하는걸로)
			if (_goDark != null)
			{
				Vector3 v = newAdjust.GetLocalScale();
				// Gives the dark sprite the reciprocal of the new AdjustResolution scale; for
				// example, (2, 0.5) becomes (0.5, 2).
				_goDark.transform.localScale = new Vector3(1 / v.x, 1 / v.y, 1);
			}
		}
	}

	/// <summary>
	/// Searches only direct children for the first one named "bg", then that object's children by
	/// exact name. Without a "bg" it returns early, so buttons, fonts and the icon stay unset. For
	/// btnOK and btnClose, the first child must exist, and it supplies the label font only when it
	/// is named "dfont".
	/// </summary>
	protected virtual void InitFind()
	{
		for(int i = 0; i < this.transform.childCount; ++i)
		{
			if (this.transform.GetChild(i).name.CompareTo("bg") == 0)
			{
				_goBG = this.transform.GetChild(i).gameObject;

				break;
			}
		}
		if (null == _goBG)
		{
			return;
		}

		for(int i = 0; i < _goBG.transform.childCount; ++i)
		{
			Transform child = _goBG.transform.GetChild(i);

			if (child.name.CompareTo("btnOK") == 0)
			{
				_goOK = child.gameObject;

				GameObject goTxt = child.GetChild(0).gameObject;
				if (goTxt.name.CompareTo("dfont") == 0)
				{
					_fontOK = goTxt.GetComponent<T3DynamicFont>();
				}
			}
			else if(child.name.CompareTo("btnClose") == 0)
			{
				_goClose = child.gameObject;

				GameObject goTxt = child.GetChild(0).gameObject;
				if (goTxt.name.CompareTo("dfont") == 0)
				{
					_fontClose = goTxt.GetComponent<T3DynamicFont>();
				}
			}
			else if(child.name.CompareTo("fontHead") == 0)
			{
				GameObject go = child.gameObject;
				if (null != go)
				{
					_fontHead = go.GetComponent<T3DynamicFont>();
				}
			}
			else if(child.name.CompareTo("fontBody") == 0)
			{
				GameObject go = child.gameObject;
				if (null != go)
				{
					_fontBody = go.GetComponent<T3DynamicFont>();
				}
			}
			else if (child.name.CompareTo("icon") == 0)
			{
				GameObject go = child.gameObject;
				if (null != go)
				{
					_icon = go.GetComponent<exSprite>();
				}
			}
		}

		// Starts at zero size so that the tween in InstantiatePrefab can scale it up.
		_goBG.transform.localScale = new Vector3(0f, 0f, 1f);

		// 버튼에 OK, CANCEL 텍스트를 셋팅
		if (StringData.dicNetworkMsg.ContainsKey( (int)(E_CONNECT_RESULT.OK) ))
		{
			AMisc.SetTextDynamic(_fontOK, StringData.dicNetworkMsg[(int)(E_CONNECT_RESULT.OK)].GetDesc());
		}
		else
		{
			// Falls back to "-" when the string table has no entry for the key.
			AMisc.SetTextDynamic(_fontOK, "-");
		}

		if (StringData.dicNetworkMsg.ContainsKey( (int)(E_CONNECT_RESULT.CANCEL) ))
		{
			AMisc.SetTextDynamic(_fontClose, StringData.dicNetworkMsg[(int)(E_CONNECT_RESULT.CANCEL)].GetDesc());
		}
		else
		{
			AMisc.SetTextDynamic(_fontClose, "-");
		}
	}

	public virtual void SetText(string strHead, string strBody)
	{
		AMisc.SetTextDynamic(_fontHead, strHead);
		AMisc.SetTextDynamic(_fontBody, strBody);
	}

	/// <summary>
	/// Only the x positions change. Single-button types put both buttons at x 0 and hide one;
	/// OK_CLOSE places OK at -115 and Close at 115.
	/// </summary>
	public virtual void SetType(E_TYPE eType)
	{
		switch (eType)
		{
		case E_TYPE.CLOSE:
				_goOK.transform.localPosition = new Vector3(0f, _goOK.transform.localPosition.y, _goOK.transform.localPosition.z);
				_goClose.transform.localPosition = new Vector3(0f, _goClose.transform.localPosition.y, _goClose.transform.localPosition.z);

				_goOK.SetActive(false);
				_goClose.SetActive(true);
				break;

			case E_TYPE.OK:
				_goOK.transform.localPosition = new Vector3(0f, _goOK.transform.localPosition.y, _goOK.transform.localPosition.z);
				_goClose.transform.localPosition = new Vector3(0f, _goClose.transform.localPosition.y, _goClose.transform.localPosition.z);

				_goOK.SetActive(true);
				_goClose.SetActive(false);
				break;

			case E_TYPE.OK_CLOSE:
				_goOK.transform.localPosition = new Vector3(-115f, _goOK.transform.localPosition.y, _goOK.transform.localPosition.z);
				_goClose.transform.localPosition = new Vector3(115f, _goClose.transform.localPosition.y, _goClose.transform.localPosition.z);

				_goOK.SetActive(true);
				_goClose.SetActive(true);
				break;
		}
	}

	/// <summary>
	/// A tag is set only on buttons InitFind found, and each found button must carry a
	/// T3BaseButton.
	/// </summary>
	public virtual void SetButtonTag(int iTagOK, int iTagClose)
	{
		if (null != _goOK)
		{
			_goOK.GetComponent<T3BaseButton>().iTag = iTagOK;
		}

		if (null != _goClose)
		{
			_goClose.GetComponent<T3BaseButton>().iTag = iTagClose;
		}
	}

	public virtual void SetDark(bool bVisible)
	{
		if (null == _goDark)
		{
			// "Popup/dark" matches the name that InstantiatePrefab gives the popup object.
			_goDark = GameObject.Find("Popup/dark");
		}

		_goDark.SetActive(bVisible);
	}

	/// <summary>
	/// With no target stored by Invisible, completion goes to this object's OnComplete. Any
	/// exception thrown here is caught and ignored.
	/// </summary>
	public virtual void Back()
	{
		try
		{
			if (null != gameObject)
			{
				if (null == _goTweenTarget)
				{
					_goTweenTarget = this.gameObject;
					_strComplete = "OnComplete";
				}

				iTween.ScaleTo(_goBG, iTween.Hash("x", 0f, "y", 0f, "easeType", iTween.EaseType.easeInOutQuart, "time", TWEEN_TIME,
					"oncompletetarget", _goTweenTarget, "oncomplete", _strComplete));
			}
		}
		catch (System.Exception)
		{
		}
	}

	GameObject _goTweenTarget;
	string _strComplete = string.Empty;
	/// <summary>
	/// Stores the completion target and method for Back before closing; the defaults of a null
	/// target and an empty name make Back use OnComplete.
	/// </summary>
	public virtual void Invisible(GameObject goTweenTarget=null, string strComplete="")
	{
		_goTweenTarget = goTweenTarget;
		_strComplete = strComplete;

		if (null != SMainMenu._this)
		{
			SMainMenu._this.BackScene(false, false);
		}
		else
		{
			Back();
		}
	}

	protected virtual void OnComplete()
	{
		if (null != _delComplete)
		{
			_delComplete();
		}

		// The object is destroyed only after the delegate has run, so the delegate can still reach
		// the popup.
		DestroyImmediate(this.gameObject);
	}
#endregion
}
