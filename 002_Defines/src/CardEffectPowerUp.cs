/*
 * Plays a power-up sequence on the card held in _goMove; with no card set, Start cleans up and
 * calls the end callback at once. An iTween fade on the card hands control to EffectFadeIn.
 * Meanwhile Update walks _iStep from 1 to 4 on the shared countdown: 0.2 s, then 2.7 s, then
 * success effects for 1.0 s and the update callback. About 2 s later come cleanup and the end
 * callback, and clearing _bPowerUp stops Update.
 */
using UnityEngine;

public class CardEffectPowerUp : CardEffectBase 
{
	private GameObject	_goEffectPowerUp01;					// 카드 모여드는
	private GameObject	_goEffectPowerUp02;					// 카드 이펙트
	private GameObject	_goEffectPowerUpPlayer;				// 플레이어 이펙트
	
	
	// update 시
	private GameObject	_goEffectPowerUpSuccess;			// 성공 이펙트
	private GameObject	_goEffectPowerUpSuccessBack;		// 성공 이펙트 back
	private GameObject	_goEffectPowerUpSilver;				// 강화 파편 

	/// <summary>
	/// Phase of the Update state machine; each phase handler sets the next value and its countdown.
	/// </summary>
	private int			_iStep;
	
	private bool		_bPowerUp = true;
	
	/// <summary>
	/// Destroys all six effect objects at once rather than at the end of the frame.
	/// </summary>
	void Destroty()
	{
		DestroyImmediate(_goEffectPowerUp01);
		DestroyImmediate(_goEffectPowerUp02);
		DestroyImmediate(_goEffectPowerUpPlayer);
		
		DestroyImmediate(_goEffectPowerUpSuccess);
		DestroyImmediate(_goEffectPowerUpSuccessBack);
		DestroyImmediate(_goEffectPowerUpSilver);
	}

	// Use this for initialization
	void Start () 
	{
		EffectCardJoin();
	}
	
	void EffectCardJoin()
	{
		if (null != _goMove)
		{
			_iStep = 1;
			_fTime = 0.2f;
			
			// 이펙트 시작
			_goEffectPowerUp01 = EffectPlay("Effect/Prefab/Cardup/C_Upgrade01");
			_goEffectPowerUp01.transform.name = "EffectPowerUp01";
			// EffectPlay already parented this object; the explicit parent and local position here
			// replace the prefab's own offset.
			_goEffectPowerUp01.transform.parent = gameObject.transform;
			_goEffectPowerUp01.transform.localPosition = new Vector3(-10, -12, -30);
			
			// 플레이어 카드
			_goEffectPowerUpPlayer = EffectPlay("Effect/Prefab/Cardup/C_UpgradeItem");
			_goEffectPowerUpPlayer.transform.name = "EffectPowerUpItem";
			_goEffectPowerUpPlayer.transform.parent = gameObject.transform;
			// Sets the world position, not the local one: the item effect sits 5 units above the
			// card and 5 units lower on z.
			_goEffectPowerUpPlayer.transform.position = new Vector3(_goMove.transform.position.x, _goMove.transform.position.y + 5.0f, _goMove.transform.position.z - 5.0f);
			
			// 카드 크기
			_goMove.transform.localScale = new Vector3(1.7f, 1.7f, 1.0f);
			
			SCard._this._cameraCard.depth = 9.0f;
			
			// 트레일
			_goEffectPowerUp02 = EffectPlay("Effect/Prefab/Cardup/C_Upgrade02");
			_goEffectPowerUp02.transform.name = "EffectPowerUp02";
			_goEffectPowerUp02.transform.parent = gameObject.transform;
			_goEffectPowerUp02.transform.localPosition = new Vector3(10, -2, -100);
			
			// Fades the card fully in over 0.1 seconds. iTween then calls EffectFadeIn on this
			// object by name, so renaming that method breaks the chain.
			iTween.FadeTo(_goMove, iTween.Hash("alpha", 1.0f,
								"time",			0.1f,
								"oncompletetarget", gameObject, // 시작(파라미터) 게임오브젝트
									"oncomplete", "EffectFadeIn")); // 시작(파라미터) 괄호 있는 함수명.
		}
		else
		{
			Destroty();
			
			if (null != _delEffectEnd)
			{
				_delEffectEnd();
			}
			
			_bPowerUp = false;
		}
	}
	
	void EffectFadeIn()
	{
		float	fDelay					= 0.4f;
		float	fTime					= 1.0f;
		// After a 0.4 second delay, the card fades out while it and the item effect slide 200
		// units left together over one second, so the item stays with the card.
		float	fX						= -200.0f;

		iTween.EaseType iEaseType		= iTween.EaseType.easeOutSine;
		iTween.EaseType iFadeType		= iTween.EaseType.easeOutSine;
		
		iTween.FadeTo(_goMove, iTween.Hash("alpha", 0.0f,
			"easeType",				iEaseType,
			"delay",				fDelay,
			"time",					fTime));
		
		iTween.MoveBy(_goMove, iTween.Hash("x",			fX,
								"easeType",				iFadeType,
								"delay",				fDelay,
								"time",					fTime));
		
		iTween.MoveBy(_goEffectPowerUpPlayer.gameObject, iTween.Hash("x",			fX,
															"easeType",				iFadeType,
															"delay",				fDelay,
										                    "time",					fTime));
	}
		
	void EffectPowerUp()
	{
		_iStep = 2;
		// Only advances the step; this 2.7 second phase is a wait while the earlier effects play.
		_fTime = 2.7f;
		
		
	}
	
	void EffectCard()
	{
		_iStep = 3;
		_fTime = 1.0f;
		
		// Removes the trail effect before the success and fragment effects appear.
		DestroyImmediate(_goEffectPowerUp02);
		
		_goEffectPowerUpSuccess = EffectPlay("Effect/Prefab/Cardup/C_UpgradeFront");
		_goEffectPowerUpSuccess.transform.name = "EffectPowerUpSuccess";
		_goEffectPowerUpSuccess.transform.parent = gameObject.transform;
		_goEffectPowerUpSuccess.transform.localPosition = new Vector3(-34, -1, 250f);
		
		_goEffectPowerUpSuccessBack = EffectPlay("Effect/Prefab/Cardup/C_UpgradeBack");
		_goEffectPowerUpSuccessBack.transform.name = "EffectPowerUpSuccessBack";
		_goEffectPowerUpSuccessBack.transform.parent = gameObject.transform;
		_goEffectPowerUpSuccessBack.transform.localPosition = new Vector3(-34, -1, 250f);
		
		// 파편 
		_goEffectPowerUpSilver = EffectPlay("Effect/Prefab/Cardup/C_UpgradeSilver");
		_goEffectPowerUpSilver.transform.name = "EffectPowerUpSilver";
		_goEffectPowerUpSilver.transform.parent = gameObject.transform;
		_goEffectPowerUpSilver.transform.localPosition = new Vector3(42f, -54, -150f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (_bPowerUp)
		{
			switch (_iStep)
			{
			case 1:
			{
				_fTime -= Time.deltaTime;
				if (0.0f >= _fTime)
				{
					EffectPowerUp();
				}
			}
				break;
				
			case 2:
			{
				_fTime -= Time.deltaTime;
				if (0.0f >= _fTime)
				{
					EffectCard();
				}
			}
				break;
				
			case 3:
			{
				_fTime -= Time.deltaTime;
				
				
				if (0.0f >= _fTime)
				{
					// Step 4 starts its 2 second wait as the update callback fires, so the end
					// callback comes about 2 seconds later.
					_iStep = 4;
					_fTime = 2.0f;
				
					if (null != _delEffectUpdate)
					{
						_delEffectUpdate();
					}
						
					
				}
			}
				break;
				
			case 4:
			{
				_fTime -= Time.deltaTime;
				
				if (0.0f >= _fTime)
				{
					Destroty();
					
					if (null != _delEffectEnd)
					{
						_delEffectEnd();
					}
					
					// Stops Update from running the sequence again.
					_bPowerUp = false;
				}
			}
				break;
			}
		}
	}
}
