/*
 * Base for card effect components: it holds a countdown timer shared with subclasses, the update
 * and end callbacks, and the card object to move. It also provides helpers that spawn an effect
 * prefab under this object and place effect objects. Callers set the callbacks and the moved
 * object before the subclass's Start runs, because Start reads them.
 */
using UnityEngine;
using System.Collections;

public class CardEffectBase : MonoBehaviour {

	protected float					_fTime;
	
	protected SCard.EffectDelegate	_delEffectUpdate;
	protected SCard.EffectDelegate	_delEffectEnd;
	
	protected GameObject			_goMove;
	
	public void SetEffectUpdate(SCard.EffectDelegate delEffectUpdate)
	{
		_delEffectUpdate = delEffectUpdate;
	}
	
	public void SetEffectEnd(SCard.EffectDelegate delEffectEnd)
	{
		_delEffectEnd = delEffectEnd;
	}
	
	public void SetEffectMoveGo(GameObject goMove)
	{
		_goMove = goMove;
	}
	
	public virtual void EndEffect()
	{
	}
	
	protected GameObject EffectPlay(string strPath)
	{
		// Loads the prefab from the Resources path and strips the clone suffix from its name. It
		// then parents the prefab under this object, keeping the prefab's own local position, and
		// starts its animation 0.2 seconds later.
		GameObject goEffect = (GameObject)Instantiate(Resources.Load(strPath));
		goEffect.name = goEffect.name.Replace("(Clone)", string.Empty);
		
		Vector3 vLocalPos = goEffect.transform.localPosition;
		T3BaseObject.SetParent(goEffect, gameObject, vLocalPos);
		
		StartCoroutine(EffectCoroutine(goEffect));
		
		return goEffect;
	}
	
	IEnumerator EffectCoroutine(GameObject go)
	{
		yield return new WaitForSeconds(0.2f);
		
		AMisc.PlayAni(go);
	}
	
	protected void SetEffectObject(GameObject Effect, string Name, Transform trParent, Vector3 localPos, Vector3 localScale = default(Vector3))
	{
		if (null == Effect)
		{
			return;
		}
		
		// A zero scale, which is the default, becomes one, so a zero scale cannot be requested.
		if (localScale == Vector3.zero)
		{
			localScale = Vector3.one;
		}
		
		Effect.transform.name = Name;
		Effect.transform.parent = trParent;
		Effect.transform.localPosition = localPos;
		Effect.transform.localScale = localScale;
	}
}
