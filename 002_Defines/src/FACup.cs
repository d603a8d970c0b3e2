/*
 * Builds the daily FA cup page. FACupToday sorts server cup records by day of season into
 * SFACup._this._listCup. SetPage then lays out one pooled FACellToday per cup of the chosen day
 * and drops the cells into place one after another. Each FACellToday.Setting fills its labels,
 * prize icons, team count and cup image from one STCupInfo, and asks SFACup._this.SetButton to
 * style the join button. The two classes share state only through SFACup._this, so ResponseCupInfo
 * must fill _listCup before SetPage reads it, and Awake must load the cell prefab before SetPage
 * instantiates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class FACellToday : MonoBehaviour
{
    public T3SpriteButton   _btnJoin;

    public T3DynamicFont    _dfontJoinConditoin;
    public T3DynamicFont    _dfontReward;
    public T3DynamicFont    _dfontJoinUser;

    public T3DynamicFont    _dfontJoinStart;
    public T3DynamicFont    _dfontJoinStartDay;
    public T3DynamicFont    _dfontJoinStartTime;

    public T3DynamicFont    _dfontJoinEnd;
    public T3DynamicFont    _dfontJoinEndDay;
    public T3DynamicFont    _dfontJoinEndTime;

    public T3DynamicFont    _dfontQualify;
    public T3DynamicFont    _dfontFee;
    public T3DynamicFont    _dfontEntranceFee;

    public exSprite         _sprTop;

    public T3DynamicFont    _dfontPrize1;
    public T3DynamicFont    _dfontPrize2;
    public exSprite         _sprPrize1;
    public exSprite         _sprPrize2;

    public T3DynamicFont    _dfontPI1;
    public T3DynamicFont    _dfontPI2;

    void Start ()
    {
    }

    void Update ()
    {
    }

    /// <summary>
    /// Overwrites each label, image and the team count of the cell from stCup. A cell that SetPage
    /// reuses for another day therefore keeps nothing of the cup it showed before.
    /// </summary>
    public void Setting( Defines.STCupInfo stCup )
    {
        _btnJoin._obj   = stCup;  // cell 데이터, 즉 나의 정보를 이곳에 추가.

        // The Year, Month, Day, Hour and Minute of these two values feed the start and end labels
        // below.
        T3Time   stTimeOpen = new T3Time( stCup.iSTARTTIME );
        T3Time   stTimeEnd  = new T3Time( stCup.iFINISHTIME );

        AMisc.SetTextDynamic( _dfontJoinConditoin,   AMiscGame.GetGameText( 535 ) );
        AMisc.SetTextDynamic( _dfontReward,   AMiscGame.GetGameText( 536 ) );
        AMisc.SetTextDynamic( _dfontJoinUser, AMiscGame.GetGameText( 537 ) );

        bool bJoined = false;
        // This is true when this cup or any other cup with the same group id, on any day, is
        // already joined. A group is reported as joined even for cups the team has not joined
        // itself.
        bJoined = IsJoinedGroup( stCup.iGAMESIDGROUP );
        SFACup._this.SetButton( gameObject.name, stCup, bJoined );

        string strOpen = string.Empty;
        // A missing text id leaves the label empty instead of throwing KeyNotFoundException from
        // the dictionary indexer.
        if( true == StringData.dicGameText.ContainsKey( 1045 ) ) {
            strOpen = StringData.dicGameText[ 1045 ].GetDesc();
        }

        AMisc.SetTextDynamic( _dfontJoinStart, strOpen );
        // Month and day are zero-padded to two digits, and hour and minute are padded the same
        // way, so 9:05 shows as "09:05".
        AMisc.SetTextDynamic( _dfontJoinStartDay, string.Format( "{0}.{1:00}.{2:00}", stTimeOpen.Year, stTimeOpen.Month, stTimeOpen.Day ) );
        AMisc.SetTextDynamic( _dfontJoinStartTime, string.Format( "{0:00}:{1:00}", stTimeOpen.Hour, stTimeOpen.Minute ) );

        string strEnd = string.Empty;
        if( true == StringData.dicGameText.ContainsKey( 1046 ) ) {
            strEnd = StringData.dicGameText[ 1046 ].GetDesc();
        }
        AMisc.SetTextDynamic( _dfontJoinEnd, strEnd );
        AMisc.SetTextDynamic( _dfontJoinEndDay, string.Format( "{0}.{1:00}.{2:00}", stTimeEnd.Year, stTimeEnd.Month, stTimeEnd.Day ) );
        AMisc.SetTextDynamic( _dfontJoinEndTime, string.Format( "{0:00}:{1:00}", stTimeEnd.Hour, stTimeEnd.Minute ) );

        // 합류 자격
        string strQuali = string.Empty;

        // Only this exact min/max pair of type and level produces the single text found under the
        // ALLUSER key. Any other pair gives two lines, the minimum with the ABOVE suffix and the
        // maximum with the ANDLESS suffix, and each suffix is wrapped in the <c:...> colour tag.
        if( 11 == stCup.iMINTEAMGAMESTYPE && 3 == stCup.iMINTEAMGAMESLEVEL && 21 == stCup.iMAXTEAMGAMESTYPE && 2 == stCup.iMAXTEAMGAMESLEVEL ) {
            strQuali = string.Format( "<c:ff0000ff>{0}</c>", StringData.GetStringFromGameText( T3Lua.GetString( "ALLUSER" ) ) );
        }
        else {
            strQuali = string.Format( "{0}{1}<c:ff0000ff>{2}</c>\n{3}{4}<c:ff0000ff>{5}</c>",
                StringData.GetStringFromGameText( T3Lua.GetString( "GAMETYPE", stCup.iMINTEAMGAMESTYPE ) ),
                stCup.iMINTEAMGAMESLEVEL,
                StringData.GetStringFromGameText( T3Lua.GetString( "ABOVE" ) ),

                StringData.GetStringFromGameText( T3Lua.GetString( "GAMETYPE", stCup.iMAXTEAMGAMESTYPE ) ),
                stCup.iMAXTEAMGAMESLEVEL,
                StringData.GetStringFromGameText( T3Lua.GetString( "ANDLESS" ) )
            );
        }
        AMisc.SetTextDynamic( _dfontQualify, strQuali );

        // Unlike the start and end labels, this stays null rather than empty when text 1042 is
        // missing.
        string strEntranceFeeDesc = null;
        if( true == StringData.dicGameText.ContainsKey( 1042 ) ) {
            strEntranceFeeDesc = StringData.dicGameText[ 1042 ].GetDesc();
        }
        AMisc.SetTextDynamic( _dfontFee, strEntranceFeeDesc );

        // n0 formats with group separators and no decimals, so 12000 becomes "12,000" under an
        // English culture.
        AMisc.SetTextDynamic( _dfontEntranceFee, stCup.iENTRANCEFEE.ToString( "n0" ) );

        string strCup = GetImgCup( (Defines.E_GAMESTYPE)stCup.eGAMESTYPE );
        AMisc.SetImage( _sprTop, "Images/Cup/" + strCup );

        // Only index 0 of each reward array is read, so the cell shows the first-rank reward. An
        // empty array throws IndexOutOfRangeException.
        int iRankFund     = stCup.aiRankFund[ 0 ];
        int iRankDPoint   = stCup.aiRankDPoint[ 0 ];
        int iRankGBall    = stCup.aiRankGoldenBall[ 0 ];

        // A positive golden-ball reward takes the first prize slot with its image. Zero or less
        // falls back to the fund reward, so GBall 0 with fund 3000 shows "3,000" with the FP
        // image. The second slot always shows the D point reward.
        if( 0 < iRankGBall ){
            AMisc.SetTextDynamic( _dfontPrize1, iRankGBall.ToString( "n0" ) );
            AMisc.SetImage( _sprPrize1, StringData.GbBottomImgPath );
        }
        else{
            AMisc.SetTextDynamic( _dfontPrize1, iRankFund.ToString( "n0" ) );
            AMisc.SetImage( _sprPrize1, StringData.FpBottomImgPath );
        }
        AMisc.SetTextDynamic( _dfontPrize2, iRankDPoint.ToString( "n0" ) );
        AMisc.SetImage( _sprPrize2, StringData.DpBottomImgPath );

        int iMaxPI     = stCup.iMAXTEAMCOUNTLIMIT;
        Color colorCur = new Color( 36.0f/255.0f, 43.0f/255.0f, 66.0f/255.0f );
        Color colorMax = new Color( 2.0f/255.0f, 174.0f/255.0f, 1.0f );

        // When fewer teams have joined than the minimum, the current count is drawn grey instead
        // of the default colour.
        if( stCup.iJOINEDTEAMCOUNT < stCup.iMINTEAMCOUNTLIMIT ){
            colorCur = new Color( 125.0f/255.0f, 126.0f/255.0f, 131.0f/255.0f );
            colorMax = Color.red;
        }

        T3DynamicFont dfontSlash = AMisc.SetTextDynamic( _dfontPI2.gameObject, "/" + iMaxPI );

        T3DynamicFont dfontCur   = AMisc.SetTextDynamic( _dfontPI1.gameObject, stCup.iJOINEDTEAMCOUNT.ToString(), colorCur );
        // Places the current count at the slash label's x minus its width plus 3. For example, a
        // slash at x 100 with width 40 puts the count at x 57.
        dfontCur.transform.localPosition    = new Vector3( dfontSlash.transform.localPosition.x - ( dfontSlash.GetLineWidth() + 3 ), dfontCur.transform.localPosition.y, dfontCur.transform.localPosition.z );
    }

    /// <summary>
    /// Scans every day's list. The break only leaves the inner loop, but once the flag is true it
    /// is never reset, so the result does not change.
    /// </summary>
    private bool IsJoinedGroup( int iGroupID )
    {
        bool bJoined = false;
        for( int i=0; i<SFACup._this._listCup.Count; ++i ) {
            for( int m=0; m<SFACup._this._listCup[ i ].Count; ++m ) {
                Defines.STCupInfo stCup = SFACup._this._listCup[ i ][ m ];
                if( true == stCup.bJoin && stCup.iGAMESIDGROUP == iGroupID ) {
                    bJoined = true;
                    break;
                }
            }
        }

        return bJoined;
    }

    /// <summary>
    /// The four fixed cup types map to sprite names under Images/Cup/. Any other type reads its
    /// file name from T3Lua under GAMETYPE_FILE, keyed by the enum's integer value.
    /// </summary>
    private string GetImgCup( Defines.E_GAMESTYPE eGamesType )
    {
        string strImgCup = null;

        switch( eGamesType ) {
        case Defines.E_GAMESTYPE.FREECUP:    strImgCup = "cup_FA_free";         break;
        case Defines.E_GAMESTYPE.SILVERCUP:  strImgCup = "cup_FA_silver";       break;
        case Defines.E_GAMESTYPE.GOLDCUP:    strImgCup = "cup_FA_gold";         break;
        case Defines.E_GAMESTYPE.CHAMPIONCUP:strImgCup = "cup_FA_champion";     break;
        default: strImgCup = T3Lua.GetString( "GAMETYPE_FILE", (int)eGamesType );   break;
        }

        return strImgCup;
    }
}


public class FACupToday : MonoBehaviour
{
    /// <summary>
    /// Loaded once in Awake. SetPage instantiates it for each cup beyond the cells already pooled
    /// in _listCell.
    /// </summary>
    private GameObject          _prefabFACell;
    /// <summary>
    /// Pool reused across days. Index i holds the cell named Cell_(i+1) at x = -330 + 247*i, so the
    /// third cell sits at x 164.
    /// </summary>
    private List<FACellToday>   _listCell   = new List<FACellToday>();

    // Use this for initialization
    public void Awake()
    {
        _prefabFACell = (GameObject)Resources.Load( "Prefab/Cup/FACellToday" );
    }

    /// <summary>
    /// Appends seven empty day lists, then puts each FA cup into list iDayOfSeason - 1, so day 1
    /// goes to index 0 and day 7 to index 6. Cups of other cup types are skipped.
    /// </summary>
    public void ResponseCupInfo( ref List< Defines.STCupInfo > listCup )
    {
        for( int i=0; i<7; ++i ) {
            List< Defines.STCupInfo > listCupSub = new List<Defines.STCupInfo>();
            SFACup._this._listCup.Add( listCupSub );
        }

        for( int i=0; i<listCup.Count; ++i ) {
            Defines.STCupInfo stCup = listCup[ i ];

            if( SFACup._eCupType == Defines.E_CUP_TYPE.FA ) {
                // Recreates a day list that was set to null, so Add never runs on a null list.
                if( null == SFACup._this._listCup[ stCup.iDayOfSeason - 1] ) {
                    SFACup._this._listCup[ stCup.iDayOfSeason - 1] = new List< Defines.STCupInfo>();
                }
                SFACup._this._listCup[ stCup.iDayOfSeason - 1].Add( stCup );
            }
        }

        // Runs as a coroutine because SetPage waits between cell drops; it starts on the team's
        // current day.
        StartCoroutine( SetPage( SharedData.stTeamInfo.iDayOfSeason ) );
    }

    public IEnumerator SetPage( int iDayOfSeason )
    {
        SFACup._this._bTouchLock  = true;    // 잦은 접근을 입력을 막기 위해 잠시 멈춤.

        SFACup._this.SetDayBar( iDayOfSeason );

        for( int i=0; i<SFACup._this._listCup[ iDayOfSeason - 1 ].Count; ++i ) {
            // A cell is created only when the pool holds exactly i cells, meaning this day has
            // more cups than any day shown before. A new cell starts at its final y of -50.
            if( _listCell.Count == i ) {
                GameObject go = (GameObject)Instantiate( _prefabFACell );
                go.name = "Cell_" + ( 1 + i );
                T3BaseObject.SetParent( go, gameObject, new Vector3( -330.0f + ( 247 * i ), -50.0f, -1.0f ) );
                _listCell.Add( go.GetComponent< FACellToday >() );
            }
            else {
                // Reused cells are lifted to y 700 and reactivated so the loop below can drop them
                // back to -50.
                _listCell[ i ].transform.localPosition  = new Vector3( _listCell[ i ].transform.localPosition.x, 700, _listCell[ i ].transform.localPosition.z );
                _listCell[ i ].gameObject.SetActive( true );
            }

            _listCell[ i ].Setting( SFACup._this._listCup[ iDayOfSeason - 1 ][ i ] );
        }

        // Hides pooled cells beyond this day's cup count. For example, five pooled cells and three
        // cups hides cells 4 and 5.
        for( int i=SFACup._this._listCup[ iDayOfSeason - 1 ].Count; i<_listCell.Count; ++i ) {
            _listCell[ i ].gameObject.SetActive( false );
        }

        for( int i=0; i<SFACup._this._listCup[ iDayOfSeason - 1 ].Count; ++i ) {
            // Each cell drops to y = -50 after 0.05 s more than the previous one, so five cells
            // finish in 0.25 s. Cells left over from a day with more cups were hidden above.
            yield return new WaitForSeconds( 0.05f );
            _listCell[ i ].transform.localPosition  = new Vector3( _listCell[ i ].transform.localPosition.x, -50.0f, _listCell[ i ].transform.localPosition.z );
        }

        SFACup._this._bTouchLock  = false;    // 터치록 풀기
    }

}
