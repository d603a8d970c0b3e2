/*
 * Shows a back and a front card-upgrade effect for 1.6 seconds, calling _delEffectUpdate from
 * Start and _delEffectEnd from Update once the timer runs out.
 */
using UnityEngine;

public class CardEffectUpgrade : CardEffectBase 
{
	private GameObject _goEffectCardUp;
	private GameObject _goEffectCardUpBack;
	
	/// <summary>
	/// The null checks plus clearing the fields make a second call do nothing.
	/// </summary>
	public void Destroy()
	{
		if(null != _goEffectCardUp)
		{
			Destroy(_goEffectCardUp);
			_goEffectCardUp = null;
		}
		
		if(null != _goEffectCardUpBack)
		{
			Destroy(_goEffectCardUpBack);
			_goEffectCardUpBack = null;
		}
	}
	
	void Start()
	{
		_fTime = 1.6f;
		_goEffectCardUpBack = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/Up_Back")));
		Vector3 effectPostion = new Vector3(-21, 0, 250);
		SetEffectObject(_goEffectCardUpBack, "EffectCardUpBack", gameObject.transform, effectPostion);
		
		_goEffectCardUp = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/Up_Front")));
		Vector3 effectPostion2 = new Vector3(-24, 0, 300);
		SetEffectObject(_goEffectCardUp, "EffectCardUp", gameObject.transform, effectPostion2);
		
		if(null != _delEffectUpdate)
			_delEffectUpdate();
	}
	
	void Update()
	{
		_fTime -= Time.deltaTime;
		// Nothing resets or stops the countdown, so after expiry the end delegate is invoked again
		// on each later frame.
		if(0.0f >= _fTime)
		{
			if(null != _delEffectEnd)
				_delEffectEnd();
		}
	}
}
