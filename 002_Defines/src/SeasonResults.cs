/*
 * Shows an end-of-season results popup with league, cup and ranking panels. InstantiatePrefab
 * creates the prefab once, reuses it while the static reference holds a live object, and passes
 * its parameters to PreStart, which sets fixed captions and calls MoveIn with the unpacked values.
 * MoveIn resets every panel to placeholders and fills panels from each result entry by game type.
 * It then parks the popup at y 800 and, a second later, pops it in with a scale tween. The button
 * tagged 7777 shrinks the popup out and destroys it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SeasonResults : PopupScene {
    /// <summary>
    /// Static and shared: holds the single popup instance between calls. DeDestroy drops the
    /// reference.
    /// </summary>
    public static GameObject _goPrefab;
    public GameObject _goPopup;

    public exSprite _sprGirl;
    public T3DynamicFont _dfontSeasonResult;

    public T3BaseButton _btnBack;

    public T3DynamicFont _dfontLeaguePrev;
    public T3DynamicFont _dfontLeaguePrevResult;
    public T3DynamicFont _dfontLeagueNext;
    public T3DynamicFont _dfontLeagueNextResult;
    public T3DynamicFont _dfontLeagueFP;
    public T3DynamicFont _dfontLeagueDP;
    public exSprite _sprLeagueFP;
    public exSprite _sprLeagueDP;
    public exSprite _sprLeagueArrow;
    public exSprite _sprLeagueArrowResult;

    public T3DynamicFont _dfontRankName;
    public T3DynamicFont _dfontRankRank;
    public T3DynamicFont _dfontRankResult;
    public T3DynamicFont _dfontRankFPoint;
    public T3DynamicFont _dfontRankDPoint;
    public exSprite _sprRankFP;
    public exSprite _sprRankDP;

    public T3DynamicFont _dfontCupName;
    public T3DynamicFont _dfontCupRank;
    public T3DynamicFont _dfontCupResult;
    public T3DynamicFont _dfontCupFPoint;
    public T3DynamicFont _dfontCupDPoint;
    public exSprite _sprCupFP;
    public exSprite _sprCupDP;   
	
	public T3DynamicFont _dfontBackFont;
	
	public T3DynamicFont _dfontLanguage11;
	public T3DynamicFont _dfontLanguage12;
	public T3DynamicFont _dfontLanguage21;
	public T3DynamicFont _dfontLanguage22;
	public T3DynamicFont _dfontLanguage23;
	public T3DynamicFont _dfontLanguage31;
	public T3DynamicFont _dfontLanguage32;
	
    GameObject _goEffect;
    
	public static void DeDestroy() {
		
		_goPrefab = null;
	}
	
    // My Static Class..
    public static void InstantiatePrefab(GameObject goParent, params object[] aParam) {
        // Unity objects compare equal to null once destroyed, so after MoveOutTweenEnd destroys
        // the popup the next call builds a fresh copy.
        if (null == _goPrefab) {
            _goPrefab = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/Home/SeasonResults"));
            _goPrefab.name = "SeasonResults";
        }
        T3BaseObject.SetParent(_goPrefab, goParent);
        // Parameters must be, in order, a List of STSeasonResults, an int game type, an int level
        // and a byte up/down value. PreStart unboxes them with exact casts, so any other types
        // throw InvalidCastException.
        _goPrefab.GetComponent<SeasonResults>().SetPreStartParams(aParam);
    }

    protected override void PreStart(object[] aoParam) {
        base.PreStart(aoParam);
        // Fixed captions are filled from game text ids before the parameters are unpacked.
        AMiscGame.SetGameText(_dfontLanguage11, 1036);      
        AMiscGame.SetGameText(_dfontLanguage12, 1037);      
        AMiscGame.SetGameText(_dfontLanguage21, 1038);        
        AMiscGame.SetGameText(_dfontLanguage22, 1039);        
        AMiscGame.SetGameText(_dfontLanguage23, 1040);
		AMiscGame.SetGameText(_dfontLanguage31, 234);
		AMiscGame.SetGameText(_dfontLanguage32, 235);
		AMiscGame.SetGameText(_dfontBackFont, 572);
        
        List<Defines.STSeasonResults> listSeasonResults = (List<Defines.STSeasonResults>)aoParam[0];
        int iGameType = (int)aoParam[1];
        int iGameLevel = (int)aoParam[2];
        byte byUpDown = (byte)aoParam[3];
        MoveIn(listSeasonResults, iGameType, iGameLevel, byUpDown);
    }

    public void MoveIn(List<Defines.STSeasonResults> listSeasonResults, int iGameType, int iGameLevel, byte byUpDown) {
        // Every label starts as a placeholder, so a panel with no matching entry shows "-", "0" or
        // blank.
        AMisc.SetTextDynamic(_dfontSeasonResult, string.Empty); 

        AMisc.SetImage(_sprLeagueFP, StringData.FpBottomImgPath, false);
        AMisc.SetImage(_sprLeagueDP, StringData.DpBottomImgPath, false);
        // The next-league label comes from the passed game type and level, not from the list
        // entries.
        AMisc.SetTextDynamic(_dfontLeagueNext, AMiscGame.GetLeagueName((Defines.E_GAMESTYPE)iGameType, iGameLevel));
        AMisc.SetTextDynamic(_dfontCupName, StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 5)));
        AMisc.SetTextDynamic(_dfontRankName, StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 8)));
               
		AMisc.SetTextDynamic(_dfontCupRank, "-");
		AMisc.SetTextDynamic(_dfontCupResult, "-");
		AMisc.SetTextDynamic(_dfontCupFPoint, "0");
		AMisc.SetTextDynamic(_dfontCupDPoint, "0");
        
        AMisc.SetImage(_sprCupFP, StringData.FpBottomImgPath, false);
        AMisc.SetImage(_sprCupDP, StringData.DpBottomImgPath, false);
		
		AMisc.SetTextDynamic(_dfontRankRank, "-");
		AMisc.SetTextDynamic(_dfontRankResult, "-");
		AMisc.SetTextDynamic(_dfontRankFPoint, "0");
		AMisc.SetTextDynamic(_dfontRankDPoint, string.Empty);
		
        AMisc.SetImage(_sprRankFP, StringData.GbBottomImgPath, false);
        AMisc.SetImage(_sprRankDP, AMiscGame._texTrans, false);

        // Entries are applied in list order, so when two entries fall in the same group the later
        // one overwrites the earlier one's text. An empty list leaves every placeholder in place.
        for (int iSeason = 0; iSeason < listSeasonResults.Count; iSeason++) {
            switch (listSeasonResults[iSeason].eGameType) {
                case Defines.E_GAMESTYPE.ROOKIELG:
                case Defines.E_GAMESTYPE.AMALG:
                case Defines.E_GAMESTYPE.PROLG:
                    // League entries fill the season title, the previous league name, a
                    // win/draw/loss and rank line, and point totals formatted with "n0"; for
                    // example, 12345 shows as "12,345" in an English culture.
                    AMisc.SetTextDynamic(_dfontSeasonResult, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 1)), listSeasonResults[iSeason].sSeasonYear, listSeasonResults[iSeason].sSeasonWeek));
                    AMisc.SetTextDynamic(_dfontLeaguePrev, AMiscGame.GetLeagueName(listSeasonResults[iSeason].eGameType, listSeasonResults[iSeason].iGameLevel));
                    AMisc.SetTextDynamic(_dfontLeaguePrevResult, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 2)), listSeasonResults[iSeason].sWin, listSeasonResults[iSeason].sDraw, listSeasonResults[iSeason].sLose, listSeasonResults[iSeason].iRank));
                    AMisc.SetTextDynamic(_dfontLeagueFP, listSeasonResults[iSeason].iFPoint.ToString("n0"));
                    AMisc.SetTextDynamic(_dfontLeagueDP, listSeasonResults[iSeason].iDPoint.ToString("n0"));
                    AMisc.SetImage(_sprLeagueArrow, "Images/SeasonResult/arrow_right", false);
                    // byUpDown carries a signed value in a byte, so it is read as sbyte: 255 (-1)
                    // gives case 1 (relegation), 0 gives case 2 (stay) and 1 gives case 3
                    // (promotion); any other value matches no case, which leaves the arrow
                    // and girl unchanged.
                    switch ((sbyte)byUpDown + 2) {
                        // Relegation shows the down arrow, the girl_down image from the girl asset
                        // bundle and the rain effect.
                        case 1:
                            AMisc.SetTextDynamic(_dfontLeagueNextResult, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 4)), new object[0]));
                            AMisc.SetImage(_sprLeagueArrowResult, "Images/SeasonResult/arrow_down", false);
                            
                            AMisc.SetImage(_sprGirl, SharedData.wwwAssetGirl.assetBundle.Load("girl_down") as Texture2D, false);

                            // The effect is placed at (0, 340, -100) relative to the popup and
                            // parented to it.
                            _goEffect = EffectPlay("Effect/prefab/2D/rain");
                            _goEffect.transform.localPosition = new Vector3(0, 340, -100);
                            _goEffect.transform.parent = gameObject.transform;
                            break;

                        case 2:
                            // Staying in the league blanks the result text and sets the arrow
                            // sprite to AMiscGame._texTrans.
                            AMisc.SetTextDynamic(_dfontLeagueNextResult, string.Empty);
                            AMisc.SetImage(_sprLeagueArrowResult, AMiscGame._texTrans, false);
                            AMisc.SetImage(_sprGirl, SharedData.wwwAssetGirl.assetBundle.Load("girl_up") as Texture2D, false);
                            break;

                        case 3:
                            // Promotion shows the up arrow, the girl_up image and the
                            // YouWinColorPaper2 effect.
                            AMisc.SetTextDynamic(_dfontLeagueNextResult, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 3)), new object[0]));
                            AMisc.SetImage(_sprLeagueArrowResult, "Images/SeasonResult/arrow_up", false);
                            AMisc.SetImage(_sprGirl, SharedData.wwwAssetGirl.assetBundle.Load("girl_up") as Texture2D, false);

                            _goEffect = EffectPlay("Effect/prefab/2D/YouWinColorPaper2");
                            _goEffect.transform.localPosition = new Vector3(0, 340, -100);
                            _goEffect.transform.parent = gameObject.transform;                             
                            break;
                    }
                    break;
                case Defines.E_GAMESTYPE.FREECUP:
                case Defines.E_GAMESTYPE.SILVERCUP:
                case Defines.E_GAMESTYPE.GOLDCUP:
                case Defines.E_GAMESTYPE.CHAMPIONCUP:
                case Defines.E_GAMESTYPE.AMA3LGCUP:
                case Defines.E_GAMESTYPE.AMA2LGCUP:
                case Defines.E_GAMESTYPE.AMA1LGCUP:
                case Defines.E_GAMESTYPE.V2CUP:
                case Defines.E_GAMESTYPE.SUPERCUP:
                case Defines.E_GAMESTYPE.PROLGCUP:
                case Defines.E_GAMESTYPE.CLUBWORLDCUP:
                case Defines.E_GAMESTYPE.FACUP:
					// The cup rank text template is chosen by rank: 1 uses entry 10, 2 uses entry
					// 11, and any other rank, for example 5, uses entry 6. Each gets the rank
					// formatted as "n0".
					switch(listSeasonResults[iSeason].iRank) {
					case 1:
                    	AMisc.SetTextDynamic(_dfontCupRank, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 10)), listSeasonResults[iSeason].iRank.ToString("n0")));
						break;
					case 2:
                    	AMisc.SetTextDynamic(_dfontCupRank, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 11)), listSeasonResults[iSeason].iRank.ToString("n0")));
						break;
					default:
                    	AMisc.SetTextDynamic(_dfontCupRank, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 6)), listSeasonResults[iSeason].iRank.ToString("n0")));
						break;
					}
                    AMisc.SetTextDynamic(_dfontCupResult, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 7)), listSeasonResults[iSeason].sWin, listSeasonResults[iSeason].sDraw, listSeasonResults[iSeason].sLose));
                    AMisc.SetTextDynamic(_dfontCupFPoint, listSeasonResults[iSeason].iFPoint.ToString("n0"));
                    AMisc.SetTextDynamic(_dfontCupDPoint, listSeasonResults[iSeason].iDPoint.ToString("n0"));
                    break;
                case Defines.E_GAMESTYPE.FRIENDLYRANKING:
                case Defines.E_GAMESTYPE.USERFRIENDLY:
                case Defines.E_GAMESTYPE.USER:
                    // Ranking entries show golden balls in the first point label and hide the
                    // second point label. Nothing in this class shows that label again, so it
                    // stays hidden for this popup.
                    AMisc.SetTextDynamic(_dfontRankRank, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 9)), listSeasonResults[iSeason].iRank.ToString("n0")));
                    AMisc.SetTextDynamic(_dfontRankResult, string.Format(StringData.GetStringFromGameText(T3Lua.GetString("SEASONRESULT", 7)), listSeasonResults[iSeason].sWin, listSeasonResults[iSeason].sDraw, listSeasonResults[iSeason].sLose));
                    AMisc.SetTextDynamic(_dfontRankFPoint, listSeasonResults[iSeason].iGoldenBall.ToString("n0"));
                    _dfontRankDPoint.gameObject.SetActive(false);
                    break;
            }
        }

        // Parks the popup at y 800 and schedules the parameterless MoveIn one second later.
        _goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 800, _goPopup.transform.localPosition.z);
        Invoke("MoveIn", 1.0f);
    }
    
    #region TWEEN
    void MoveIn() {
        _goPopup.transform.localPosition = new Vector3(_goPopup.transform.localPosition.x, 0, _goPopup.transform.localPosition.z);
        // Pops the popup in from a fifth of full size to full size over 0.4 seconds, with an ease
        // that overshoots before settling.
        _goPopup.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 1f, "y", 1f, "easeType", iTween.EaseType.easeOutBack, "time", 0.4f, "oncompletetarget", gameObject, "oncomplete", "MoveInTweenEnd"));
    }

    void MoveInTweenEnd() {
    }

    void MoveOut() {
        // Shrinks the popup back to a fifth over 0.2 seconds; MoveOutTweenEnd then destroys it.
        iTween.ScaleTo(_goPopup, iTween.Hash("x", 0.2f, "y", 0.2f, "easeType", iTween.EaseType.easeInBack, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "MoveOutTweenEnd"));
    }

    void MoveOutTweenEnd() {
        GameObject.Destroy(gameObject);
    }
    
    public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit) {
        int iTag = button.iTag;
        // Only the button tagged 7777 closes the popup; every other tag is ignored.
        if (iTag != 7777)
            return;

        MoveOut();
    }

    #endregion
    
    GameObject EffectPlay(string strPath) {
        GameObject goEffect = (GameObject)GameObject.Instantiate(Resources.Load(strPath));
        // Drops the "(Clone)" suffix that Unity appends to instantiated names.
        goEffect.name = goEffect.name.Replace("(Clone)", string.Empty);
        Vector3 v3Pos = goEffect.transform.localPosition;
        // Parents the effect under the popup while keeping the local position it had after
        // instantiation.
        T3BaseObject.SetParent(goEffect, gameObject, v3Pos);
        
        StartCoroutine(EffectCoroutine(goEffect));
        return goEffect;
    }

    IEnumerator EffectCoroutine(GameObject go) {
        // Waits 0.2 seconds before playing the effect's animation.
        yield return new WaitForSeconds(0.2f);               
        AMisc.PlayAni(go);
    }
}
