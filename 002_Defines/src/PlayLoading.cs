/*
 * Shows a looping loading animation as a single instance. InstantiatePrefab creates it from a
 * cached prefab unless one already exists. Awake registers it and builds the frame names motion1
 * to motion6. FixedUpdate advances one frame every 0.1 s, wrapping back to the first.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayLoading : PopupScene
{
	static public PlayLoading _this;
	// --------------------------------------------------
	static GameObject _goPrefab;
	// --------------------------------------------------
	public static void DeDestroy()
	{
		_this = null;
		_goPrefab = null;
	}

	public static void InstantiatePrefab()
	{
		if (null != _this)
			return;

		if (null == _goPrefab)
			_goPrefab = (GameObject)Resources.Load("Prefab/Progress/PlayLoading");

		GameObject.Instantiate(_goPrefab);
	}

	public override void Awake()
	{
		base.Awake();
		childInit();
		_this = this;
	}

	void FixedUpdate()
	{
	
		_fTime += Time.deltaTime;

		// Each frame is looked up by name in the sprite's atlas. After the sixth frame, _iIdx
		// wraps to 0.
		if (0.1f < _fTime)
		{
			_fTime = 0;
			int iIndex = _sprLoading.atlas.GetIndexByName(_listTexture[_iIdx]);
			_sprLoading.SetSprite(_sprLoading.atlas, iIndex);
			_iIdx++;
			if (_listTexture.Count <= _iIdx)
			{
				_iIdx = 0;
			}

			_sprLoading.Commit();
	}
	}

	/// <summary>
	/// Calls go through _this, so an instance must exist. True activates the instance and marks it
	/// running; false destroys it at once.
	/// </summary>
	public static void SetVisible(bool bRun)
	{
		_this._bRun = bRun;
		_this._sprLoading.gameObject.SetActive(true);
		if (false == bRun)
		{
			GameObject.DestroyImmediate(_this.gameObject);
		}
		else
		{
			_this.gameObject.SetActive(bRun);
		}
	}

	public static bool IsRun()
	{
		if (null == _this)
			return false;

		return _this._bRun;
	}

	private void childInit()
	{
		_sprLoading = this.transform.Find("Ball").GetComponent<exSprite>();

		_listTexture = new List<string>();

		// With loadingSpriteCount 6, this yields "motion1" through "motion6".
		for (int i = 0; i < loadingSpriteCount; ++i)
		{
			_listTexture.Add(textureFileName + string.Format ("{0}", (i + 1)));
		}
	}

	private bool _bRun = false;

	private exSprite _sprLoading;
	private int _iIdx = 0;
	private float _fTime = 0.0f;
	List<string> _listTexture;
	int loadingSpriteCount = 6;
	string textureFileName = "motion";
}
