/*
 * Shows a horizontal scrolling list that reuses a small pool of cell sprites to display a longer
 * data set from a T3BaseShuttleAdapter. NotifyDataSetChanged destroys the old pool and builds
 * min(getShuttleCount, ceil(getCount / getShuttleSeekJump)) cells side by side. It then sizes the
 * scroll content for every data position, not only the pooled ones. Each frame, Update first
 * reveals cells queued by a refresh, one per frame, and skips everything else until that queue is
 * empty. After that it wraps cells crossing the left or right limit line to the other end of the
 * pool and asks the adapter to fill them again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class T3ListViewShuttleHorizon : T3ScrollViewHorizon {

    /// <summary>
    /// One pooled cell. iIdx is its fixed slot, and iPosition is the data position it currently
    /// stands for, which can leave 0..getCount()-1 while wrapping. eSide is NONE while it shows
    /// data and LEFT or RIGHT after it was sent out at a limit line.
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
        LEFT,
        RIGHT
    }
    
    private T3BaseShuttleAdapter _Adapter = null;
    /// <summary>
    /// _listShuttle holds every pooled cell in slot order; _listShuttleIn holds refreshed cells
    /// still hidden and waiting for Update.
    /// </summary>
    private List<Shuttle> _listShuttle = null;
    private List<Shuttle> _listShuttleIn = null;

    /// <summary>
    /// Width of the last built cell plus _fCellWidthTail; a wrap moves a cell by this times
    /// getShuttleCount().
    /// </summary>
    private float _fCellWidth = 0.0f;
    /// <summary>
    /// World-space x lines set by InitLimitLine; a cell at or past either one is wrapped.
    /// </summary>
    private float _fLimitLeft = 0.0f;
    private float _fLimitRight = 0.0f;

    /// <summary>
    /// Gap after each cell. _fAddHead shifts the first cell right, and together with _fAddTail it
    /// is added to the total content width.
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
    
    /// <summary>
    /// Empty override, so the base Start logic does not run for this list.
    /// </summary>
    public override void Start()
    {
    }
    

    public override void Update()
    {
        base.Update();

        // Shows one queued cell per frame with data position iIdx times the seek jump, the same
        // value set when it was built. Complete fires when the last one is shown, and the early
        // return keeps wrapping off until then.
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

        // The limit lines are world positions, so they are rebuilt whenever the view itself moves.
        if(_vec3PositionLast != transform.position)
        {
            _vec3PositionLast = transform.position;
            InitLimitLine();
        }

        if(_bScrollBarMoving == true)
        {
            // Makes the content follow the scroll bar: the bar ratio picks a point along the
            // scrollable range _fScrollWidthSum - width.
            _goScroll.transform.position = new Vector3(transform.position.x * 2 + (_fScrollWidthSum - width) * _fScrollBarRatio, transform.position.y, transform.position.z);
            _bScrollBarMoving = false;
        }



        if(_listShuttle != null)
        {
            for(int i = 0; i < _listShuttle.Count; i++)
            {
                Shuttle tmp = _listShuttle[i];
                bool rightEnd = tmp.sprite.transform.position.x >= _fLimitRight ? true : false;
                bool leftEnd = tmp.sprite.transform.position.x <= _fLimitLeft ? true : false;

                // The adapter's out call and the hiding happen only on the first crossing. The
                // cell then shifts a whole pool width per frame until it is between the lines.
                // Example: with 8 cells 20 wide, a cell leaving at the right moves 160 left and
                // its iPosition drops by 8.
                if(rightEnd || leftEnd)
                {
                    if(rightEnd)
                    {
                        if(tmp.eSide == MOVE.NONE)
                        {
                            tmp.eSide = MOVE.LEFT;
                            StartCoroutine(_Adapter.getShuttleOut(tmp.sprite, tmp.iIdx, tmp.iPosition));

                            if(tmp.sprite.gameObject.activeSelf)
                            {
                                tmp.sprite.gameObject.SetActive(false);
                            }
                        }


                        tmp.iPosition -= _Adapter.getShuttleCount();
                        float posX = tmp.sprite.transform.localPosition.x - _fCellWidth * _Adapter.getShuttleCount();
                        tmp.sprite.transform.localPosition = new Vector3(posX, 0, 0);
                    }
                    else if(leftEnd)
                    {
                        if(tmp.eSide == MOVE.NONE)
                        {
                            tmp.eSide = MOVE.RIGHT;
                            StartCoroutine(_Adapter.getShuttleOut(tmp.sprite, tmp.iIdx, tmp.iPosition));

                            if(tmp.sprite.gameObject.activeSelf)
                            {
                                tmp.sprite.gameObject.SetActive(false);
                            }
                        }

                        tmp.iPosition += _Adapter.getShuttleCount();
                        float posX = tmp.sprite.transform.localPosition.x + _fCellWidth * _Adapter.getShuttleCount();
                        tmp.sprite.transform.localPosition = new Vector3(posX, 0, 0);
                    }
                }
                else
                {
                    // A wrapped cell is filled and shown again only if its new position is a real
                    // item. Past either end of the data it stays hidden and keeps its eSide, so it
                    // is checked again each frame.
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
    /// Sets the limit lines from the view's world x; it does nothing before an adapter is set.
    /// Example for CENTER with width 100 and shuttle width 20: lines at x - 62 and x + 62. Other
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
            _fLimitRight = transform.position.x + _Adapter.getShuttleWidth() * 1.05f;
            _fLimitLeft = transform.position.x + _Adapter.getShuttleWidth() * TIME_JUDGE_SCROLL - width;
            break;
        case eANCHOR.CENTER:
            float halfWidth = this.width * 0.5f;
            float tmp = _Adapter.getShuttleWidth() * 0.6f;
            _fLimitRight = transform.position.x + (halfWidth + tmp);
            _fLimitLeft = transform.position.x - (halfWidth + tmp);
            break;
        }
    }

    /// <summary>
    /// The limits are computed here because they need the adapter's shuttle width.
    /// </summary>
    public void SetAdapter(T3BaseShuttleAdapter adapter)
    {
        AddListener();
        _Adapter = adapter;        
        _Adapter._delegateNotifyDataSetChanged = NotifyDataSetChanged;
        InitLimitLine();
    }

    /// <summary>
    /// Destroys the cell objects at once rather than at frame end, so NotifyDataSetChanged can
    /// build new ones in the same call.
    /// </summary>
    public void Clear()
    {
        for(int i = 0; i < _listShuttle.Count; i++)
        {
            Shuttle cell = _listShuttle[i];
            GameObject.DestroyImmediate(cell.sprite.gameObject);
        }

        _listShuttle.Clear();
        _listShuttleIn.Clear();
    }

    /// <summary>
    /// Scrolls the content so cell iCellPos is at the start. Example: shuttle width 20, no tail,
    /// parent x 0, content 150 wide in a 100-wide view. Cell 5 gives 100, which is clamped to 50.
    /// There is no clamp when the content is narrower than the view.
    /// </summary>
    public override void SetPosition(int iCellPos)
    {
        float maxX = _fScrollWidthSum - width;
        float posX = (_Adapter.getShuttleWidth() + _fCellWidthTail) * iCellPos + _goScroll.transform.parent.transform.localPosition.x;

        if(posX > maxX && 0 <= maxX)
        {
            posX = maxX + _goScroll.transform.parent.transform.localPosition.x;
        }

        _goScroll.transform.localPosition = new Vector3(posX, _goScroll.transform.localPosition.y, _goScroll.transform.localPosition.z);
    }

    /// <summary>
    /// With bRefresh true, the scroll goes back to the start, new cells appear over the next
    /// frames, and Update calls Complete. With false, cells are filled at once, the old position is
    /// restored and Complete is called here.
    /// </summary>
    public void NotifyDataSetChanged(bool bRefresh = true)
    {
        Vector3 vec3DefaultPosition = _goScroll.transform.position;

        _fScrollWidthSum = 0;
        Clear();

        _goScroll.transform.localPosition = new Vector3(_goScroll.transform.parent.transform.localPosition.x, 0, 0);
           
        exSprite sprite = null;
        GameObject goCell = null;

        int iShuttleCount = _Adapter.getShuttleCount();
        // Data positions needed, rounded up. Example: 25 items with seek jump 2 give 13.
        int iCount = (int)Mathf.Ceil((float)_Adapter.getCount() / (float)_Adapter.getShuttleSeekJump());
        int iMin = Math.Min(iShuttleCount, iCount);

        for(int i = 0; i < iMin; i++)
        {
            GameObject goObject = _Adapter.getShuttleView(ref goCell, i);

            sprite = goObject.GetComponent<exSprite>();
            SetParent(goObject, _goScroll);
            // _fScrollWidthSum doubles as the running x offset, so each cell lands after the ones
            // already built.
            sprite.transform.localPosition = new Vector3(sprite.transform.localPosition.x + _fAddHead + _fScrollWidthSum, 0, sprite.transform.localPosition.z + _goScroll.transform.position.z);
            sprite.transform.localScale = Vector3.one;

            _fCellWidth = sprite.width * sprite.scale.x + _fCellWidthTail;
            _fScrollWidthSum += _fCellWidth;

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

        // With no cells nothing is queued, so Update would never call Complete.
        if(iMin == 0)
        {
            _Adapter.Complete();
        }

        if(null != sprite)
        {
            // Total for all iCount positions using the last cell's width. Example: 13 positions 20
            // wide give 260 before head and tail.
            _fScrollWidthSum = (sprite.width * sprite.scale.x + _fCellWidthTail) * iCount;
        }

        _fScrollWidthSum = _fScrollWidthSum + _fAddHead + _fAddTail;

        if(null != GetScrollBarSprite())
        {
            if(_fScrollWidthSum < width)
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
            // start if the content is narrower than the view.
            if(_goScroll.transform.localPosition.x > _goScroll.transform.parent.transform.localPosition.x)
            {
                if(_fScrollWidthSum - width < _goScroll.transform.localPosition.x)
                {
                    float posX = _goScroll.transform.parent.transform.localPosition.x + _fScrollWidthSum - width;

                    if(_fScrollWidthSum < width)
                    {
                        posX = _goScroll.transform.parent.transform.localPosition.x;
                    }

                    _goScroll.transform.localPosition = new Vector3(posX, _goScroll.transform.localPosition.y, _goScroll.transform.localPosition.z);
                }
            }

            _Adapter.Complete();
        }
    }
}
