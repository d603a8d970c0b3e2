/*
 * Shows the queued promotion images one after another as a popup. InstantiatePrefab checks the
 * tutorial gates and a per-day stamp in PlayerPrefs, takes the next entry of the shared static
 * list and opens the prefab with it. PreStart then loads the image from the png folder under
 * persistentDataPath when the file already exists, or else through the shared WebCacheManager,
 * whose Update is pumped every frame. Closing goes through Confirm, which opens the next entry or,
 * after the last one, writes the stamp and stops.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

public class EventImage : PopupScene
{
	/// <summary>
	/// Shared across popups: the list is the rotation, and _iEventShowNum is the index of the next
	/// entry, advanced each time one is opened.
	/// </summary>
	public static List<Defines.STEvent> _listEvent = new List<Defines.STEvent>();
	private static int _iEventShowNum = 0;
	public GameObject _goFrame;
	public exSprite _sprAdv;
	private static bool _bPeriodOnce = false;
	private static DateTime _dateStart, _dateEnd;
	public T3DynamicFont _dfontOKFont;		// 하단 Ok
	public T3DynamicFont _fontToday;		// 하단 문구
	public T3SpriteButton _btnToday;
	/// <summary>
	/// Checkbox state, kept static so it carries across the chained popups; Confirm reads it only
	/// after the last entry.
	/// </summary>
	public static bool _bTodayShow = false;
	private Defines.STEvent _stEvent;
	public static WebCache.WebCacheManager _WebCacheManager;

	public static void InstantiatePrefab(GameObject goParent)
	{
		if(null == _WebCacheManager)
			_WebCacheManager = new WebCache.WebCacheManager();

		if(SharedData.abitTutorial != null && SharedData.abitTutorial[0] == false)
			return;			// startkitcard 가 처리될 때까지 등장하지 않는다.
		if(GlobalTutorial._this != null)
			return;
		if(_listEvent.Count == 0)
			return;

		// 오늘은 그만보기를 했는지 체크한다.
		int iEvent = PlayerPrefs.GetInt("EVENT_IMAGE", 0);
		if(iEvent != 0) {
			T3Time tEvent = new T3Time(iEvent);
			T3Time tCurr = new T3Time(SharedData.iServerTimeSec);
			// Only month and day are compared, so a stamp written earlier the same day keeps every
			// image hidden.
			if(tEvent.Month == tCurr.Month &&
				tEvent.Day == tCurr.Day)
			{
				_bTodayShow = false;
				return;
			}
			else {
				PlayerPrefs.SetInt("EVENT_IMAGE", 0);
			}
		}

		Defines.STEvent stData = null;

		int iCount = _listEvent.Count;
		// Wraps the rotation: with 3 events and the index at 3, entry 0 is shown and the index
		// becomes 1.
		if(_iEventShowNum >= iCount) {
			_iEventShowNum = 0;
		}
		for(int i = 0; i < iCount; ++i) {
			if(i == _iEventShowNum) {
				stData = _listEvent[i];
				++_iEventShowNum;
				break;
			}
		}



		BaseScene script = SMainMenu._this.AddSubScene(goParent, "Prefab/Event/EventImage");
		script.SetPreStartParams(new object[] { stData });

	}

	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		_stEvent = (Defines.STEvent)aoParam[0];

		AMiscGame.SetGameText(_dfontOKFont, 572);

		// 이벤트 이미지 다운로드에 실패한 경우
		if(_stEvent.strPromotionUrl.Length == 0) {
			// 터치되지 않도록 처리
			_sprAdv.GetComponent<T3Button>().SetCollide(false);
		}
		else {
			_sprAdv.GetComponent<T3Button>().SetCollide(true);
		}

		// Progress 띄워 놓고
		AMisc.Progress(true, true);

		if(StringData.dicGameText.ContainsKey(571))
			AMisc.SetTextDynamic(_fontToday, StringData.dicGameText[571].GetDesc());


		// Reads _stEvent rather than its argument, so it must run after _stEvent is assigned
		// above.
		SetImageByWeb(_stEvent);

		// 체크박스
		if(_bTodayShow)
			_btnToday.SetImage("Images/Squad/squad_bt_sub_use_n", "Images/Squad/squad_bt_sub_use_n");
		else
			_btnToday.SetImage("Images/Squad/squad_bt_sub_use_p", "Images/Squad/squad_bt_sub_use_p");
	}

	public override void TweenIn(GameObject goParent)
	{
		base.TweenIn(goParent);

	}

	/// <summary>
	/// Any tween-out closes through Confirm, so it also chains to the next image.
	/// </summary>
	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		Confirm();
	}

	// Update is called once per frame
	public override void Update ()
	{
		base.Update();

		_WebCacheManager.Update(this);
	}

	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch(button.iTag) {
		case 9996:
			if(_stEvent != null) {
				if(_stEvent.strPromotionUrl.Length != 0) {
					T3Tools.goToURL(_stEvent.strPromotionUrl);
				}
			}
			break;
			
		case 9999:		// 닫기
			Confirm();
			break;
		case 10050:	// 오늘은 그만보기
			_bTodayShow = !_bTodayShow;
			if(_bTodayShow)
				_btnToday.SetImage("Images/Squad/squad_bt_sub_use_n", "Images/Squad/squad_bt_sub_use_n");
			else
				_btnToday.SetImage("Images/Squad/squad_bt_sub_use_p", "Images/Squad/squad_bt_sub_use_p");
			break;
		}
	}

	private void Confirm()
	{
		// With 3 events, the index is 3 after the third is shown, so the stamp is written and the
		// chain ends; otherwise the next popup is opened on SRoot before this one is destroyed. A
		// stamp of 0 lets the images appear again on the next call.
		if(_listEvent.Count <= _iEventShowNum) {
			if(_bTodayShow) {
				PlayerPrefs.SetInt("EVENT_IMAGE", 0);
			}
			else {
				PlayerPrefs.SetInt("EVENT_IMAGE", SharedData.iServerTimeSec);
			}
			DestroyImmediate(gameObject);
		}
		else {
			InstantiatePrefab(SRoot._this.gameObject);
			DestroyImmediate(gameObject);
		}
	}

	public void SetImageByWeb(Defines.STEvent stData)
	{
		// For an image path such as a/b/c.png the file name is c.png, cached under
		// persistentDataPath/png.
		string url = T3Lua.GetString("URL_CDN") + "/" + _stEvent.strPromotionImgUrl;
		// 파일명 뽑기
		int iUrlIndex = _stEvent.strPromotionImgUrl.LastIndexOf("/");
		string strFile = _stEvent.strPromotionImgUrl.Substring(iUrlIndex + 1);
		string folderPath = Application.persistentDataPath + "/png";
		string filePath = folderPath + "/" + strFile;
		// 파일이 존재한다면
		if(System.IO.File.Exists(filePath)) {
			ObjectManager.ObjectBase obj = new ObjectManager.ObjectBase(null);
			obj.AsyncLoadTexture(
				_sprAdv.gameObject,
				filePath,
				TextureFormat.ARGB4444,
				AsyncImageLoaded);
		}
		else {
			_WebCacheManager.AddWebCache(folderPath, url, strFile, delegateProcess, _sprAdv.gameObject);
		}
	}

	public bool delegateProcess(WebCache.WebCacheBase cacheBase)
	{
		AMisc.Progress(false);

		// Returns false while the download is unfinished or has failed; on success every non-null
		// user object gets the cached file loaded into it.
		if(cacheBase.isDone != true)
			return false;

		if(null != cacheBase.error) {
			AMisc.Progress(false);
			MemoryUtil.GC();
			return false;
		}

		GameObject goImage = null;
		for(int i = 0; i < cacheBase.GetUserObjects().Length; ++i)
		{
			goImage = (GameObject)cacheBase.GetUserObjects()[i];
			if(null == goImage)	continue;

			// 캐쉬된 이미지 파일 읽기
			string cacheFile = Application.persistentDataPath + "/png/" + cacheBase.filename;
			if(System.IO.File.Exists(cacheFile)) {
				ObjectManager.ObjectBase obj = new ObjectManager.ObjectBase(null);
				obj.AsyncLoadTexture(
					goImage,
					cacheFile,
					TextureFormat.ARGB4444,
					AsyncImageLoaded);
			}

		}

		MemoryUtil.GC();
		return true;
	}

	public void AsyncImageLoaded(GameObject go, object resourceObject)
	{
		AMisc.Progress(false);	// image 로딩이 된 뒤에는 Progress 지워도 됨

		AMisc.SetImage(go, (Texture2D)resourceObject, true);

	}
}
