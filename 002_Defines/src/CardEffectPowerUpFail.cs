/*
 * Plays a timed card power-up sequence that ends in a failure effect, driven by a step counter in
 * Update. EffectCardJoin, called from Start, spawns the upgrade prefabs around the card in _goMove
 * and starts an iTween fade whose completion calls EffectFadeIn by name. Update then counts _fTime
 * down through steps 1 to 4, with EffectPowerUp and EffectCard each moving to the next step and
 * resetting the timer. The stages last 0.2, 2.4, 1 and 2 seconds, so _delEffectUpdate fires about
 * 3.6 seconds in and _delEffectEnd about 5.6 seconds in, after Destroty removes the spawned
 * objects.
 */
using UnityEngine;

public class CardEffectPowerUpFail : CardEffectBase
{
	private GameObject _goEffectPowerUp01;
	private GameObject _goEffectPowerUp02;
	private GameObject _goEffectPowerUpPlayer;
	private GameObject _goEffectPowerUpFail;
	
	/// <summary>
	/// Current stage of the sequence; it stays 0, leaving Update idle, until EffectCardJoin sets
	/// it.
	/// </summary>
	private int _iStep = 0;
	/// <summary>
	/// Cleared once the effect has ended, which stops Update from advancing any further.
	/// </summary>
	private bool _bPowerUp = true;
		
	void Destroty()
	{
		GameObject.DestroyImmediate(_goEffectPowerUp01);
		GameObject.DestroyImmediate(_goEffectPowerUp02);
		GameObject.DestroyImmediate(_goEffectPowerUpPlayer);
		GameObject.DestroyImmediate(_goEffectPowerUpFail);
	}
	
	void Start()
	{
		EffectCardJoin();
	}
	
	void EffectCardJoin()
	{
		// Without a card to animate, the effect ends at once: Destroty runs, the end delegate is
		// called and Update stops stepping.
		if(null != _goMove)
		{
			_iStep = 1;
			_fTime = 0.2f;
			
			_goEffectPowerUp01 = EffectPlay("Effect/Prefab/Cardup/C_Upgrade01");
			_goEffectPowerUp01.transform.name = "EffectPowerUp01";
			_goEffectPowerUp01.transform.parent = gameObject.transform;
			_goEffectPowerUp01.transform.localPosition = new Vector3(-10, -12, -30);
			
			_goEffectPowerUpPlayer = EffectPlay("Effect/Prefab/Cardup/C_UpgradeItem");
			_goEffectPowerUpPlayer.transform.name = "EffectPowerUpItem";
			_goEffectPowerUpPlayer.transform.parent = gameObject.transform;
			_goEffectPowerUpPlayer.transform.position = new Vector3(_goMove.transform.position.x, _goMove.transform.position.y+5, _goMove.transform.position.z-5);
			
			_goMove.transform.localScale = new Vector3(1.7f, 1.7f, 1);
			
			SCard._this._cameraCard.depth = 9;
			
			_goEffectPowerUp02 = EffectPlay("Effect/Prefab/Cardup/C_Upgrade02");
			_goEffectPowerUp02.transform.name = "EffectPowerUp02";
			_goEffectPowerUp02.transform.parent = gameObject.transform;
			_goEffectPowerUp02.transform.localPosition = new Vector3(10, -2, -100);
			
			// The oncomplete handler is named by a string, so renaming EffectFadeIn would stop the
			// fade-out from starting.
			iTween.FadeTo(_goMove, iTween.Hash("alpha", 1, "time", 0.1f, "oncompletetarget", gameObject, "oncomplete", "EffectFadeIn"));
		}
		else
		{
			Destroty();
			
			if(null != _delEffectEnd)
				_delEffectEnd();
			_bPowerUp = false;
		}
	}
	
	void EffectFadeIn()
	{
		float fDelay = 0.4f;
		float fTime = 1;
		float fMove = -200;
		
		iTween.EaseType easeOut = iTween.EaseType.easeOutSine;
		iTween.EaseType easeIn = iTween.EaseType.easeOutSine;
		// After a 0.4 s delay the card fades out over 1 s while it and the item effect both slide
		// 200 units left, running alongside the Update timer.
		iTween.FadeTo(_goMove, iTween.Hash("alpha", 0, "easeType", easeOut, "delay", fDelay, "time", fTime));
		iTween.MoveBy(_goMove, iTween.Hash("x", fMove, "easeType", easeIn, "delay", fDelay, "time", fTime));
		iTween.MoveBy(_goEffectPowerUpPlayer.gameObject, iTween.Hash("x", fMove, "easeType", easeIn, "delay", fDelay, "time", fTime));
	}
	
	void EffectPowerUp()
	{
		_iStep = 2;
		_fTime = 2.4f;
	}
	
	void EffectCard()
	{
		_iStep = 3;
		_fTime = 1;
		
		// The second upgrade effect is swapped for the failure effect, and the shake moves this
		// whole object, so its child effects shake with it.
		GameObject.DestroyImmediate(_goEffectPowerUp02);
		_goEffectPowerUpFail = EffectPlay("Effect/Prefab/Cardup/C_FAIL");
		_goEffectPowerUpFail.transform.name = "EffectPowerUpFail";
		_goEffectPowerUpFail.transform.parent = gameObject.transform;
		_goEffectPowerUpFail.transform.localPosition = new Vector3(-15, -12, 0);
	
		iTween.ShakePosition(gameObject, iTween.Hash("x", 20, "y", 20, "easeType", iTween.EaseType.easeOutQuart, "time", 0.4f));
	}
	
	void Update()
	{
		if(true == _bPowerUp)
		{
			switch(_iStep)
			{
				case 1:
					_fTime -= Time.deltaTime;
					if(0.0f >= _fTime)
					{
						EffectPowerUp();
					}
					break;
				case 2:
					_fTime -= Time.deltaTime;
					if(0.0f >= _fTime)
					{
						EffectCard();
					}
					break;
				case 3:
					_fTime -= Time.deltaTime;
					if(0.0f >= _fTime)
					{
						_iStep = 4;
						_fTime = 2;
						if(null != _delEffectUpdate)
							_delEffectUpdate();
					}
					break;
				case 4:
					_fTime -= Time.deltaTime;
					if(0.0f >= _fTime)
					{
						Destroty();
						
						if(null != _delEffectEnd)
							_delEffectEnd();
						_bPowerUp = false;
					}
					break;
			}
		}
	}
	
	public CardEffectPowerUpFail()
	{
		
	}
}
