/*
 * Shows one continent map of a challenge mode, with a marker per nation that has a progress ring,
 * percentage text and a lock. Start loads the map texture named after this object from a shared
 * asset bundle. ResponseWcNationInfo rebuilds the per-nation records from server data, fills their
 * rings and locks each nation whose predecessor is not fully cleared. Touching an unlocked nation
 * opens its nation scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SChallengeContinent : PopupScene
{
    public exSprite sprMap;
    /// <summary>
    /// Parallel with _listNationIndex: slot i pairs a marker object with the nation key looked up
    /// in the server dictionary.
    /// </summary>
    public List<GameObject> _listNation;
    public List<int> _listNationIndex;

    private List<STNation> _listNationData = new List<STNation>();

    public class STNation
    {
        public int _iIndex;
        public string _strName;
        public GameObject _goObj;
        public T3BaseButton _btnCountry;
        public T3CircleMesh _Circle;
        public exSprite _sprBack;
        public T3DynamicFont _dFont;
        public exSprite _sprLock;

        public Defines.STWCNation _Data;

        /// <summary>
        /// Finds child objects by fixed names under the marker and stores itself on the country
        /// button, so OnTouchUp can recover the record from the button.
        /// </summary>
        public STNation(int index, GameObject go, Defines.STWCNation nation)
        {
            this._iIndex = index;
            this._goObj = go;
            this._strName = go.name;
            this._btnCountry = go.transform.Find("btnCountry").GetComponent<T3BaseButton>();
            this._Circle = go.transform.Find("Circle").GetComponent<T3CircleMesh>();
            this._sprBack = go.transform.Find("sprBack").GetComponent<exSprite>();
            this._dFont = go.transform.Find("Process/dfontProcess").GetComponent<T3DynamicFont>();
            this._sprLock = go.transform.Find("sprLock").GetComponent<exSprite>();
            this._Data = nation;
            _btnCountry._obj = this;
        }

        public void SetLock(bool bLock)
        {
            _sprLock.gameObject.SetActive(bLock);
            // A locked nation also stops taking touches, not just showing the lock sprite.
            _btnCountry.SetCollide(!bLock);
        }

        public void SetCountryProgress(float percent)
        {
            Texture2D tex = Resources.Load("Images/Challenge/nation_3") as Texture2D;
            _Circle.SetImage(tex);
            _Circle.Create(36, 46.0f, 360.0f);

            // The percent maps linearly onto the ring: 25 gives 90 degrees, while 100 or more
            // reaches 360 and takes the completed branch.
            float angle = 360.0f * (percent / 100.0f);

            if (angle < 360.0f)
            {
                _Circle.gameObject.SetActive(true);
                _Circle.SetAngle(angle);
                _Circle.transform.rotation = Quaternion.Euler(0.0f, 0.0f, angle);
            }
            else
            {
                AMisc.SetImage(_sprBack, "Images/Challenge/nation_2");
                _Circle.gameObject.SetActive(false);
            }

            // This always unlocks, and ResponseWcNationInfo re-locks afterwards where needed, so
            // that order matters.
            SetLock(false);

            // The percent is truncated for display, so 33.3 shows as 33.
            string strText = string.Format(AMiscGame.GetGameText((int)GAME_TEXT.NATION_PROCESS_STRING), ((int)percent).ToString());
            _dFont.text = strText;
            _dFont.Commit();
        }
    }

    public SChallengeContinent()
    {
    }

    public override void Start()
    {
        //대륙맵
        Texture2D texBack = SharedData.wwwAssetGirl.assetBundle.Load("world_" + gameObject.name) as Texture2D;
        AMisc.SetImage(sprMap, texBack, false);

        base.Start();
    }

    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
    {
        switch (button.iTag)
        {
            case (int)BUTTON.COUNTRY:
                {
                    // The marker name selects the nation prefab, and the nation index becomes the
                    // key of that scene's team-info request.
                    STNation stNation = (STNation)button._obj;
                    if (stNation != null)
                        SChallengeNation.InstantiatePrefab(gameObject.transform.parent.gameObject, stNation._strName, stNation._Data.iNationIndex);
                    break;
                }
        }

        base.OnTouchUp(button, iTouchIdx, vec2Hit);
    }

    public void ResponseWcNationInfo(int iRewardID, int iNationCount, Dictionary<int, Defines.STWCNation> dic, BitArray arrayProcess)
    {
        _listNationData.Clear();

        // A nation missing from the dictionary gets no record, so it keeps its previous display
        // and AllNationLock does not reach it.
        for (int i = 0; i < _listNationIndex.Count; i++)
        {
            if (dic.ContainsKey(_listNationIndex[i]))
            {
                Defines.STWCNation wcNationInfo = dic[_listNationIndex[i]];
                // For 3 of 12 cleared this gives 25.
                float fPercent = ((float)wcNationInfo.iClearCount * 100) / (float)wcNationInfo.iTotalCount;

                STNation stNation = new STNation(i, _listNation[i], wcNationInfo);
                _listNationData.Add(stNation);

                stNation.SetCountryProgress(fPercent);

                //이전 국가가 꽉차지 않았으면 lock (위치는 세팅에서 변경될 가능성이 있으니 해당 국가 '인덱스' 찾아서 처리)
                if (i > 0)
                {
                    // The previous slot is checked in list order, not by nation number, and only
                    // when that slot is present in the data. The first slot is never locked here.
                    if (dic.ContainsKey(_listNationIndex[i - 1]))
                    {
                        Defines.STWCNation wcNationInfoPre = dic[_listNationIndex[i - 1]];
                        if (wcNationInfoPre.iClearCount < wcNationInfoPre.iTotalCount)
                        {
                            stNation.SetLock(true);
                        }
                    }
                }
            }
        }
    }

    public void AllNationLock()
    {
        for (int i = 0; i < _listNationData.Count; i++)
        {
            _listNationData[i].SetLock(true);
        }
    }
}
