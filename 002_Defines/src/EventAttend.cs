/*
 * Shows a 28-day attendance stamp board as a popup that drops in from above and slides out below.
 * A static flag allows only one board at a time: it is set when the board is created and cleared
 * when the slide-out ends. The day count passed at creation reaches PreStart through the scene
 * parameters. Init then lays out one dark overlay and one stamp per attended day, and holds back
 * the newest stamp so it can animate in with a spin-and-shrink.
 */
using UnityEngine;

public class EventAttend : PopupScene
{
	/// <summary>
	/// True from creation until OnTweenOutComplete runs; while true, InstantiatePrefab does
	/// nothing.
	/// </summary>
	public static bool isShow = false;

	private const int MAX_ATTEND_DAY = 28;

	private GameObject[] _goDark;

	private GameObject _goStamp;

	private InfoTextBox[] textList;

	private T3DynamicFont confirmText;

	public static void InstantiatePrefab(GameObject goParent, int iDay)
	{
		if (!isShow)
		{
			// Turns the progress indicator on. ShowAttendPopUp turns it off once the drop-in tween
			// finishes.
			AMisc.Progress(true);
			// iDay becomes aoParam[0] in PreStart. The board is attached under the root scene
			// object.
			BaseScene baseScene = SMainMenu._this.AddSubScene(SRoot._this.gameObject, "Prefab/Event/EventAttend", iDay);
			baseScene.TweenIn(SRoot._this.gameObject);
			isShow = true;
		}
	}

	public override void TweenIn(GameObject goParent)
	{
		// Starts the board 900 units above its final local y of 0.
		base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x, 900f, base.gameObject.transform.localPosition.z);
		iTween.MoveTo(base.gameObject, iTween.Hash("y", 0, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.6f, "delay", TWEEN_DELAY, "oncompletetarget", base.gameObject, "oncomplete", "ShowAttendPopUp"));
		_bLockTouch = true;
	}

	private void ShowAttendPopUp()
	{
		AMisc.Progress(false);
	}

	public override void OnTweenInComplete(bool bChild)
	{
		base.OnTweenInComplete(bChild);
	}

	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		// bDestroy is forwarded through oncompleteparams to OnTweenOutComplete.
		iTween.MoveTo(base.gameObject, iTween.Hash("y", -900, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "time", 0.6f, "delay", TWEEN_DELAY, "oncompletetarget", base.gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", bDestroy));
	}

	public override void OnTweenOutComplete(bool bDestroy)
	{
		base.OnTweenOutComplete(bDestroy);
		isShow = false;
	}

	protected override void PreStart(object[] aoParam)
	{
		base.PreStart(aoParam);
		// One overlay slot per board cell. Days beyond 28 have no slot, so iDay must be at most
		// 28.
		_goDark = new GameObject[28];
		int iDay = (int)aoParam[0];
		// Init runs before SetInfomationText, so the board layout is built before its text is
		// filled.
		Init(iDay);
		SetInfomationText();
	}

	private void SetInfomationText()
	{
		textList = base.transform.GetComponentsInChildren<InfoTextBox>();
		for (int i = 0; i < textList.Length; i++)
		{
			// The i-th InfoTextBox child gets tutorial entry 400001 + i. Boxes without a matching
			// entry keep their prefab text.
			if (StringData.dicTutorial.ContainsKey(400001 + i))
			{
				textList[i].SetText(StringData.dicTutorial[400001 + i].GetDesc());
			}
		}
	}

	private void Init(int iDay)
	{
		confirmText = base.transform.Find("btnOK/font").GetComponent<T3DynamicFont>();
		confirmText.text = StringData.dicGameText[572].GetDesc();
		confirmText.Commit();
		// Without the event asset bundle, no overlays or stamps are built and no stamp animation
		// is scheduled.
		if (SharedData.wwwAssetEvent != null)
		{
			Texture2D att = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("Attention");
			AMisc.SetImage("EventAttend", att);
			Texture2D image = (Texture2D)SharedData.wwwAssetEvent.assetBundle.Load("get");
			exSprite exSprite = AMisc.SetImage("EventAttend/stamp1", image);
			// The scene object named dark1 is reused as slot 0, and the other 27 slots are clones
			// of it. All 28 are renamed dark1..dark28 and start hidden.
			GameObject goDarkOrigin = GameObject.Find("dark1");
			for (int i = 0; i < 28; i++)
			{
				if (i == 0)
				{
					_goDark[i] = goDarkOrigin;
				}
				else
				{
					_goDark[i] = (GameObject)Object.Instantiate(goDarkOrigin);
				}
				int iDarkNumber = i + 1;
				_goDark[i].name = "dark" + iDarkNumber;
				_goDark[i].transform.parent = base.gameObject.transform;
				_goDark[i].SetActive(false);
			}
			float fStartX = -455.5f;
			float fStartY = 130.5f;
			float fGapX = 150.5f;
			float fGapY = 103f;
			// Fills a 7-column grid row by row. For example, j = 9 gives column 2 and row 1, so x
			// = -455.5 + 2 * 150.5 = -154.5 and y = 130.5 - 103 = 27.5.
			for (int j = 0; j < iDay; j++)
			{
				if (j == 0)
				{
					// The first stamp reuses the prefab sprite itself; later days clone it. After
					// the loop, _goStamp holds the stamp for the newest day.
					_goStamp = exSprite.gameObject;
				}
				else
				{
					_goStamp = (GameObject)Object.Instantiate(exSprite.gameObject);
				}
				int iColumn = j % 7;
				int iRow = j / 7;
				float x = fStartX + fGapX * (float)iColumn;
				float y = fStartY - fGapY * (float)iRow;
				int iStampNumber = j + 1;
				_goDark[j].SetActive(true);
				_goDark[j].transform.localPosition = new Vector3(x, y, -0.1f);
				_goStamp.name = "stamp" + iStampNumber;
				_goStamp.transform.parent = base.gameObject.transform;
				// z of -0.2 puts the stamp in front of its overlay at -0.1.
				_goStamp.transform.localPosition = new Vector3(x, y, -0.2f);
			}
			// _goStamp stays null when iDay is 0. In that case no overlay is hidden and no
			// animation is scheduled.
			if (null != _goStamp)
			{
				_goStamp.SetActive(false);
				// Hides the newest day's stamp and overlay so ScaleStart can reveal the stamp 1.2
				// seconds later.
				_goDark[iDay - 1].SetActive(false);
				Invoke("ScaleStart", 1.2f);
			}
		}
	}

	private void ScaleStart()
	{
		_goStamp.SetActive(true);
		// The stamp starts rotated 270 degrees at 2.5x scale. It rotates back to 0 in 0.2 s while
		// scaling to 1x over TWEEN_TIME.
		_goStamp.transform.localRotation = Quaternion.Euler(0f, 0f, 270f);
		_goStamp.transform.localScale = new Vector3(2.5f, 2.5f, 1f);
		iTween.RotateTo(_goStamp, iTween.Hash("z", 0f, "islocal", true, "time", 0.2f));
		iTween.ScaleTo(_goStamp, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeInOutBack, "islocal", true, "time", TWEEN_TIME));
	}
}
