/*
 * Shows a position-up effect: a button effect always, and an arrow over one of 18 grid slots when
 * an index was set beforehand. The update callback runs at the end of Start. After 1.6 seconds,
 * Update restores the card camera depths and invokes the end callback on each frame.
 */
using UnityEngine;

public class CardEffectPosition : CardEffectBase {

	private GameObject	_goEffectPositionButton;
	private GameObject	_goEffectPositionArrow;
	
	/// <summary>
	/// -1 means no arrow, so SetPositionIndex must run before Start for the arrow to appear.
	/// </summary>
	private int			_iIndex = -1;
	
	private float[]		_afX = {113.5f, 69.0f, 158.0f};
	private float[]		_afY = {112.5f, 82.0f, 51.5f, 21.0f, -9.5f, -40.0f};
	
	void Destroy()
	{
		if (null != _goEffectPositionButton)
		{
			Destroy(_goEffectPositionButton);
			_goEffectPositionButton = null;
		}
		
		if (null != _goEffectPositionArrow)
		{
			Destroy(_goEffectPositionArrow);
			_goEffectPositionArrow = null;
			
			SCard._this._cameraCard.depth = 9.0f;
			SCard._this._cameraCardBack.depth = 8.0f;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		_fTime = 1.6f;
		
		if (0 <= _iIndex)
		{
			// The index maps to column index mod 3 and row index div 3, so index 4 gives x 69.0
			// and y 82.0.
			float fX = _afX[_iIndex % 3];
			float fY = _afY[_iIndex / 3];
			
			_goEffectPositionArrow = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/PositionUp_arrow"))) ;
			_goEffectPositionArrow.transform.name = "EffectPositionArrow";
			_goEffectPositionArrow.transform.parent = gameObject.transform;
			_goEffectPositionArrow.transform.localPosition = new Vector3(fX, fY, 50.0f);
			
			// Raises both card cameras by one while the arrow shows; Update and Destroy put them
			// back at 9 and 8.
			SCard._this._cameraCard.depth = 10.0f;
			SCard._this._cameraCardBack.depth = 9.0f;
		}
		
		_goEffectPositionButton = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/PositionUp_buttom"))) ;
		_goEffectPositionButton.transform.name = "EffectPositionButton";
		_goEffectPositionButton.transform.parent = gameObject.transform;
		_goEffectPositionButton.transform.localPosition = new Vector3(108.5f, 27f, -20.0f);
		
		if (null != _delEffectUpdate)
		{
			_delEffectUpdate();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		_fTime -= Time.deltaTime;
		if (0.0f >= _fTime)
		{
			SCard._this._cameraCard.depth = 9.0f;
			SCard._this._cameraCardBack.depth = 8.0f;
			
			if (null != _delEffectEnd)
			{
				_delEffectEnd();
			}
		}
	}
	
	public void SetPositionIndex(int	iIndex)
	{
		_iIndex = iIndex;
	}
}
