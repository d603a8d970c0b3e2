using UnityEngine;

/// <summary>
/// A touchable button. It registers itself with the T3ButtonManager on "SRoot", which only sends
/// touches for registered buttons, and shows its normal, pressed, checked or disabled image.
/// </summary>
public class T3BaseButton : MonoBehaviour
{
	public enum eBUTTON_TYPE
	{
		NORMAL,
		IN_LIST_VIEW,
	}

	public int iTag = 0;
	public object _obj = null;
	public eBUTTON_TYPE _eButtonType = eBUTTON_TYPE.NORMAL;
	public bool _bChecked = false;

	public string _strImageNormal = string.Empty;
	public string _strImagePress = string.Empty;
	public string _strImageDisable = string.Empty;
	public string _strImageCheck = string.Empty;

	protected bool _bEnable = true;
	protected bool _bPress = false;
	protected bool _bAtlasImage = false;

	private T3ButtonManager _manager = null;

	public bool IsChecked
	{
		get { return _bChecked; }
	}

	public exSprite sprite
	{
		get { return GetComponent<exSprite>(); }
	}

	/// <summary>
	/// The image now shown: disabled, then pressed or checked, then normal; empty while no image
	/// was set from code and the prefab's sprite is shown.
	/// </summary>
	public string strImage
	{
		get
		{
			if (!_bEnable && !string.IsNullOrEmpty(_strImageDisable))
			{
				return _strImageDisable;
			}
			if (_bChecked && !_bPress && !string.IsNullOrEmpty(_strImageCheck))
			{
				return _strImageCheck;
			}
			if ((_bPress || _bChecked) && !string.IsNullOrEmpty(_strImagePress))
			{
				return _strImagePress;
			}
			return _strImageNormal;
		}
	}

	protected virtual void Start()
	{
		GameObject goRoot = GameObject.Find("SRoot");
		if (null == goRoot)
		{
			return;
		}
		_manager = goRoot.GetComponent<T3ButtonManager>();
		if (null != _manager)
		{
			_manager.AddButtonListener(this);
		}
	}

	protected virtual void OnDestroy()
	{
		if (null != _manager)
		{
			_manager.RemoveButtonListener(this);
			_manager = null;
		}
	}

	public virtual void OnTouchDown()
	{
		_bPress = true;
		UpdateImage();
	}

	public virtual void OnTouchUp()
	{
		_bPress = false;
		UpdateImage();
	}

	public virtual void OnTouchUpImage()
	{
		_bPress = false;
		UpdateImage();
	}

	public virtual void SetChecked(bool bChecked)
	{
		_bChecked = bChecked;
		UpdateImage();
	}

	public virtual void SetCollide(bool bCollide)
	{
		// The collider is what a touch hits; a button made without one gets one to switch off.
		Collider col = GetComponent<Collider>();
		if (null == col)
		{
			col = gameObject.AddComponent<Collider>();
		}
		col.enabled = bCollide;
	}

	public virtual void SetEnable(bool bEnable)
	{
		_bEnable = bEnable;
		SetCollide(bEnable);
		UpdateImage();
	}

	public virtual void SetImage(string strNormal, string strPress = "", string strDisable = "")
	{
		_bAtlasImage = false;
		_strImageNormal = strNormal ?? string.Empty;
		_strImagePress = strPress ?? string.Empty;
		_strImageDisable = strDisable ?? string.Empty;
		UpdateImage();
	}

	/// <summary>
	/// Writes strText to the T3DynamicFont on the child named strChild ("font", "dfont").
	/// </summary>
	public virtual T3DynamicFont SetText(string strChild, string strText)
	{
		Transform tr = transform.Find(strChild);
		if (null == tr)
		{
			return null;
		}
		T3DynamicFont font = tr.GetComponent<T3DynamicFont>();
		if (null == font)
		{
			return null;
		}
		font.SetText(strText);
		return font;
	}

	protected void UpdateImage()
	{
		string strName = strImage;
		if (string.IsNullOrEmpty(strName))
		{
			return;
		}
		exSprite spr = sprite;
		if (null == spr)
		{
			return;
		}
		if (_bAtlasImage)
		{
			AMisc.SetAtlasImage(spr, strName);
		}
		else
		{
			AMisc.SetImage(spr, strName);
		}
	}
}
