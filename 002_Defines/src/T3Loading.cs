/*
 * Drives a loading-spinner popup that other code reaches through the static instance set in Awake;
 * the spinner cycles six atlas frames every 0.1 seconds. SetVisible shows or hides the popup and
 * resets the timeout state. In reconnect mode, after 30 seconds a reconnect button replaces the
 * spinner unless a PopupReconnect object exists. Pressing the button sets _bCompulsionReconnect
 * and disconnects all sockets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class T3Loading : PopupScene
{
	public static T3Loading _this;

	private List<string> _listTexture;

	private exSprite _sprLoading;

	public T3BaseButton _btnReconnect;

	public T3DynamicFont _dfontReconnectFont;

	public T3DynamicFont _dfontLoading;

	private int _iIdx;

	private float _fTime;

	private bool _bReconnect;

	private bool _bRun;

	private float _fTimeOut;

	private bool _bTimeOut;

	public bool _bCompulsionReconnect;

	private int loadingSpriteCount = 6;

	private string textureFileName = "loading";

	private float _fTimeOutMax = 30f;

	public override void Awake()
	{
		base.Awake();
		AMisc.SetTextDynamic(this._dfontReconnectFont, StringData.dicNetworkMsg[31].GetDesc());
		// childInit must run before FixedUpdate or SetVisible touch _sprLoading or _listTexture.
		this.childInit();
		T3Loading._this = this;
		this._iIdx = 0;
		this._fTime = 0f;
	}

	private new void FixedUpdate()
	{
		if (T3Loading._this._bReconnect && !this._bTimeOut)
		{
			this._fTimeOut += Time.deltaTime;
			if (this._fTimeOut >= this._fTimeOutMax)
			{
				this._bTimeOut = true;
				if (null == GameObject.Find("PopupReconnect"))
				{
					this._sprLoading.gameObject.SetActive(false);
					this._btnReconnect.gameObject.SetActive(true);
					BaseScene.Toast(StringData.dicNetworkMsg[35].GetDesc(), 5f);
				}
				// Only the tick on which the timeout fires skips the frame step; later ticks fall
				// through because _bTimeOut stays true.
				return;
			}
		}
		this._fTime += Time.deltaTime;
		if (0.1f < this._fTime)
		{
			this._fTime = 0f;
			int indexByName = this._sprLoading.atlas.GetIndexByName(this._listTexture[this._iIdx]);
			// A name missing from the atlas leaves _iIdx unchanged, so the same name is tried
			// again every 0.1 seconds.
			if (indexByName != -1)
			{
				this._sprLoading.SetSprite(this._sprLoading.atlas, indexByName, false);
				this._iIdx++;
				if (this._listTexture.Count <= this._iIdx)
				{
					this._iIdx = 0;
				}
				this._sprLoading.Commit();
			}
		}
	}

	/// <summary>
	/// There is no null check on _this, so Awake must have run first, unlike in IsRun and SetRun.
	/// </summary>
	public static void SetVisible(bool bRun, bool bReconnect)
	{
		T3Loading._this._bReconnect = bReconnect;
		T3Loading._this._fTimeOut = 0f;
		T3Loading._this._bTimeOut = false;
		T3Loading._this._bCompulsionReconnect = false;
		T3Loading._this._sprLoading.gameObject.SetActive(true);
		T3Loading._this._btnReconnect.gameObject.SetActive(false);
		T3Loading._this._bRun = bRun;
		T3Loading._this.gameObject.SetActive(bRun);
	}

	public static bool IsRun()
	{
		return !(null == T3Loading._this) && T3Loading._this._bRun;
	}

	public static void SetRun(bool bRun)
	{
		if (null == T3Loading._this)
		{
			return;
		}
		T3Loading._this._bRun = bRun;
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		int iTag = button.iTag;
		if (iTag == 11302)
		{
			this._sprLoading.gameObject.SetActive(true);
			this._btnReconnect.gameObject.SetActive(false);
			// _bTimeOut is not cleared here, so the timeout only restarts after SetVisible.
			this._bCompulsionReconnect = true;
			ClientSocketManager.DisconnectAll();
		}
	}

	private void childInit()
	{
		this._sprLoading = this.transform.Find("Ball").GetComponent<exSprite>();
		this._listTexture = new List<string>();
		for (int i = 0; i < this.loadingSpriteCount; i++)
		{
			// D2 pads to two digits, giving loading00 to loading05 for a count of 6.
			string item = "loading" + string.Format("{0:D2}", i);
			this._listTexture.Add(item);
		}
	}
}
