/*
 * Reveals one player card inside a popup through a timed sequence of stages. Either Init overload
 * shows the given player on the card front, shrinks the card to nothing, and starts a 0.2 second
 * timer that calls Play1. Play1 spawns the first effect and starts a 2.7 second timer that calls
 * Play2. Play2 swaps in a second effect and scales the card up. A touch on tag 7770 during the
 * ready or first stage skips straight to Play2, and any later touch closes the popup. MoveOut
 * destroys the effects and the popup and reactivates the trade view if one was given.
 */
using System.Collections.Generic;
using Defines;
using UnityEngine;

public class ShopUseItemPlayerCardGiant : PopupScene
{
    /// <summary>
    /// Stage values start at 100, so PLAY1 is 101 and so on; only READY and PLAY1 change how tag
    /// 7770 is handled.
    /// </summary>
    private enum E_SCENE_TYPE
    {
        E_SCENE_READY = 100,
        E_SCENE_PLAY1,
        E_SCENE_PLAY2,
        E_SCENE_PLAY3,
        E_SCENE_PLAY4
    }

    public delegate void RequestReleasePlayer(long ui64PlayerID);
    
    public GameObject _goBG;

    private E_SCENE_TYPE _eSceneType = E_SCENE_TYPE.E_SCENE_READY;
    private GameObject _goEffect1;
    private GameObject _goEffect2;
    public Camera _cameraCard;
    public Camera _cameraCardBack;
    public GameObject _goCard;

    private InTrade _scrInTrade;
    private RequestReleasePlayer _delRequestReleasePlayer;

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
            case 7770:
                if (_eSceneType == E_SCENE_TYPE.E_SCENE_READY || _eSceneType == E_SCENE_TYPE.E_SCENE_PLAY1)
                {
                    // Stops the pending 0.2 or 2.7 second timer on this object so the scheduled
                    // Play1 or Play2 does not run again after the skip.
                    iTween.Stop(gameObject);
                    // The trade overload of Init hides the card camera until Play1, so it is shown
                    // here in case the skip comes before Play1 has run.
                    _cameraCard.transform.parent.gameObject.SetActive(true);
                    Play2();
                }
                else
                {
                    MoveOut();
                }
                
                break;
            case 8000:
                MoveOut();
                break;
        }
    }
    
    /// <summary>
    /// Always returns false. It calls Up on the status bar even on the trade path, where Init never
    /// called Down.
    /// </summary>
    public bool MoveOut()
    {
        SMainMenu._this._scrStatusBar.Up();

        if (null != _goEffect1)
        {
            Destroy(_goEffect1);
        }

        if (null != _goEffect2)
        {
            Destroy(_goEffect2);
        }
            
        Destroy(gameObject);
        
        // Only the trade overload of Init sets this, so the shop path skips reactivating the trade
        // object.
        if (_scrInTrade)
        {
            _scrInTrade.SetTradeObjectActive(true);
        }

        return false;
    }

    /// <summary>
    /// Shop path: reads only listPlayer[0] (an empty list throws) and appends that player to the
    /// shared team list once the reveal starts.
    /// </summary>
    public void Init(GameObject goParent, LoginNet.DelegateRunResponseBuyItems delRunResponseBuyItems, int nStoreItemID, List<STPlayer> listPlayer, int iUseItemReopenMaxCount, bool bShop)
    {
        T3BaseObject.SetParent(gameObject, goParent, gameObject.transform.localPosition, Vector3.one);

        _eSceneType = E_SCENE_TYPE.E_SCENE_READY;

        SMainMenu._this._scrStatusBar.Down();
        AMiscGame.SetTradeCardFront("ShopUseItemPlayerCardGiant/CardGiant/Card/PlayerFront", listPlayer[0], false);
        // Zero width and height hide the card until Play2 scales it back to 1 with easeOutBack.
        _goCard.transform.localScale = new Vector3(0, 0, 1);
        // UpdateTime acts only as a timer here, and iTween calls the completion method by its
        // name, so "Play1" must match the method.
        iTween.UpdateTime(gameObject, iTween.Hash("time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "Play1"));
        SharedData.stTeamInfo.listPlayer.Add(listPlayer[0]);
    }

    /// <summary>
    /// Trade path: keeps the InTrade script so MoveOut can reactivate its trade object, and hides
    /// the card camera rig until Play1 turns it on.
    /// </summary>
    public void Init(GameObject goParent, STPlayer Player, InTrade scrinTrade, GameObject goCard)
    {
        T3BaseObject.SetParent(gameObject, goParent, gameObject.transform.localPosition, Vector3.one);

        _eSceneType = E_SCENE_TYPE.E_SCENE_READY;
        
        AMiscGame.SetTradeCardFront("ShopUseItemPlayerCardGiant/CardGiant/Card/PlayerFront", Player, false);
        
        _goCard.transform.localScale = new Vector3(0, 0, 1);
        iTween.UpdateTime(gameObject, iTween.Hash("time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "Play1"));

        _scrInTrade = scrinTrade;
        
        _cameraCard.transform.parent.gameObject.SetActive(false);
    }

    public void SetRequestReleasePlayer(RequestReleasePlayer delRequestReleasePlayer)
    {
        _delRequestReleasePlayer = delRequestReleasePlayer;
    }
    private void Play1()
    {
        _eSceneType = E_SCENE_TYPE.E_SCENE_PLAY1;
        
        _goEffect1 = Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/Gacya0602") )) as GameObject;
        _goEffect1.transform.name = "Gacya0602";
        // Parented under the popup so that destroying the popup also removes the effect.
        _goEffect1.transform.parent = gameObject.transform;
        // After 2.7 seconds the sequence moves on to Play2, unless a touch has already skipped
        // there.
        iTween.UpdateTime(gameObject, iTween.Hash("time", 2.7f, "oncompletetarget", gameObject, "oncomplete", "Play2"));

        _cameraCard.transform.parent.gameObject.SetActive(true);
    }

    private void Play2()
    {
        //Play1에서 개챠가 열림으로 바뀌면서 이펙트가 종료되지 않았을 수 있으므로 바로 종료
        _eSceneType = E_SCENE_TYPE.E_SCENE_PLAY2;
        
        Destroy(_goEffect1);
        _goEffect2 = Instantiate(Resources.Load(string.Format("Effect/prefab/Etc/Gacha0602_1"))) as GameObject;
        _goEffect2.transform.name = "Gacha0602_1";
        _goEffect2.transform.parent = gameObject.transform;
        // Scales only x and y from 0 to 1 over 0.5 seconds; z stays at 1, as set in Init.
        iTween.ScaleTo(_goCard, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "Play4"));
    }

    private void Play3()
    {
        _eSceneType = E_SCENE_TYPE.E_SCENE_PLAY3;
        
        Destroy(_goEffect2);
    }

    private void Play4()
    {
    }
}
