/*
 * Plays a level-up effect. Back and front effects appear at start, then one star per level, up to
 * the selected player's cost level, is spawned in a row over about one second. A 0.8 second pause
 * follows, then the update callback fires once, and about a second later the end callback fires.
 * The shared countdown _fTime drives every phase in Update, while _iLevelCrt runs from 0 to max
 * plus one and selects the phase.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardEffectLevelUp : CardEffectBase {

	
	private GameObject	_goEffectLevelUp;
	private GameObject	_goEffectLevelUpBack;
	
	private int			_iLevelMax;
	private int			_iLevelCrt;
	
	private List<GameObject> _listEffectStar = new List<GameObject>();
	
	private float		_fTimeStar = 1.0f;
	
	private bool		_bUpdate = true;

	void Destroy()
	{
		if (null != _goEffectLevelUp)
		{
			Destroy(_goEffectLevelUp);
			_goEffectLevelUp = null;
		}
		
		if (null != _goEffectLevelUpBack)
		{
			Destroy(_goEffectLevelUpBack);
			_goEffectLevelUpBack = null;
		}
		
		for (int i = 0; i < _listEffectStar.Count; ++i)
		{
			GameObject.Destroy (_listEffectStar[i]);
		}
		
		_listEffectStar.Clear();
	}
	
	// Use this for initialization
	void Start () 
	{
		// max
		_iLevelMax		= SCard._this._stSelectPlayer.iCostLevel;
		
		_iLevelCrt		= 0;
		
		// Spreads the stars over one second in total: a max of 5 gives 0.2 seconds between stars,
		// and the first star waits 0.1 seconds.
		_fTimeStar		/= _iLevelMax;
		_fTime			= 0.1f;
		
		_goEffectLevelUpBack = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/LVup_Back"))) ;
		_goEffectLevelUpBack.transform.name = "EffectLevelUpBack";
		_goEffectLevelUpBack.transform.parent = gameObject.transform;
		_goEffectLevelUpBack.transform.localPosition = new Vector3(5, 0, -50.0f);
		
		_goEffectLevelUp = (GameObject)Instantiate(Resources.Load(string.Format("Effect/Prefab/Cardup/LVup_Front"))) ;
		_goEffectLevelUp.transform.name = "EffectLevelUp";
		_goEffectLevelUp.transform.parent = gameObject.transform;
		_goEffectLevelUp.transform.localPosition = new Vector3(5, 0, -50.0f);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (_iLevelCrt < _iLevelMax)
		{
			_fTime -= Time.deltaTime;
			if (0.0f >= _fTime)
			{
				GameObject goEffectLevelUpStar = (GameObject)Instantiate (Resources.Load (string.Format ("Effect/Prefab/Cardup/LVup_Star"))) ;
				goEffectLevelUpStar.transform.name = "EffectLevelUp" + _iLevelCrt;
				goEffectLevelUpStar.transform.parent = gameObject.transform;
				// Each star steps 10.7 units right from -71, so the third star sits at -49.6. The
				// height follows the prefab's scale, so a scale of 1 gives -40.
				goEffectLevelUpStar.transform.localPosition = new Vector3(-71 + 10.7f * _iLevelCrt, -28 + -12 * goEffectLevelUpStar.transform.localScale.x, 0);
				_listEffectStar.Add(goEffectLevelUpStar);
				
				++_iLevelCrt;
				// Adding rather than resetting carries the frame's overshoot into the next
				// interval.
				_fTime += _fTimeStar;
			}
		}
		else if (_iLevelCrt == _iLevelMax)
		{
			_fTime -= Time.deltaTime;
			if (0.0f >= _fTime)
			{
				++_iLevelCrt;
				
				_fTime += 0.8f;
			}
		}
		else
		{
			_fTime -= Time.deltaTime;
			
			if (_bUpdate)
			{
				if (0.0f >= _fTime)
				{
					if (null != _delEffectUpdate)
					{
						_delEffectUpdate();
					}
					
					// Schedules the end callback one second after the update callback.
					++_fTime;
					
					_bUpdate = false;
				}
			}
			else
			{
				// Once that second passes, the end callback is invoked on every frame while this
				// component keeps updating.
				if (0.0f >= _fTime)
				{
					if (null != _delEffectEnd)
					{
						_delEffectEnd();
					}
				}
			}
		}
	}
}
