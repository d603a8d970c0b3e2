/*
 * Shows one tour stop's details in a popup beside its map button: opponent team and emblem, reward
 * item, fund and point values, a completion mark, and a start button whose enablement and label
 * follow the stop's state. STour opens it with the stop as the first parameter; PreStart stores
 * the stop, and TweenIn places and fills the popup and then scales it up. TweenOut shrinks it, and
 * OnTweenOutComplete moves it off screen, blanks its fields and clears STour's selection.
 */
using UnityEngine;

public class TourPopup : T3Popup
{
	/// <summary>
	/// Set in Awake; while set, InstantiatePrefab returns null.
	/// </summary>
	public static TourPopup _this;
	/// <summary>
	/// Unlike in STour, this holds a created instance rather than the asset, so later openings
	/// reuse the same object until DeDestroy.
	/// </summary>
	public static GameObject _goPrefab;
	public GameObject _goTourPopup;
	public T3DynamicFont _dfontHomeTeamName;
	public exSprite _sprHomeEmblem;
	public T3DynamicFont _dfontItemName;
	public T3DynamicFont _dfontFP;
	public T3DynamicFont _dfontDP;
	public T3BaseButton _btnStart;
	public exSprite _sprGet;
	public exSprite _sprArrow;
	public exSprite _sprPopupBack;
	public T3DynamicFont _dfontStart;
	
	STour.STTour _stTour;
	
	public static void DeDestroy()
	{
		TourPopup._this = null;
		TourPopup._goPrefab = null;
	}
	
	/// <summary>
	/// Instantiates once, reparents under goParent and enables the hardware back button.
	/// </summary>
	public static TourPopup InstantiatePrefab(GameObject goParent, params object[] aParam)
	{
		if (null != _this)
			return null;
		
		if (null == TourPopup._goPrefab)
			TourPopup._goPrefab = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Tour/TourPopup"));
		
		T3BaseObject.SetParent(TourPopup._goPrefab, goParent);
		
		TourPopup scrChild = TourPopup._goPrefab.GetComponent<TourPopup>();
		scrChild.SetPreStartParams(aParam);
		scrChild._bAbleHardBackButton = true;
		
		return scrChild;
	}
	
	public override void Awake()
	{
		base.Awake();
		_this = this;

		SMainMenu._this.AddPopup(this);
	}
	
	protected override void PreStart(params object[] aoParam)
	{
		base.PreStart(aoParam);
		
		this.transform.localScale = Vector3.one;
		
		// aoParam[0] must be an STour.STTour, and it must be set before TweenIn reads it.
		_stTour = (STour.STTour)aoParam[0];

		TweenIn(this.gameObject.transform.parent.gameObject);
	}
	
	public override void Back()
	{
		TweenOut(this.gameObject.transform.parent.gameObject, true);
	}

	/// <summary>
	/// Shrinks the inner popup to 0.2 in 0.2 s, then calls OnTweenOutComplete(true); T3Loading runs
	/// meanwhile.
	/// </summary>
	public override void TweenOut(GameObject goParent, bool bDestroy = true)
	{
		T3Loading.SetRun(true);
		iTween.ScaleTo(_goTourPopup, iTween.Hash("x", 0.2f,
												"y", 0.2f,
												"islocal", true,
												"easeType", iTween.EaseType.easeInBack,
												"time", 0.2f,
												"oncompletetarget", this.gameObject,
												"oncomplete", "OnTweenOutComplete",
												"oncompleteparams", true));
	}
	
	public override void OnTweenOutComplete(bool bDestroy)
	{
		T3Loading.SetRun(false);
		// Parks the popup off screen and blanks its fields so no stale stop shows before the next
		// TweenIn.
		this.transform.localPosition = new Vector3(0, 1000, -20);
		
		AMisc.SetTextDynamic(_dfontHomeTeamName, string.Empty);
		AMisc.SetImage(_sprHomeEmblem, AMiscGame._texTrans, false);
		
		AMiscGame.SetItem("TourPopup/popup/ItemIcon", null, 1.0f);
		AMisc.SetTextDynamic(_dfontItemName, string.Empty);
		
		AMisc.SetTextDynamic(_dfontFP, string.Empty);
		AMisc.SetTextDynamic(_dfontDP, string.Empty);
		
		// Clearing STour's selection lets the same stop be tapped open again.
		if (null != STour._this)
			STour._this._stTour = null;
		
		base.OnTweenOutComplete(bDestroy);
	}

	public override void TweenIn(GameObject goParent)
	{
		// Clamps x to -300..310 and sets y 160 below the stop; if that is under -140 it moves 280
		// up, e.g. a stop at y 0 gives -160, then 120.
		this.transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
			
		float fX = _stTour._go.transform.localPosition.x;
        if (fX < -300)
        {
            fX = -300;
        }
        if (310 < fX)
        {
            fX = 310;
        }

        float fY = _stTour._go.transform.localPosition.y - 160;

        if (fY < -140)
        {
            fY += 280;
        }

		_sprArrow.gameObject.SetActive(true);
		_goTourPopup.transform.localPosition = new Vector3(fX, fY, -20);
		
		AMisc.SetTextDynamic(_dfontHomeTeamName, _stTour._stWorldTour._strTeamName);
		AMisc.SetImageByWeb(_sprHomeEmblem.gameObject, string.Format("emb{0}", _stTour._stWorldTour._iEmblem), "emblem");
		
		Defines.STItems stItem = SharedData.listItems.Find((Defines.STItems element) =>
		{
			return element._iItemID == _stTour._stWorldTour._iItemID;
		});

		// A known item shows its icon at 0.7 scale with its name; an unknown one shows only its ID
		// number.
		if (stItem != null)
		{
			Debug2.Log(">>>> TourPopup >> " + stItem._iItemID);
			
			AMiscGame.SetItem("TourPopup/popup/ItemIcon", stItem, 0.7f);
			AMisc.SetTextDynamic(_dfontItemName, stItem._strItemName);
		}
		else
		{
			AMiscGame.SetItem("TourPopup/popup/ItemIcon", null, 1.0f);
			AMisc.SetTextDynamic(_dfontItemName, _stTour._stWorldTour._iItemID.ToString());
		}
		
		
		if (_stTour._stWorldTour.iWtInfo == 1)
			AMisc.SetImage(_sprGet, "Images/Home/home_box_complete", false);
		else
			AMisc.SetImage(_sprGet, AMiscGame._texTrans, false);
			
		AMisc.SetTextDynamic(_dfontFP, _stTour._stWorldTour._iFund.ToString("n0"));
		AMisc.SetTextDynamic(_dfontDP, _stTour._stWorldTour._iDPoint.ToString("n0"));
		
		// Start is enabled only for OPEN; COMPLETE_OPEN changes just the label and keeps the
		// earlier enablement.
		switch (_stTour._eTourType)
		{
		case STour.E_TOUR_TYPE.E_TOUR_NONE:
		case STour.E_TOUR_TYPE.E_TOUR_CLOSE:
			_btnStart.SetEnable(false);
			AMiscGame.SetGameText(_dfontStart, 616);
			break;
		case STour.E_TOUR_TYPE.E_TOUR_OPEN:
			_btnStart.SetEnable(true);
			AMiscGame.SetGameText(_dfontStart, 531);
			break;
		case STour.E_TOUR_TYPE.E_TOUR_PLAY:
		case STour.E_TOUR_TYPE.E_TOUR_COMPLETE_PLAY:
			_btnStart.SetEnable(false);
			AMiscGame.SetGameText(_dfontStart, 532);
			break;
		case STour.E_TOUR_TYPE.E_TOUR_READY:
			_btnStart.SetEnable(false);
			AMiscGame.SetGameText(_dfontStart, 618);
			break;
		case STour.E_TOUR_TYPE.E_TOUR_COMPLETE:
			_btnStart.SetEnable(false);
			AMiscGame.SetGameText(_dfontStart, 615);
			break;
		case STour.E_TOUR_TYPE.E_TOUR_COMPLETE_OPEN:
			AMiscGame.SetGameText(_dfontStart, 1546);
			break;
		}
		
		// The arrow takes the stop's world x minus 10. Stops above local y 50 put it at local y
		// 134 with the u images, others at -116 with the b images. Past local x 47 the second
		// image is used and the arrow shifts 20 units right.
		fX = _stTour._go.transform.position.x - 10f;
		
		if (50 < _stTour._go.transform.localPosition.y)
		{
			_sprArrow.gameObject.transform.localPosition = new Vector3(_sprArrow.gameObject.transform.localPosition.x, 134.0f, _sprArrow.gameObject.transform.localPosition.z); 
			_sprArrow.gameObject.transform.position = new Vector3(fX, _sprArrow.gameObject.transform.position.y, _sprArrow.gameObject.transform.position.z);
				
			if (47f < _sprArrow.gameObject.transform.localPosition.x)
			{
				AMisc.SetImage(_sprArrow, "Images/Tour/tour_arrow_u2", false);
				_sprArrow.gameObject.transform.position = new Vector3(_sprArrow.gameObject.transform.position.x + 20f, _sprArrow.gameObject.transform.position.y, _sprArrow.gameObject.transform.position.z);
			}
			else
			{
				AMisc.SetImage(_sprArrow, "Images/Tour/tour_arrow_u1", false);
			}
		}
		else
		{
			_sprArrow.gameObject.transform.localPosition = new Vector3(_sprArrow.gameObject.transform.localPosition.x, -116.0f, _sprArrow.gameObject.transform.localPosition.z);
			_sprArrow.gameObject.transform.position = new Vector3(fX, _sprArrow.gameObject.transform.position.y, _sprArrow.gameObject.transform.position.z);	
			
			if (47f < _sprArrow.gameObject.transform.localPosition.x)
			{
				AMisc.SetImage(_sprArrow, "Images/Tour/tour_arrow_b2", false);
				_sprArrow.gameObject.transform.position = new Vector3(_sprArrow.gameObject.transform.position.x + 20f, _sprArrow.gameObject.transform.position.y, _sprArrow.gameObject.transform.position.z);	
			}
			else
			{
				AMisc.SetImage(_sprArrow, "Images/Tour/tour_arrow_b1", false);
			}
		}
		
		// Grows from 0.2 to full size in 0.4 s.
		_goTourPopup.transform.localScale = new Vector3(0.2f, 0.2f, 1);
		iTween.ScaleTo(_goTourPopup, iTween.Hash("x", 1f,
											"y", 1f,
											"islocal", true,
											"easeType", iTween.EaseType.easeOutBack,
											"time", 0.4f,
											"oncompletetarget", this.gameObject));
	}
}
