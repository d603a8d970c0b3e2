/*
 * Shows a vertical scrolling list that reuses a small pool of cell sprites to display a longer
 * data set from a T3BaseShuttleAdapter. SetAdapter registers this view with the adapter and links
 * the adapter's change callback to NotifyDataSetChanged. That method rebuilds min(getShuttleCount,
 * ceil(getCount / getShuttleSeekJump)) cells stacked downward and sizes the content for every data
 * position. Update reveals cells queued by a refresh one per frame, then wraps cells crossing the
 * top or bottom limit line to the other end of the pool. Those cells get a new data position from
 * the adapter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class T3ListViewShuttleVertical : T3ScrollViewVertical {

    /// <summary>
    /// One pooled cell. iIdx is its fixed slot, and iPosition is the data position shown, which may
    /// leave the data range while wrapping. eSide is NONE while it shows data and UP or DOWN after
    /// it was sent out.
    /// </summary>
    private class Shuttle
    {
        public int iIdx;
        public int iPosition;
        public MOVE eSide;
        public exSprite sprite;
    }

    private enum MOVE
    {
        NONE,
        UP,
        DOWN
    }
        
    private T3BaseShuttleAdapter _Adapter = null;
    private List<Shuttle> _listShuttle = null;
    /// <summary>
    /// Cells from a refresh that are still hidden and waiting for Update to reveal them in order.
    /// </summary>
    private List<Shuttle> _listShuttleIn = null;

    /// <summary>
    /// Height of the last built cell plus _fCellWidthTail; a wrap moves a cell by this times
    /// getShuttleCount().
    /// </summary>
    private float _fCellHeight = 0.0f;
    /// <summary>
    /// World-space y lines from InitLimitLine; a cell at or past either one is wrapped.
    /// </summary>
    private float _fLimitTop = 0.0f;
    private float _fLimitBottom = 0.0f;

    /// <summary>
    /// Gap added below each cell, despite the name. _fAddHead pushes the first cell down, and with
    /// _fAddTail it is added to the content height.
    /// </summary>
    public float _fCellWidthTail = 0.0f;
    public float _fAddHead = 0.0f;
    public float _fAddTail = 0.0f;

    public override void Awake()
    {
        base.Awake();
        _listShuttle = new List<Shuttle>();
        _listShuttleIn = new List<Shuttle>();
    }
    
    public override void Update()
    {
        base.Update();

        // One queued cell is shown per frame with data position iIdx times the seek jump. Complete
        // fires when the queue empties, and the early return holds off scrolling and wrapping
        // until then.
        if(_listShuttleIn != null && _listShuttleIn.Count > 0)
        {
            Shuttle tmp = _listShuttleIn[0];

            if(!tmp.sprite.gameObject.activeSelf)
            {
                tmp.sprite.gameObject.SetActive(true);
            }

            StartCoroutine(_Adapter.getShuttleIn(tmp.sprite, tmp.iIdx, tmp.iIdx * _Adapter.getShuttleSeekJump()));
            _listShuttleIn.RemoveAt(0);

            if(_listShuttleIn.Count == 0)
            {
                _Adapter.Complete();
            }

            return;
        }

        // Limit lines are world positions, so they are rebuilt when the view moves.
        if(_vec3PositionLast != transform.position)
        {
            _vec3PositionLast = transform.position;
            InitLimitLine();
        }

        if(_bScrollBarMoving == true)
        {
            // Moves the content to follow the scroll bar along the scrollable range
            // _fScrollHeightSum - height.
            _goScroll.transform.position = new Vector3(transform.position.x, transform.position.y * 2 + (_fScrollHeightSum - height) * _fScrollBarRatio, transform.position.z);
            _bScrollBarMoving = false;
        }

        if(_listShuttle != null)
        {
            for(int i = 0; i < _listShuttle.Count; i++)
            {
                Shuttle tmp = _listShuttle[i];
                bool topEnd = tmp.sprite.transform.position.y >= _fLimitTop ? true : false;
                bool bottomEnd = tmp.sprite.transform.position.y <= _fLimitBottom ? true : false;

                // Out is called and the cell hidden only on the first crossing. Later frames keep
                // shifting it by a full pool height until it is inside. Example: 6 cells 30 high,
                // a cell passing the top moves down 180 and its iPosition rises by 6, since lower
                // cells show later items.
                if(topEnd || bottomEnd)
                {
                    if(topEnd)
                    {
                        if(tmp.eSide == MOVE.NONE)
                        {
                            tmp.eSide = MOVE.DOWN;
                            StartCoroutine(_Adapter.getShuttleOut(tmp.sprite, tmp.iIdx, tmp.iPosition));

                            if(tmp.sprite.gameObject.activeSelf)
                            {
                                tmp.sprite.gameObject.SetActive(false);
                            }
                        }


                        tmp.iPosition += _Adapter.getShuttleCount();
                        tmp.sprite.transform.Translate(0, -_fCellHeight * _Adapter.getShuttleCount(), 0);
                    }
                    else if(bottomEnd)
                    {
                        if(tmp.eSide == MOVE.NONE)
                        {
                            tmp.eSide = MOVE.UP;
                            StartCoroutine(_Adapter.getShuttleOut(tmp.sprite, tmp.iIdx, tmp.iPosition));

                            if(tmp.sprite.gameObject.activeSelf)
                            {
                                tmp.sprite.gameObject.SetActive(false);
                            }
                        }

                        tmp.iPosition -= _Adapter.getShuttleCount();
                        tmp.sprite.transform.Translate(0, _fCellHeight * _Adapter.getShuttleCount(), 0);
                    }
                }
                else
                {
                    // A wrapped cell is filled and shown again only when its position is a real
                    // item. Beyond the data it stays hidden and is rechecked each frame.
                    if(tmp.eSide != MOVE.NONE)
                    {
                        if(0 <= tmp.iPosition && tmp.iPosition < _Adapter.getCount())
                        {
                            tmp.eSide = MOVE.NONE;

                            if(!tmp.sprite.gameObject.activeSelf)
                            {
                                tmp.sprite.gameObject.SetActive(true);
                            }

                            StartCoroutine(_Adapter.getShuttleIn(tmp.sprite, tmp.iIdx, tmp.iPosition));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Sets the limit lines from the view's world y, using the shuttle width as the cell extent.
    /// Example for CENTER with height 200 and shuttle width 40: lines at y - 124 and y + 124. Other
    /// anchors keep the old lines.
    /// </summary>
    protected override void InitLimitLine()
    {
        if(_Adapter == null)
        {
            return;
        }

        switch(_eAnchor)
        {
        case eANCHOR.TOP:
        case eANCHOR.LEFT_TOP:
            _fLimitTop = transform.position.y + _Adapter.getShuttleWidth() * 1.05f;
            _fLimitBottom = transform.position.y + _Adapter.getShuttleWidth() * TIME_JUDGE_SCROLL - height;
            break;
        case eANCHOR.CENTER:
            float width = this.height * 0.5f;
            float tmp = _Adapter.getShuttleWidth() * 0.6f;
            _fLimitTop = transform.position.y + (width + tmp);
            _fLimitBottom = transform.position.y - (width + tmp);
            break;
        }
    }

    /// <summary>
    /// The limits are computed after the adapter is stored because they need its shuttle width.
    /// </summary>
    public void SetAdapter(T3BaseShuttleAdapter adapter)
    {
        _Adapter = adapter;
        _Adapter.SetScrollView(this);
        _Adapter._delegateNotifyDataSetChanged = NotifyDataSetChanged;
        InitLimitLine();
    }

    /// <summary>
    /// Stops any drag or inertia scroll before destroying the cells at once, so the base scroll
    /// does not keep moving content that is about to be rebuilt.
    /// </summary>
    public void Clear()
    {
        _bScroll = false;
        _bInertiaScroll = false;
        for(int i = 0; i < _listShuttle.Count; i++)
        {
            Shuttle cell = _listShuttle[i];
            GameObject.DestroyImmediate(cell.sprite.gameObject);
        }

        _listShuttle.Clear();
        _listShuttleIn.Clear();
    }

    /// <summary>
    /// Scrolls so cell iCellPos is at the top. Example: width 40, no tail, parent y 0, content 400
    /// in a 300-high view. Cell 4 gives 160; cell 5 gives 200, clamped to 100. The scroll bar is
    /// then moved to match.
    /// </summary>
    public override void SetPosition(int iCellPos)
    {
        float maxY = _fScrollHeightSum - height;
        float posY = (_Adapter.getShuttleWidth() + _fCellWidthTail) * iCellPos + _goScroll.transform.parent.transform.localPosition.y;

        if(posY > maxY && 0 <= maxY)
        {
            posY = maxY + _goScroll.transform.parent.transform.localPosition.y;
        }

        _goScroll.transform.localPosition = new Vector3(_goScroll.transform.localPosition.x, posY, _goScroll.transform.localPosition.z);
        MoveScrollBar();
    }

    /// <summary>
    /// With bRefresh true, the scroll returns to the top and cells are revealed over the next
    /// frames, with Complete left to Update. With false, cells are filled at once, the old position
    /// is restored and Complete is called here.
    /// </summary>
    public void NotifyDataSetChanged(bool bRefresh = true)
    {
        Vector3 vec3DefaultPosition = _goScroll.transform.position;

        _fScrollHeightSum = 0;
        Clear();

        _goScroll.transform.localPosition = new Vector3(0, _goScroll.transform.parent.transform.localPosition.y, 0);
           
        exSprite sprite = null;
        GameObject goCell = null;

        int iShuttleCount = _Adapter.getShuttleCount();
        // Data positions needed, rounded up. Example: 25 items with seek jump 1 give 25, of which
        // at most getShuttleCount() cells are built.
        int iCount = (int)Mathf.Ceil((float)_Adapter.getCount() / (float)_Adapter.getShuttleSeekJump());
        int iMin = Math.Min(iShuttleCount, iCount);

        for(int i = 0; i < iMin; i++)
        {
            GameObject goObject = _Adapter.getShuttleView(ref goCell, i);

            sprite = goObject.GetComponent<exSprite>();
            SetParent(goObject, _goScroll);
            // The running height puts each new cell directly below the previous ones.
            sprite.transform.localPosition = new Vector3(0, sprite.transform.localPosition.y - _fAddHead + -_fScrollHeightSum, sprite.transform.localPosition.z + _goScroll.transform.position.z);

            sprite.transform.localScale = Vector3.one;

            _fCellHeight = sprite.height * sprite.scale.y + _fCellWidthTail;
            _fScrollHeightSum += _fCellHeight;

            Shuttle shuttle = new Shuttle();
            shuttle.iIdx = i;
            shuttle.sprite = sprite;

            shuttle.iPosition = shuttle.iIdx * _Adapter.getShuttleSeekJump();
            _listShuttle.Add(shuttle);
            
            if(bRefresh == true)
            {
                _listShuttleIn.Add(shuttle);
                sprite.gameObject.SetActive(false);
            }
            else
            {
                StartCoroutine(_Adapter.getShuttleIn(shuttle.sprite, shuttle.iIdx, shuttle.iIdx * _Adapter.getShuttleSeekJump()));
            }
        }

        // With no cells nothing is queued, so Update would never reach Complete.
        if(iMin == 0)
        {
            _Adapter.Complete();
        }

        if(null != sprite)
        {
            // Content height spans all iCount positions at the last cell's height. Example: 25
            // positions of 30 give 750 before head and tail.
            _fScrollHeightSum = (sprite.height * sprite.scale.y + _fCellWidthTail) * iCount;
        }

        _fScrollHeightSum = _fScrollHeightSum + _fAddHead + _fAddTail;

        if(null != GetScrollBarSprite())
        {
            // The scroll bar is hidden when all content fits in the view.
            if(_fScrollHeightSum < height)
            {
                GetScrollBarSprite().enabled = false;
            }
            else
            {
                GetScrollBarSprite().enabled = true;
            }
        }

        if(bRefresh == false)
        {
            _goScroll.transform.position = vec3DefaultPosition;

            // A restored position past the new end is pulled back to the last full page, or to the
            // top if everything fits.
            if(_goScroll.transform.localPosition.y > _goScroll.transform.parent.transform.localPosition.y)
            {
                if(_fScrollHeightSum - height < _goScroll.transform.localPosition.y)
                {
                    float posY = _goScroll.transform.parent.transform.localPosition.y + _fScrollHeightSum - height;

                    if(_fScrollHeightSum < height)
                    {
                        posY = _goScroll.transform.parent.transform.localPosition.y;
                    }

                    _goScroll.transform.localPosition = new Vector3(_goScroll.transform.localPosition.x, posY, _goScroll.transform.localPosition.z);
                }
            }

            _Adapter.Complete();
        }
    }

    /// <summary>
    /// Touch handling is passed straight to the base scroll view.
    /// </summary>
    public override void OnTouchDownInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
    {
        base.OnTouchDownInScreen(iTouchIdx, vec2Hit, camera);
    }

    public override void OnTouchUpInScreen(int iTouchIdx, Vector2 vec2Hit, Camera camera)
    {
        base.OnTouchUpInScreen(iTouchIdx, vec2Hit, camera);
    }
}
