using UnityEngine;

/// <summary>
/// Short message shown over the screen for a few seconds. The object stays active so that
/// GameObject.Find("Toast") keeps finding it; only the label is shown and hidden.
/// </summary>
public class T3Toast : MonoBehaviour
{
	public T3DynamicFont _dfontMessage;

	public string _strMessage = string.Empty;
	public bool _bShow = false;

	private float _fTime = 0f;

	void Start()
	{
		if (!_bShow)
		{
			SetVisible(false);
		}
	}

	void Update()
	{
		if (!_bShow)
		{
			return;
		}
		_fTime -= Time.deltaTime;
		if (_fTime <= 0f)
		{
			Hide();
		}
	}

	public void Message(string strMessage, float fSec)
	{
		_strMessage = strMessage ?? string.Empty;
		_fTime = fSec;
		if (null != _dfontMessage)
		{
			_dfontMessage.SetText(_strMessage);
		}
	}

	public void Show()
	{
		_bShow = true;
		SetVisible(true);
	}

	public void Hide()
	{
		_bShow = false;
		SetVisible(false);
	}

	private void SetVisible(bool bVisible)
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.SetActive(bVisible);
		}
	}
}
