/*
 * Turns raw touches into button and scroll-view events for the cameras registered here. Each
 * frame, UpdateKey raycasts every new, moved or ended touch through the cameras in descending
 * depth order and routes the first hit button to OnTouchDown, OnTouchUp or OnTouchMove, plus a
 * matching screen-level event. Buttons of type IN_LIST_VIEW are not pressed at once: their down
 * and up events are queued in _listScrollTouch for CHECK_SCROLL_TIME, and Update fires them later
 * unless a move beyond SCROLL_GAP sets _bScroll and clears the queue. _buttonDowned and _bScroll
 * are shared state across these handlers, and scene listeners receive the same events through the
 * delegates.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class T3ButtonManager : MonoBehaviour {

    /// <summary>
    /// Movement allowance, in world units of the hit point, that a move may stray from the last
    /// list-view press before it counts as a scroll.
    /// </summary>
    private const int	SCROLL_GAP			= 30;
    private const float	LONG_PRESS_TIME		= 1.5f;
    /// <summary>
    /// Delay in seconds before a queued list-view touch fires, leaving a short window to detect a
    /// scroll.
    /// </summary>
    private const float	CHECK_SCROLL_TIME	= 0.1f;

    public delegate void DelegateTouch(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit);
    public delegate void DelegateTouchInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera);

    /// <summary>
    /// sort를 위한 클래스 이므로 수정 시 주의
    /// </summary>
    public class sortPosZ : IComparer<T3BaseScrollView> {
		/// <summary>
		/// Orders scroll views by world z ascending, so after AddScrollViewListener sorts the list,
		/// the view with the smallest z is tested first and wins the break in OnTouchDownInScreen.
		/// </summary>
		public int Compare(T3BaseScrollView a, T3BaseScrollView b) {
			if		(a.transform.position.z > b.transform.position.z)	return 1;
			else if	(a.transform.position.z < b.transform.position.z)	return -1;
			else														return 0;
		}
	}

    /// <summary>
    /// sort를 위한 클래스 이므로 수정 시 주의
    /// </summary>
    public class sortCamera : IComparer<Camera> {
        /// <summary>
        /// Orders cameras by depth descending (for example depths 5, 0, -1), so raycasts try the
        /// camera drawn on top first and the first button hit ends the search.
        /// </summary>
        public int Compare(Camera a, Camera b) {
            if      (a.depth > b.depth) return -1;
            else if (a.depth < b.depth) return 1;
            else                        return 0;
        }
    }

    private class STTouch {
        public int iTouchIdx = 0;
        public T3BaseButton button = null;
        public Vector3 vec3Hit;
    }

    /// <summary>
    /// One deferred touch event: which button and touch, where it hit, the Time.time after which
    /// Update fires it, and which handler it goes to.
    /// </summary>
    private class STScrollTouch : STTouch {
        public float fTime;
        public TOUCH_TYPE eType;

        public STScrollTouch(int iTouchIdx, T3BaseButton button, Vector2 vec2Hit, float fTime, TOUCH_TYPE eType) {
            this.iTouchIdx  = iTouchIdx;
            this.button     = button;
            // The Vector2 hit point is widened to a Vector3 with z = 0.
            this.vec3Hit    = vec2Hit;
            this.fTime      = fTime;
            this.eType      = eType;
        }
    }

    /// <summary>
    /// Per-slot record of the button a touch hit in the current frame and the depth of the camera
    /// that hit it.
    /// </summary>
    private class STTouchCamera : STTouch {
        public float fDepth             = 0.0f;

        /// <summary>
        /// Resets the slot at the start of every UpdateKey, so a null button in a slot means no
        /// camera hit a button for that slot this frame.
        /// </summary>
        public void Clear() {
            this.iTouchIdx  = 0;
            this.button     = null;
            this.vec3Hit    = Vector2.zero;
            this.fDepth     = -101;
        }
    }

    /// <summary>
    /// Selects which handler Update calls for a queued STScrollTouch.
    /// </summary>
    public enum TOUCH_TYPE {
        DOWN,
        UP,
        UP_IN_SCREEN,
    }

    //===================================================================
    /// <summary>
    /// 좌표 저장
    /// </summary>
	private float					_fInsideX, _fInsideY;
    /// <summary>
    /// Ten per-frame hit slots, filled in UpdateKey and read later in the same touch's handling.
    /// </summary>
    private STTouchCamera[]         _stTouchCamera  = null;
    private List<Camera>            _listCamera     = new List<Camera>();
    private List<T3BaseButton>      _listButtonListener;
    private List<T3BaseScrollView>  _listScrollView;
    /// <summary>
    /// Pending delayed touches; OnTouchMoveInScreen clears it once a scroll starts so the queued
    /// presses never fire.
    /// </summary>
    private List<STScrollTouch>     _listScrollTouch;

    // 델리게이트
    private DelegateTouch           _delegateOnTouchDown            = null;
    private DelegateTouch           _delegateOnTouchUp              = null;
    private DelegateTouch           _delegateOnTouchMove            = null;
    private DelegateTouch           _delegateOnTouchLongPressed     = null;
    private DelegateTouchInScreen   _delegateOnTouchDownInScreen    = null;
    private DelegateTouchInScreen   _delegateOnTouchUpInScreen      = null;
    private DelegateTouchInScreen   _delegateOnTouchMoveInScreen    = null;

    // 다운 버튼 기억
    private T3BaseButton            _buttonDowned   = null;
    /// <summary>
    /// Last screen position of each touch index, written at the end of each touch's handling in
    /// UpdateKey.
    /// </summary>
    private Vector2[]               _vec2LastTouch  = new Vector2[10];
    /// <summary>
    /// Set by OnTouchMoveInScreen once a drag leaves the SCROLL_GAP box, and cleared by
    /// OnTouchDownInScreen and OnTouchUpInScreen.
    /// </summary>
    private bool                    _bScroll        = false;

    /// <summary>
    /// Only vec3Hit is used: it holds the world point of the last list-view press and is the centre
    /// of the SCROLL_GAP test.
    /// </summary>
    private STTouch                 _stLongPressed  = new STTouch();
	void Awake(){
        // Half extents become 540 * _fGameScaleWidth by 320, so with a scale of 1 a new touch is
        // accepted only if its ray origin lies within x in [-540, 540] and y in [-320, 320].
        SetInSide(1080.0f * SRoot._fGameScaleWidth, 640.0f);

        _stTouchCamera = new STTouchCamera[10];
        _listButtonListener = new List<T3BaseButton>();
        _listScrollView     = new List<T3BaseScrollView>();
        _listScrollTouch    = new List<STScrollTouch>();
        for (int i = 0; i < _stTouchCamera.Length; i++) {
            _stTouchCamera[i] = new STTouchCamera();
        }

        // The main camera is always registered first; other cameras added later are sorted around
        // it by depth.
        AddCamera(Camera.main);
    }

    void Update() {
        UpdateKey();

        if (_listScrollTouch != null) {
            // The index advances only when no entry is removed, because RemoveAt shifts the next
            // entry into slot i.
            for (int i = 0; i < _listScrollTouch.Count;) {
                STScrollTouch stScrollTouch = _listScrollTouch[i];
                // Strictly later than the stored time, so an entry queued at Time.time 2.0 fires
                // on the first frame whose Time.time is above 2.1.
                if (stScrollTouch.fTime < Time.time) {
                    switch (stScrollTouch.eType) {
                        case TOUCH_TYPE.DOWN: OnTouchDown(stScrollTouch.button, stScrollTouch.iTouchIdx, stScrollTouch.vec3Hit); break;
                        case TOUCH_TYPE.UP: OnTouchUp(stScrollTouch.button, stScrollTouch.iTouchIdx, stScrollTouch.vec3Hit); break;
                        // Deferred screen-up events are always delivered with the main camera,
                        // whatever camera queued them.
                        case TOUCH_TYPE.UP_IN_SCREEN: OnTouchUpInScreen(stScrollTouch.iTouchIdx, stScrollTouch.vec3Hit, Camera.main); break;
                    }
                    _listScrollTouch.RemoveAt(i);
                }
                else {
                    i++;
                }
            }
        }
    }

    public void AddSceneListener(T3BaseTouchListener scene) {
        // Subscribes all seven scene callbacks at once; calling it twice for the same scene makes
        // each callback fire twice.
        _delegateOnTouchDown += new DelegateTouch(scene.OnTouchDown);
        _delegateOnTouchUp += new DelegateTouch(scene.OnTouchUp);
        _delegateOnTouchMove += new DelegateTouch(scene.OnTouchMove);
        _delegateOnTouchLongPressed += new DelegateTouch(scene.OnLongPressed);
        _delegateOnTouchDownInScreen += new DelegateTouchInScreen(scene.OnTouchDownInScreen);
        _delegateOnTouchUpInScreen += new DelegateTouchInScreen(scene.OnTouchUpInScreen);
        _delegateOnTouchMoveInScreen += new DelegateTouchInScreen(scene.OnTouchMoveInScreen);
    }

    public void RemoveSceneListener(T3BaseTouchListener scene) {
        // Removal with freshly built delegates works because delegate equality compares target and
        // method, so the pair added by AddSceneListener is found.
        _delegateOnTouchDown -= new DelegateTouch(scene.OnTouchDown);
        _delegateOnTouchUp -= new DelegateTouch(scene.OnTouchUp);
        _delegateOnTouchMove -= new DelegateTouch(scene.OnTouchMove);
        _delegateOnTouchLongPressed -= new DelegateTouch(scene.OnLongPressed);
        _delegateOnTouchDownInScreen -= new DelegateTouchInScreen(scene.OnTouchDownInScreen);
        _delegateOnTouchUpInScreen -= new DelegateTouchInScreen(scene.OnTouchUpInScreen);
        _delegateOnTouchMoveInScreen -= new DelegateTouchInScreen(scene.OnTouchMoveInScreen);
    }

    public void AddButtonListener(T3BaseButton button) {
        // Adding a button while another is held releases the held button's image and forgets it,
        // so a later touch up will not complete that press.
        if (null != _buttonDowned) {
            _buttonDowned.OnTouchUpImage();
            _buttonDowned = null;
        }
        _listButtonListener.Add(button);
    }

    public void RemoveButtonListener(T3BaseButton button) {
        _listButtonListener.Remove(button);
    }

    public void AddScrollViewListener(T3BaseScrollView button) {
        // Duplicates are ignored, so each view appears in the list at most once.
        for (int i = 0; i < _listScrollView.Count; i++) {
            if (_listScrollView[i] == button) {
                return;
            }
        }

        _listScrollView.Add(button);
        // The list is re-sorted on every add, because the down handler relies on z order to pick
        // which view claims a touch.
        _listScrollView.Sort(new sortPosZ());
    }

    public void RemoveScrollViewListener(T3BaseScrollView button) {
        _listScrollView.Remove(button);
    }

    public void AddCamera(Camera camera) {
        _listCamera.Add(camera);
        _listCamera.Sort(new sortCamera());     // Depth 높은게 위쪽 순서대로 정렬.
    }

    public void RemoveCamera(Camera camera) {
        _listCamera.Remove(camera);
    }

    public void SetInSide(float fWidth, float fHeight) {
        // Stores half sizes, because IsInside tests a box centred on the world origin.
        _fInsideX = fWidth / 2.0f;
        _fInsideY = fHeight / 2.0f;
    }

	private bool IsInside(Vector3 vec3Touch) {
        // Bounds are inclusive, so a ray origin exactly on the edge counts as inside.
        if ((-_fInsideX <= vec3Touch.x) && (vec3Touch.x <= _fInsideX) && (-_fInsideY <= vec3Touch.y) && (vec3Touch.y <= _fInsideY)) {
            return true;
        }
        return false;
    }


    private void UpdateKey() {
        if (_stTouchCamera != null) {
            for (int i = 0; i < _stTouchCamera.Length; i++) {
                // Slots are cleared before any touch is read, so state from the previous frame
                // never leaks into this frame's routing.
                _stTouchCamera[i].Clear();
            }
        }
        
        bool bHit = false;
        int iCameraIdx = 0;
        for (int i = 0; i < Input.touchCount; i++) {
            Touch touch = Input.GetTouch(i);

            // Only finger ids 0 to 4 are handled.
            if (5 <= touch.fingerId) {
                continue;
            }

            Vector2 vec3LayerPoint = touch.position;
            // A new touch first looks for a button under it in camera order and then always
            // produces a screen-down event.
            if (touch.phase.Equals(TouchPhase.Began)) {
                for (int j = 0; j < _listCamera.Count; j++) {
                    Camera camera = _listCamera[j];
                    Ray ray = camera.ScreenPointToRay(vec3LayerPoint);
                    if (false == IsInside(ray.origin)) {
                        return;
                    }

                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, camera.farClipPlane, camera.cullingMask)) {
                        bHit = false;
                        T3BaseButton button = hit.transform.gameObject.GetComponent<T3BaseButton>();
                        if (null != button) {
                            _stTouchCamera[iCameraIdx].fDepth = camera.depth;
                            _stTouchCamera[iCameraIdx].button = button;
                            _stTouchCamera[iCameraIdx].vec3Hit = ray.origin;
                            _stTouchCamera[iCameraIdx].iTouchIdx = iCameraIdx;

                            // List-view buttons are not pressed yet: the press point is remembered
                            // as the scroll origin and the down is queued for CHECK_SCROLL_TIME.
                            if (_stTouchCamera[iCameraIdx].button._eButtonType == T3BaseButton.eBUTTON_TYPE.IN_LIST_VIEW) {
                                _stLongPressed.vec3Hit = _stTouchCamera[iCameraIdx].vec3Hit;
                                _listScrollTouch.Add(new STScrollTouch(iCameraIdx, _stTouchCamera[iCameraIdx].button, _stTouchCamera[iCameraIdx].vec3Hit, Time.time + CHECK_SCROLL_TIME, TOUCH_TYPE.DOWN));
                            }
                            else {
                                // bHit is set only for an immediate press, so a queued list-view
                                // press still lets OnTouchDownInScreen run and scroll views can
                                // claim the touch.
                                OnTouchDown(_stTouchCamera[iCameraIdx].button, iCameraIdx, _stTouchCamera[iCameraIdx].vec3Hit);
                                bHit = true;
                            }

                            // Stops at the first camera whose raycast hit a button, so cameras
                            // drawn below it are not tried.
                            break;
                        }
                    }
                }

                Ray rayInScreen = Camera.main.ScreenPointToRay(vec3LayerPoint);
                if (!bHit) {
                    OnTouchDownInScreen(iCameraIdx, rayInScreen.origin, Camera.main);
                }
                // Scene listeners get the screen-down event for every new touch, whether or not a
                // button took it.
                if (_delegateOnTouchDownInScreen != null) {
                    _delegateOnTouchDownInScreen(iCameraIdx, rayInScreen.origin, Camera.main);
                }
            }
            else if (touch.phase.Equals(TouchPhase.Ended) || touch.phase.Equals(TouchPhase.Canceled)) {
                // Release follows the same camera-ordered raycast as a press; Canceled is handled
                // the same as Ended.
                for (int j = 0; j < _listCamera.Count; j++) {
                    Camera camera = _listCamera[j];
                    Ray ray = camera.ScreenPointToRay(vec3LayerPoint);

                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, camera.farClipPlane, camera.cullingMask)) {
                        T3BaseButton button = hit.transform.gameObject.GetComponent<T3BaseButton>();
                        if (null != button) {
                            _stTouchCamera[iCameraIdx].fDepth = camera.depth;
                            _stTouchCamera[iCameraIdx].button = button;
                            _stTouchCamera[iCameraIdx].vec3Hit = ray.origin;
                            _stTouchCamera[iCameraIdx].iTouchIdx = 0;

                            bHit = false;
                            // A release over a list-view button is also deferred, so a scroll
                            // detected in the meantime can drop it from the queue.
                            if (_stTouchCamera[iCameraIdx].button._eButtonType == T3BaseButton.eBUTTON_TYPE.IN_LIST_VIEW) {
                                _listScrollTouch.Add(new STScrollTouch(iCameraIdx, _stTouchCamera[iCameraIdx].button, _stTouchCamera[iCameraIdx].vec3Hit, Time.time + CHECK_SCROLL_TIME, TOUCH_TYPE.UP));
                            }
                            else {
                                OnTouchUp(_stTouchCamera[iCameraIdx].button, iCameraIdx, _stTouchCamera[iCameraIdx].vec3Hit);
                                bHit = true;
                            }

                            break;
                        }
                    }
                }

                Ray rayInScreen = Camera.main.ScreenPointToRay(vec3LayerPoint);
				if (!bHit) {
					// No button under the finger on release: the screen-up runs at once.
					if (null == _stTouchCamera[iCameraIdx].button) {
						OnTouchUpInScreen(iCameraIdx, rayInScreen.origin, Camera.main);
					}
					else if (_stTouchCamera[iCameraIdx].button._eButtonType == T3BaseButton.eBUTTON_TYPE.IN_LIST_VIEW) {
						// Over a list-view button, an active scroll ends immediately; otherwise
						// the screen-up is queued too, so it fires after the queued button up from
						// the same frame.
						if (_bScroll) {
							OnTouchUpInScreen(iCameraIdx, rayInScreen.origin, Camera.main);
						}
						else {
							_listScrollTouch.Add(new STScrollTouch(iCameraIdx, null, rayInScreen.origin, Time.time + CHECK_SCROLL_TIME, TOUCH_TYPE.UP_IN_SCREEN));
						}
					}
					else {
						OnTouchUpInScreen(iCameraIdx, rayInScreen.origin, Camera.main);
					}
				}
				if (_delegateOnTouchUpInScreen != null) {
					_delegateOnTouchUpInScreen(iCameraIdx, rayInScreen.origin, Camera.main);
				}
            }
            else if (touch.phase.Equals(TouchPhase.Moved)) {
                if (_vec2LastTouch[i] == vec3LayerPoint) {
                    return;
                }
                
                // 선택 버튼 이동 체크.
                for (int j = 0; j < _listCamera.Count; j++) {
                    Camera camera = _listCamera[j];
                    Ray ray = camera.ScreenPointToRay(vec3LayerPoint);

                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit, camera.farClipPlane, camera.cullingMask)) {
                        T3BaseButton button = hit.transform.gameObject.GetComponent<T3BaseButton>();
                        if (null != button) {
                            OnTouchMove(button, iCameraIdx, ray.origin);
                            break;
                        }
                    }
                }

                Ray rayInScreen = Camera.main.ScreenPointToRay(vec3LayerPoint);
                OnTouchMoveInScreen(iCameraIdx, rayInScreen.origin, Camera.main);
                if (_delegateOnTouchUpInScreen != null) {
                    _delegateOnTouchMoveInScreen(iCameraIdx, rayInScreen.origin, Camera.main);
                }
            }

            // Stores the raw position after each touch is handled, for the same-position check on
            // the next Moved phase.
            _vec2LastTouch[i] = touch.position;
        }
    }

    /// <summary>
    /// 버튼이 잇는지 체크.
    /// </summary>
    private T3BaseButton IsHave(T3BaseButton button) {
        // Compares by reference and returns the stored entry, so an unregistered button yields
        // null and its touches are ignored.
        for (int i = 0; i < _listButtonListener.Count; i++) {
            if (_listButtonListener[i] == button) {
                return _listButtonListener[i];
            }
        }

        return null;
    }

    /// <summary>
    /// 버튼 터치 다운.
    /// </summary>
    private void OnTouchDown(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
        // The downed button is replaced on every press; an unregistered button sets it to null,
        // and the handler stops there.
        _buttonDowned = IsHave(button);
        if (null == _buttonDowned) {
            return;
        }

        _buttonDowned.OnTouchDown();
        // This delegate is invoked only when a scene listener is registered.
        if (_delegateOnTouchDown != null) {
            _delegateOnTouchDown(button, iTouchIdx, vec2Hit);
        }
    }
    /// <summary>
    /// 버튼 터치 업.
    /// </summary>
    private void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
        // A release over a button other than the one pressed cancels the press: only the pressed
        // look of the held button is reset, and no up event fires.
        if (_buttonDowned != button) {
            if (null != _buttonDowned) {
                _buttonDowned.OnTouchUpImage();
                _buttonDowned = null;
            }
            return;
        }
        // The scene's up delegate runs before the button's own OnTouchUp, and the held reference
        // is cleared only afterwards.
        if (button == _buttonDowned && _delegateOnTouchUp != null) {
            _delegateOnTouchUp(button, iTouchIdx, vec2Hit);
        }
        if (null != _buttonDowned) {
            _buttonDowned.OnTouchUp();
            _buttonDowned = null;
        }
    }
    /// <summary>
    /// 버튼 터치중.
    /// </summary>
    private void OnTouchMove(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
        // Move events go to scene listeners only for registered buttons; the button itself
        // receives no move call.
        T3BaseButton buttonTemp = IsHave(button);
        if (null == buttonTemp) {
            return;
        }

        if (_delegateOnTouchMove != null) {
            _delegateOnTouchMove(button, iTouchIdx, vec2Hit);
        }
    }

    /// <summary>
    /// 스크린 터치 다운.
    /// </summary>
    private void OnTouchDownInScreen(int iTouchIdx, Vector3 vec3Hit, Camera camera) {
        // Every new screen touch starts as a non-scroll until OnTouchMoveInScreen sees it leave
        // the gap box.
        _bScroll = false;
        for (int i = 0; i < _listScrollView.Count; i++) {
            // Only views on a layer the camera renders are handled.
            if (0 == (camera.cullingMask & (1 << _listScrollView[i].gameObject.layer)))
                continue;

            if (!_listScrollView[i].bVisible)
                continue;

            // Each visible view on a rendered layer is told of the down, in z order, until one
            // view claims the touch; views after the claiming one are not told.
            _listScrollView[i].OnTouchDownInScreen(iTouchIdx, vec3Hit, camera);

            // A view with zero width never claims a touch, though it still received the down call
            // above.
            if (_listScrollView[i].width != 0) {
                Vector3 vecPos = _listScrollView[i].GetGameObjectPosition();

                // Hit tests use strict bounds; for a CENTER view of width 200 and height 100 at
                // (0, 0), x must lie in (-100, 100) and y in (-50, 50).
                float fWidth = _listScrollView[i].width / 2;
                float fHeight = _listScrollView[i].height / 2;
                if (_listScrollView[i]._eAnchor == T3BaseScrollView.eANCHOR.CENTER) {
                    if ((vec3Hit.x > vecPos.x - fWidth && vec3Hit.x < vecPos.x + fWidth) && (vec3Hit.y > vecPos.y - fHeight && vec3Hit.y < vecPos.y + fHeight)) {
                        _listScrollView[i]._bOnScroll = true;
                        break;
                    }
                }
                else if (_listScrollView[i]._eAnchor == T3BaseScrollView.eANCHOR.TOP) {
                    // TOP anchor: the position is the top centre, and the box extends a full
                    // height downward from it.
                    if ((vec3Hit.x > vecPos.x - fWidth && vec3Hit.x < vecPos.x + fWidth) && (vec3Hit.y > vecPos.y - _listScrollView[i].height && vec3Hit.y < vecPos.y)) {
                        _listScrollView[i]._bOnScroll = true;
                        break;
                    }
                }
                else if (_listScrollView[i]._eAnchor == T3BaseScrollView.eANCHOR.LEFT_TOP) {
                    // LEFT_TOP anchor: the position is the top-left corner, and the box extends
                    // one width to the right and one height downward.
                    if ((vec3Hit.x > vecPos.x && vec3Hit.x < vecPos.x + (_listScrollView[i].width)) && (vec3Hit.y > vecPos.y - _listScrollView[i].height && vec3Hit.y < vecPos.y)) {
                        _listScrollView[i]._bOnScroll = true;
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 스크린 터치 업.
    /// </summary>
    private void OnTouchUpInScreen(int iTouchIdx, Vector2 vec3Hit, Camera camera) {
        // A held button that is not checked loses its pressed look on every screen-up;
        // _buttonDowned itself is left unchanged here.
        if (null != _buttonDowned && false == _buttonDowned.IsChecked) {
            _buttonDowned.OnTouchUpImage();
        }

        if (_bScroll) {
            _bScroll = false;
        }

        // Every visible view on a rendered layer gets the up event and drops its scroll claim, so
        // the next down starts fresh.
        for (int i = 0; i < _listScrollView.Count; i++) {
            if (0 == (camera.cullingMask & (1 << _listScrollView[i].gameObject.layer)))
                continue;

            if (!_listScrollView[i].bVisible)
                continue;

            if (0 != (camera.cullingMask & (1 << _listScrollView[i].gameObject.layer))) {
                _listScrollView[i].OnTouchUpInScreen(iTouchIdx, vec3Hit, camera);
            }
            _listScrollView[i]._bOnScroll = false;
        }
    }

    /// <summary>
    /// 스크린 터치 이동.
    /// </summary>
    private void OnTouchMoveInScreen(int iTouchIdx, Vector2 vec3Hit, Camera camera) {
        if (!_bScroll) {
            // Scroll starts once the move reaches SCROLL_GAP on either axis; after a press at
            // (100, 50), a move to (131, 50) fails 130 > 131 and sets _bScroll.
            if (false == (_stLongPressed.vec3Hit.x + SCROLL_GAP) > vec3Hit.x
                || false == (_stLongPressed.vec3Hit.x - SCROLL_GAP) < vec3Hit.x
                || false == (_stLongPressed.vec3Hit.y + SCROLL_GAP) > vec3Hit.y
                || false == (_stLongPressed.vec3Hit.y - SCROLL_GAP) < vec3Hit.y) {
                _bScroll = true;
            }
        }

        if (_bScroll) {
            // Dropping the queue cancels deferred list-view downs, ups and screen-ups, so a drag
            // never clicks the item it started on.
            _listScrollTouch.Clear();

            // 터치자체가 해제 체크
            if (null != _buttonDowned) {
                // A held button without a sprite stops all move handling here, so scroll views get
                // no move event this frame.
                if (null == _buttonDowned.sprite) {
                    return;
                }
                Vector3 objPos = _buttonDowned.gameObject.transform.position;
                // A held button without a collider is forgotten outright, without resetting its
                // image.
                if(null == _buttonDowned.collider)
                {
                    _buttonDowned = null;
                    return;
                }
                // Half sizes are truncated to whole units; a collider 61 units wide gives 30.
                int iHorizontal = (int)(_buttonDowned.collider.bounds.size.x * 0.5f);
                int iVertical = (int)(_buttonDowned.collider.bounds.size.y * 0.5f);
                // Leaving the held button's bounds while scrolling releases it, so a later touch
                // up cannot fire its click.
                if (false == (objPos.x - iHorizontal < vec3Hit.x && objPos.x + iHorizontal > vec3Hit.x) || false == (objPos.y - iVertical < vec3Hit.y && objPos.y + iVertical > vec3Hit.y)) {
                    _buttonDowned.OnTouchUpImage();
                    _buttonDowned = null;
                }
            }

            for (int i = 0; i < _listScrollView.Count; i++) {
                if (0 == (camera.cullingMask & (1 << _listScrollView[i].gameObject.layer)))
                    continue;

                if (!_listScrollView[i].bVisible)
                    continue;

                // Views with a custom scroll bar get moves even when they did not claim the touch.
                if (_listScrollView[i]._bOnScroll || _listScrollView[i]._bCustomScrollBar) {
                    if (0 != (camera.cullingMask & (1 << _listScrollView[i].gameObject.layer))) {
                        _listScrollView[i].OnTouchMoveInScreen(iTouchIdx, vec3Hit, camera);
                    }

                    // The first view that claimed the touch ends the loop, so views later in z
                    // order get no move once a claimed one is reached.
                    if (_listScrollView[i]._bOnScroll) {
                        break;
                    }
                }
            }
        }
    }
}
