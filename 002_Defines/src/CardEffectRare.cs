/*
 * Plays a timed card power-up sequence that finishes with a rare reveal, stepped by a countdown in
 * Update. EffectCardJoin, called from Start, spawns the upgrade prefabs around the card in _goMove
 * and starts an iTween fade whose completion calls EffectFadeIn by name. Update then walks _iStep
 * from 1 to 4, with EffectPowerUp and EffectCard each moving to the next step and resetting
 * _fTime. The stages last 0.2, 2.7, 3 and 2 seconds, so _delEffectUpdate fires about 5.9 seconds
 * in and _delEffectEnd about 7.9 seconds in, just after Destroty removes every spawned object.
 */
using UnityEngine;

public class CardEffectRare : CardEffectBase
{
	private GameObject _goEffectPowerUp01;
	private GameObject _goEffectPowerUp02;
	private GameObject _goEffectPowerUpPlayer;
	private GameObject _goEffectRare;
	private GameObject _goEffectRareBack;
	
	private int _iStep = 0;
	private bool _bPowerUp = true;
	/// <summary>
	/// Removes each spawned effect; runs both on the early exit when _goMove is null and when step
	/// 4 expires.
	/// </summary>
	void Destroty()
	{
		GameObject.DestroyImmediate(_goEffectPowerUp01);
		GameObject.DestroyImmediate(_goEffectPowerUp02);
		GameObject.DestroyImmediate(_goEffectPowerUpPlayer);
		GameObject.DestroyImmediate(_goEffectRare);
		GameObject.DestroyImmediate(_goEffectRareBack);
	}
	
	
	void Start()
	{
		EffectCardJoin();
	}
	
	void EffectCardJoin()
	{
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
		iTween.FadeTo(_goMove, iTween.Hash("alpha", 0, "easeType", easeOut, "delay", fDelay, "time", fTime));
		iTween.MoveBy(_goMove, iTween.Hash("x", fMove, "easeType", easeIn, "delay", fDelay, "time", fTime));
		iTween.MoveBy(_goEffectPowerUpPlayer.gameObject, iTween.Hash("x", fMove, "easeType", easeIn, "delay", fDelay, "time", fTime));
	}
	
	void EffectPowerUp()
	{
		_iStep = 2;
		_fTime = 2.7f;
	}
	void EffectCard()
	{
		_iStep = 3;
		// The rare objects appear here, 2.9 seconds in (0.2 plus 2.7), and stay for this 3 second
		// stage plus the 2 second hold of step 4.
		_fTime = 3;
		
		// Loaded straight from Resources rather than through EffectPlay; both rare layers share
		// one local position under this object.
		_goEffectRare = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/Rare_Front")));
		_goEffectRare.transform.name = "EffectRare";
		_goEffectRare.transform.parent = gameObject.transform;
		_goEffectRare.transform.localPosition = new Vector3(-18, -3, 200);
		
		_goEffectRareBack = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/Rare_Back")));
		_goEffectRareBack.transform.name = "EffectRareBack";
		_goEffectRareBack.transform.parent = gameObject.transform;
		_goEffectRareBack.transform.localPosition = new Vector3(-18, -3, 200);
	}
	
	void Update()
	{
		if(true == _bPowerUp)
		{
			switch(_iStep)
			{
				case 1:
					_fTime -= Time.deltaTime;
					// Any overshoot past zero is dropped, since each stage sets _fTime to a fixed
					// value instead of adding to the remainder.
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
						// Step 4 is a final 2 second hold: _delEffectUpdate fires now, and the
						// cleanup and _delEffectEnd follow when it expires.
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
}
