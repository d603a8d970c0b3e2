/*
 * Shows a popup whose title and description come from the DORMANTREWARD text table, and closes it
 * when the exit button is pressed. InstantiatePrefab creates one cached instance, or reuses it,
 * and hands it its parameters. PreStart reads a byte from them and starts MoveIn. MoveIn waits one
 * second, then MoveIn2 drops the panel to y 0 and scales it from 0.2 to full size. The exit button
 * runs MoveOut, which shrinks the panel again and then destroys the object.
 */
using UnityEngine;
using System.Collections;

public class DormantReward : PopupScene {
	/// <summary>
	/// Only one popup exists while this is set. Unity treats a destroyed object as equal to null,
	/// so after MoveOutTweenEnd the next InstantiatePrefab call builds a new one.
	/// </summary>
	public static GameObject _goPrefab;
	public GameObject _goPopup;
	public T3DynamicFont	_dfontTitle;
	public T3DynamicFont	_dfontDescription;
	public T3DynamicFont	_dfontBackFont;


	public static void DeDestroy()
	{
		_goPrefab = null;
	}

	/// <summary>
	/// 프리팹을 생성하고 게임 씬에 넣는다.
	/// </summary>
	public static void InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		if (null == _goPrefab)
		{
			_goPrefab = Instantiate(Resources.Load("Prefab/Home/DormantReward")) as GameObject;
			_goPrefab.name = "DormantReward";
		}
		
		// The parameters are stored before reparenting, and PreStart reads them later.
		_goPrefab.GetComponent<DormantReward>().SetPreStartParams(aParam);
		T3BaseObject.SetParent(_goPrefab, goParent);
	}

	public override void Start()
	{
		base.Start();
		AMiscGame.SetGameText(_dfontBackFont, 572);
	}

	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		// The first parameter must be a boxed byte. Unboxing a boxed int here throws
		// InvalidCastException.
		byte byAbnormalState = (byte)aoParam[0];

		MoveIn(byAbnormalState);
	}

	public void MoveIn(byte byAbnormalState)
	{
		AMisc.SetTextDynamic(_dfontTitle, StringData.GetStringFromGameText(T3Lua.GetString("DORMANTREWARD", 1)));
	AMisc.SetTextDynamic(_dfontDescription, StringData.GetStringFromGameText(T3Lua.GetString("DORMANTREWARD", 2)));
		// The panel sits at y 800 during the one-second UpdateTime wait, until MoveIn2 moves it to
		// y 0.
		_goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 800f, _goPopup.transform.localPosition.z);

		iTween.UpdateTime(this.gameObject,
		                  iTween.Hash(
			"time", 1f,
			"oncompletetarget", this.gameObject,
			"oncomplete", "MoveIn2"));
	}	

	void MoveIn2()
	{
		_goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 0f, _goPopup.transform.localPosition.z);
		_goPopup.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
	
		iTween.ScaleTo(_goPopup,
		               iTween.Hash(
			"x", 1.0f,
			"y", 1.0f,
			"easeType", iTween.EaseType.easeOutBack,
			"time", 0.4f,
			"oncompletetarget", this.gameObject,
			"oncomplete", "MoveInTweenEnd"));
	}

	void MoveInTweenEnd()
	{
	}

	void MoveOut()
	{
		iTween.ScaleTo(_goPopup,
		               iTween.Hash(
			"x", 0.2f,
			"y", 0.2f,
			"easeType", iTween.EaseType.easeInBack,
			"time", 0.2f,
			"oncompletetarget", this.gameObject,
			"oncomplete", "MoveOutTweenEnd"));
	}

	void MoveOutTweenEnd()
	{
		// Destroying the object also ends the popup's lifetime for the static _goPrefab check.
		Destroy (this.gameObject);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{		
		int iTag = button.iTag;

		if (iTag == (int)E_BTN_TAG.EXIT)
		{
		    MoveOut();
			return;
		}
	}

	GameObject EffectPlay( string strPath)
	{
		GameObject effectObj = Instantiate(Resources.Load(strPath)) as GameObject;
		// The "(Clone)" suffix is removed so the effect keeps its resource name.
		effectObj.name = effectObj.name.Replace("(Clone)", string.Empty);;
		
		Vector3 v3Pos = effectObj.transform.localPosition;
		T3BaseObject.SetParent(effectObj, this.gameObject, v3Pos);
		
		StartCoroutine(EffectCoroutine(effectObj));
		
		return effectObj;
	}
	
	IEnumerator EffectCoroutine(GameObject go)
	{
		// The effect is parented first, and its animation starts 0.2 seconds later.
		yield return new WaitForSeconds(0.2f);
		AMisc.PlayAni(go);
	}
}
