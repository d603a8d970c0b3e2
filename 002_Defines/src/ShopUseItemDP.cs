/*
 * Plays an item-reveal sequence as a chain of timed steps, tracked in _eSceneType. Init resets the
 * state, lowers the status bar and hides the item, then uses an iTween timer to call Play1. Play1
 * shows the first effect and schedules Play2, and Play2 swaps effects, shows the text and scales
 * the item in. Play2 then triggers Play4, which raises the status bar. Init also swaps the main
 * menu's back action for CheckExit, and MoveOut restores the saved one.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopUseItemDP : PopupScene
{
	private enum E_SCENE_TYPE
	{
		E_SCENE_READY = 100,
		E_SCENE_PLAY1,
		E_SCENE_PLAY2,
		E_SCENE_PLAY3,
		E_SCENE_PLAY4
	};

	private E_SCENE_TYPE _eSceneType = E_SCENE_TYPE.E_SCENE_READY;

	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		int iTag = button.iTag;
		switch( iTag )
		{
			case 7770:	// GotoBack
				CheckExit();
				break;
		}
	}

	public GameObject _goItem = null;
	public GameObject _goBG = null;
	
	// Data
	public T3DynamicFont _dfontItemDescription = null;

	private GameObject _goParent;
	private GameObject _goEffect1, _goEffect2;
	private Defines.STItems _stItems = null;
	private LoginNet.DelegateRunResponseBuyItems _delRunResponseBuyItems = null;
    private SMainMenu.BackAction _prevBackAction;
    public bool CheckExit()
    {
		bool exit=false;
		// Back during READY or PLAY1 skips straight to the result instead of closing. iTween.Stop
		// cancels the pending timer so Play1 or Play2 does not fire a second time.
		if(_eSceneType == E_SCENE_TYPE.E_SCENE_READY || _eSceneType == E_SCENE_TYPE.E_SCENE_PLAY1)
		{
			// Force play result
			iTween.Stop(this.gameObject);
			Play2(); 
		}
		else
		{
			exit= MoveOut();
		}

		return exit;
    }
    bool b_Exit_Check=false;
	public bool MoveOut()
	{
		// Guards against repeated back presses running the teardown twice. The method returns
		// false on every path.
		if(b_Exit_Check) return false;
		b_Exit_Check= true;
        SMainMenu._this._scrStatusBar.Up();
        if(null != _goEffect1)
            Destroy(_goEffect1);
        if (null != _goEffect2)
            Destroy(_goEffect2);
        Destroy(this.gameObject);
        if (_stItems != null)
        {
            // The buy-response delegate runs only for items 11341, 11342 and 11343.
            if (_stItems._iItemID == 11341 || _stItems._iItemID == 11342 || _stItems._iItemID == 11343) // 슬롯머신 동전으로 이동했을때만 Delegate처리
            {
                if (_delRunResponseBuyItems != null)
                {
                    _delRunResponseBuyItems();
                }
            }
        }
        SMainMenu._this.SetBackAction(_prevBackAction);
        return false;
	}

	public void Init(GameObject parent, LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<int> listItemID, int iItemID)
	{
		_eSceneType = E_SCENE_TYPE.E_SCENE_READY;
		_delRunResponseBuyItems = delRunResponseBuyItems;
		// The item comes from iItemID, not nStoreItemID. Play2 reads its name, so the ID must
		// exist in SharedData.listItems.
		_stItems = SharedData.listItems.Find(element=>element._iItemID == iItemID);

		SMainMenu._this._scrStatusBar.Down();
		AMiscGame.SetItem("ShopUseItemDP/ItemIcon", _stItems);
		_goItem.transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
		AMisc.SetTextDynamic(_dfontItemDescription, string.Empty);

        // UpdateTime serves as a timer here: after 0.2 s its oncomplete calls Play1 by name on
        // this object.
        iTween.UpdateTime(this.gameObject, iTween.Hash("time", 0.2f, "oncompletetarget", this.gameObject, "oncomplete", "Play1"));

        // The previous back action is saved so MoveOut can put it back when the popup closes.
        _prevBackAction = SMainMenu._this.GetBackAction();
        SMainMenu._this.SetBackAction(
            () =>
            {
                bool exitState = CheckExit();
                return exitState;
            }
            );
    }

	void Play1()
	{
		_eSceneType = E_SCENE_TYPE.E_SCENE_PLAY1;
		// The first effect is parented under this object and lasts about 2.7 s, until Play2
		// replaces it.
		_goEffect1 = (GameObject)Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/Gacya0602")));
		_goEffect1.transform.name = "Gacya0602";	
		_goEffect1.transform.parent = this.gameObject.transform;
		iTween.UpdateTime(this.gameObject, iTween.Hash("time", 2.7f, "oncompletetarget", this.gameObject, "oncomplete", "Play2"));
	}

	void Play2()
	{
		_eSceneType = E_SCENE_TYPE.E_SCENE_PLAY2;
		Destroy(_goEffect1);
		_goEffect2 = (GameObject)Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/Gacha0602_1")));
		_goEffect2.transform.name = "Gacha0602_1";	
		_goEffect2.transform.parent = this.gameObject.transform;
		_goEffect2.transform.localPosition = new Vector3(0.0f, 0.0f, 300.0f);
		AMisc.SetTextDynamic(_dfontItemDescription, string.Format(AMiscGame.GetGameText(653), _stItems._strItemName));
		// When the 0.5 s scale-in finishes, oncomplete calls Play4, which ends the sequence and
		// lets back close the popup.
		iTween.ScaleTo(_goItem, iTween.Hash("x", 1.0f, "y", 1.0f, "easeType", iTween.EaseType.easeOutBack, "time", 0.5f, "oncompletetarget", this.gameObject, "oncomplete", "Play4"));
	}

	void Play3()
	{
		_eSceneType = E_SCENE_TYPE.E_SCENE_PLAY3;
		Destroy(_goEffect2);
	}

	void Play4()
	{
		_eSceneType = E_SCENE_TYPE.E_SCENE_PLAY4;

		SMainMenu._this._scrStatusBar.Up();
	}
}
