/*
 * Static helpers for a card-based football squad game. They read player records from a server
 * stream (CIn) into Defines.STPlayer and draw those players onto card and field-slot UI objects
 * that are found by hierarchy path. They also pack and unpack team formations through a bit-stream
 * text codec, load shop, advice, scene and uniform tables from Lua into SharedData, and chain
 * asset-bundle loading coroutines. Init must run first, because most drawing methods blank unused
 * sprites with the _texTrans texture it loads. Shared state lives in static fields: stage counters
 * for two bundle chains, an atlas cursor, cached format strings, and lookup tables read from the
 * data3d bundle.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds only static members; the UI methods address child objects by "parent/Child" name paths, so
/// they work only while the prefab hierarchy uses exactly the child names written in these strings.
/// </summary>
public class AMiscGame
{
    /// <summary>
    /// 초기화
    /// </summary>
    public static void Init()
    {
        // 기본 사용 텍스쳐 이미지
        _texTrans = (Texture2D)Resources.Load("Images/Common/transparence");

        // 문자열 초기화
        _strLeagueName = null;
    }

    /// <summary>
    /// 스토어 이동
    /// </summary>
    public static void GotoStore()
    {
        // GetMarket returns an int that is cast to E_OS; only the ANDROID value opens a link, and
        // every other market value returns without doing anything.
        LoginNet.E_OS eOS = (LoginNet.E_OS)LoginNet.GetMarket();
        if (eOS == LoginNet.E_OS.ANDROID)
        {
            // The store address comes from the Lua string table under the key URL_ANDROID, so
            // changing it needs no code change here.
            T3Tools.goToURL(T3Lua.GetString("URL_ANDROID"));
        }
    }

    /// <summary>
    /// 사용자 ID로 이름을 얻어온다.
    /// </summary>
    /// <param name="iLicenseNumber"></param>
    public static string GetPlayerName(int iLicenseNumber)
    {
        // Starts as an empty string, so an unknown license number and a thrown exception both give
        // an empty name rather than null.
        string strPlayerName = string.Empty;

        try
        {
            // The ContainsKey guard keeps unknown license numbers from raising
            // KeyNotFoundException; the try still catches failures inside GetName or a missing
            // dictionary and only logs them, so callers never see an exception from this method.
            if (StringData.dicLicensePlayer.ContainsKey(iLicenseNumber) == true)
            { strPlayerName = StringData.dicLicensePlayer[iLicenseNumber].GetName(); }
        }
        catch (Exception ex)
        { Debug.Log("ex " + ex.ToString()); }

        return strPlayerName;
    }

    /// <summary>
    /// 사용자 ID로 팀 이름을 얻어온다.
    /// </summary>
    /// <param name="iLicenseNumber"></param>
    public static string GetTeamName(int iLicenseNumber)
    {
        // Same lookup and fallback rules as GetPlayerName, reading GetTeamName from the same
        // license record; SetCardRear relies on the empty-string result when it prints the team
        // line.
        string strTeamName = string.Empty;

        try
        {
            if (StringData.dicLicensePlayer.ContainsKey(iLicenseNumber) == true)
            { strTeamName = StringData.dicLicensePlayer[iLicenseNumber].GetTeamName(); }
        }
        catch (Exception ex)
        { Debug.Log("ex " + ex.ToString()); }

        return strTeamName;
    }

    /// <summary>
    /// 필드 선수 설정
    /// </summary>
    /// <param name="goPhoto"></param>
    /// <param name="stPlayer"></param>
    /// <param name="bStarting"></param>
    public static void SetFieldPlayer(GameObject goPhoto, Defines.STPlayer stPlayer, bool bStarting)
    {
        //필드 배경
        if (bStarting == true)
        { AMisc.SetImage(goPhoto.name, string.Format("squad_player_bg"), false); }
        else
        { AMisc.SetImage(goPhoto.name, string.Format("squad_player_bg_sub"), false); }

        //포지션
        AMisc.SetImage(goPhoto.name + "/Position", string.Format("squad_player_position_{0}", stPlayer.GetPosAbName()), false);

        //나라
        if (stPlayer.iLicenseNumber == 100001 || stPlayer.iLicenseNumber == 100002)
        { AMisc.SetImage(goPhoto.name + "/Nation", _texTrans, false); }
        else
        { AMisc.SetImage(goPhoto.name + "/Nation", string.Format("squad_player_nation_{0:00}", (int)stPlayer.ePlayerNationID), false); }

        //레벨업
        AMisc.SetImage(goPhoto.name + "/Level", string.Format("card_level{0:00}", stPlayer.iCostLevel), false);

        //인챈트
        switch (stPlayer.ePlayerCardGrade)
        {
            // Enchant badge by card grade: both RARE grades always show the star icon, whatever
            // iEnchantLevel holds, on the plain or the STARPLAYER background; only the STARPLAYER
            // grade and the default case below look at the enchant level.
            case Defines.E_CARDGRADE.E_CARDGRADE_RARE:          //대회한정선수
                AMisc.SetImage(goPhoto.name + "/Enchant", "card_enchant_bg", false);
                AMisc.SetImage(goPhoto.name + "/Enchant/Number", "IconStar", false);
                break;
            case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:      //스타선수 한정
                AMisc.SetImage(goPhoto.name + "/Enchant", "card_enchant_bg_starplayer", false);
                AMisc.SetImage(goPhoto.name + "/Enchant/Number", "IconStar", false);
                break;
            case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:      //스타선수
                // A numbered badge appears only for enchant levels 1 to 5, e.g. level 3 picks
                // card_enchant3; level 0, negatives and anything from 6 up blank both the badge
                // and its number with _texTrans.
                if (0 < stPlayer.iEnchantLevel && stPlayer.iEnchantLevel < 6)
                {
                    AMisc.SetImage(goPhoto.name + "/Enchant", "card_enchant_bg_starplayer", false);
                    AMisc.SetImage(goPhoto.name + "/Enchant/Number", string.Format("card_enchant{0}", stPlayer.iEnchantLevel), false);
                }
                else
                {
                    AMisc.SetImage(goPhoto.name + "/Enchant", _texTrans, false);
                    AMisc.SetImage(goPhoto.name + "/Enchant/Number", _texTrans, false);
                }
                break;
            default:                                            //일반선수
                // Same 1-to-5 rule as the STARPLAYER case; the only difference is the plain
                // card_enchant_bg background instead of the star-player one.
                if (0 < stPlayer.iEnchantLevel && stPlayer.iEnchantLevel < 6)
                {
                    AMisc.SetImage(goPhoto.name + "/Enchant", "card_enchant_bg", false);
                    AMisc.SetImage(goPhoto.name + "/Enchant/Number", string.Format("card_enchant{0}", stPlayer.iEnchantLevel), false);
                }
                else
                {
                    AMisc.SetImage(goPhoto.name + "/Enchant", _texTrans, false);
                    AMisc.SetImage(goPhoto.name + "/Enchant/Number", _texTrans, false);
                }
                break;
        }


        // 이름
        AMisc.SetTextDynamic(goPhoto.name + "/dfontName", stPlayer.GetPlayerName());

        // 체력
        exSprite sprHealth = GameObject.Find(string.Format("{0}/Health", goPhoto.name)).GetComponent<exSprite>();
        // Health selects one of five icons by strict thresholds: above 90 gives icon 1, 61–90 icon
        // 2, 41–60 icon 3, 21–40 icon 4, and 20 or below, negatives included, icon 5; so exactly
        // 60 falls to icon 3, not 2.
        if (90 < stPlayer.iHealth) { AMisc.SetImage(sprHealth, "squad_player_health_1", false); }
        else if (60 < stPlayer.iHealth) { AMisc.SetImage(sprHealth, "squad_player_health_2", false); }
        else if (40 < stPlayer.iHealth) { AMisc.SetImage(sprHealth, "squad_player_health_3", false); }
        else if (20 < stPlayer.iHealth) { AMisc.SetImage(sprHealth, "squad_player_health_4", false); }
        else { AMisc.SetImage(sprHealth, "squad_player_health_5", false); }

        // 선수이미지
        AMisc.SetPhotoByWeb(GameObject.Find(goPhoto.name + "/Player"), "rs" + stPlayer.iResID);


        // A redraw always hides the selection overlay, so a caller that wants the slot shown as
        // selected must make it visible again after calling this.
        AMisc.SetVisible(goPhoto.name + "/Select", false);
    }

    /// <summary>
    /// 필드 선수 설정
    /// </summary>
    /// <param name="goPhoto"></param>
    /// <param name="bStarting"></param>
    public static void SetFieldPlayer(GameObject goPhoto, bool bStarting)
    {
        //필드 배경
        if (bStarting == true)
        { AMisc.SetImage(goPhoto.name, string.Format("squad_player_bg"), false); }
        else
        { AMisc.SetImage(goPhoto.name, string.Format("squad_player_bg_sub"), false); }
    }

    /// <summary>
    /// 필드 선수 버튼 사용 여부
    /// </summary>
    /// <param name="button"></param>
    /// <param name="bEnable"></param>
    public static void SetFieldPlayerEnable(T3BaseButton button, bool bEnable = false)
    {
        // The collider is enabled when bEnable is false and disabled when it is true, while the
        // Disable child receives bEnable unchanged; the default call with false therefore leaves
        // the button touchable with its Disable child turned off.
        button.collider.enabled = !bEnable;
        AMisc.SetEnable(button.name + "/Disable", bEnable);
    }

    /// <summary>
    /// 포지션 ENUM 맞는 색상얻기
    /// </summary>
    /// <param name="iType"></param>
    /// <returns></returns>
    public static Color GetPosAbColor(int iType)
    {
        // Types 0, 1 and 2 each have their own colour and every other value, negatives included,
        // falls to the default; each channel is written as a byte value divided by 255 to get
        // Unity's 0–1 colour range.
        switch (iType)
        {
            case 0: return new Color(0xE7 / 255.0f, 0x00 / 255.0f, 0x3C / 255.0f);
            case 1: return new Color(0x2F / 255.0f, 0x7F / 255.0f, 0x3C / 255.0f);
            case 2: return new Color(0x3C / 255.0f, 0x5E / 255.0f, 0xBC / 255.0f);
            default:return new Color(0xB2 / 255.0f, 0x7D / 255.0f, 0x31 / 255.0f);
        }
    }

    /// <summary>
    /// 포지션 ENUM 맞는 색상얻기
    /// </summary>
    /// <param name="iType"></param>
    /// <returns></returns>
    public static uint GetPosAbColorHex(int iType)
    {
        // Returns packed uint colour constants with the same case layout as GetPosAbColor: one
        // constant each for 0, 1 and 2, and a default for every other value.
        switch (iType)
        {
            case 0: return 4291231822u;
            case 1: return 4281828139u;
            case 2: return 4282146492u;
            default: return 4289621782u;
        }
    }

    /// <summary>
    /// 카드 정보의 포지션 정보 합산
    /// </summary>
    /// <param name="listPlayer"></param>
    /// <returns></returns>
    public static void GetPositionCount(ref List<Defines.STPlayer> listPlayer)
    {
        Defines.STPositionCount stPosCount = new Defines.STPositionCount();
        for (int i = 0; i < listPlayer.Count; i++)
        {
            // The slot is the byte value of eBestPosAbType used directly as an index, so a value
            // at or beyond iPos.Length throws IndexOutOfRangeException; the private overload below
            // checks the length first.
            stPosCount.iPos[(byte)listPlayer[i].eBestPosAbType]++;
        }
    }

    /// <summary>
    /// 카드 정보의 포지션 정보 합산
    /// </summary>
    /// <param name="ePosition"></param>
    /// <returns></returns>
    private static void GetPositionCount(Defines.E_PLAYER_POS_AB ePosition, ref Defines.STPositionCount stPostionCount)
    {
        // The enum is narrowed to byte before use as an index; values beyond the array are skipped
        // without counting, which keeps GetPositionCountInfo from throwing on unexpected position
        // values.
        int iPos = (byte)ePosition;
        if (iPos < stPostionCount.iPos.Length) { stPostionCount.iPos[iPos]++; }
    }

    /// <summary>
    /// 카드 정보 FW
    /// </summary>
    /// <param name="stPostionCount"></param>
    /// <returns></returns>
    private static int GetCountFW(Defines.STPositionCount stPostionCount)
    {
        // Each group is a fixed slice of the tallies: this one adds slots 0–2, the MF count adds
        // 4–8, the DF count 10–14 and the GK count slot 15 alone. GetPositionCountInfo applies all
        // four to the same STPositionCount.
        return stPostionCount.iPos[0] + stPostionCount.iPos[1]
             + stPostionCount.iPos[2];
    }

    /// <summary>
    /// 카드 정보 MF
    /// </summary>
    /// <param name="stPostionCount"></param>
    /// <returns></returns>
    private static int GetCountMF(Defines.STPositionCount stPostionCount)
    {
        // Adds tally slots 4 through 8; the order of the terms makes no difference to the sum.
        return stPostionCount.iPos[4] + stPostionCount.iPos[5]
             + stPostionCount.iPos[7] + stPostionCount.iPos[6]
             + stPostionCount.iPos[8];
    }

    /// <summary>
    /// 카드 정보 DF
    /// </summary>
    /// <param name="stPostionCount"></param>
    /// <returns></returns>
    private static int GetCountDF(Defines.STPositionCount stPostionCount)
    {
        // Adds tally slots 10 through 14 of the same STPositionCount.
        return stPostionCount.iPos[10] + stPostionCount.iPos[11]
             + stPostionCount.iPos[13] + stPostionCount.iPos[12]
             + stPostionCount.iPos[14];
    }

    /// <summary>
    /// 카드 정보 GK
    /// </summary>
    /// <param name="stPostionCount"></param>
    /// <returns></returns>
    private static int GetCountGK(Defines.STPositionCount stPostionCount)
    {
        // Returns only tally slot 15; no other slot contributes to this group.
        return stPostionCount.iPos[15];
    }

    /// <summary>
    /// 포지션 정보 얻기
    /// </summary>
    /// <param name="listPlayer"></param>
    public static void GetPositionCountInfo(List<Defines.STPlayer> listPlayer, ref int iFlag1, ref int iFlag2, ref int iFlag3, ref int iFlag4)
    {
        // Tallies each player's eBestPosAbType into a fresh STPositionCount, then reduces the
        // tallies to four group counts written to the ref outputs. An empty list writes four
        // zeros. E.g. best positions with values 1, 1, 5 and 15 give iFlag1 = 2, iFlag2 = 1,
        // iFlag3 = 0 and iFlag4 = 1.
        Defines.STPositionCount stPosCount = new Defines.STPositionCount();
        for (int i = 0; i < listPlayer.Count; i++)
        {
            GetPositionCount(listPlayer[i].eBestPosAbType, ref stPosCount);
        }

        iFlag1 = GetCountFW(stPosCount);
        iFlag2 = GetCountMF(stPosCount);
        iFlag3 = GetCountDF(stPosCount);
        iFlag4 = GetCountGK(stPosCount);
    }

    //스쿼드 포메이션 포지션 인덱스 변경
    public static void SetFormationIdx(Defines.E_LINEUP eLineUp, int iFormtIndex, int iNewPos)
    {
        // The change is written only through stFmt.loc_normal; nothing is stored back into
        // SharedData.stTeamInfo here, and iFormtIndex must be a valid index into loc_normal or the
        // assignment throws.
        vsmMatchFormation.FmtFormation stFmt = SharedData.stTeamInfo.GetFmtFormation(eLineUp);

        stFmt.loc_normal[iFormtIndex].line = (vsmMatchFormation.EFmtLocVertical)(iNewPos / 5);
        stFmt.loc_normal[iFormtIndex].seq = (vsmMatchFormation.EFmtLocHorizontal)(iNewPos % 5);
    }

    /// <summary>
    /// 포지션 능력치 합산
    /// </summary>
    /// <param name="afValue"></param>
    public static void GetPosAbValue(Defines.STPlayer stData, ref float[] afValue)
    {
        // Does nothing when either argument is null. The first three slots are added to with +=,
        // so they keep whatever the caller put in them, while slot 3 is overwritten; summing
        // several players leaves slot 3 with the last player's value. afValue needs at least four
        // entries.
        if (stData != null && afValue != null)
        {
            // Slot 0 collects position indices 0–2, slot 1 collects 3–9, slot 2 collects 10–14,
            // and index 15 goes to slot 3, so afPosAbValues needs at least 16 entries.
            for (int i = 0; i <= 2; i++)
            { afValue[0] += stData.afPosAbValues[i]; }

            for (int i = 3; i <= 9; i++)
            { afValue[1] += stData.afPosAbValues[i]; }

            for (int i = 10; i <= 14; i++)
            { afValue[2] += stData.afPosAbValues[i]; }

            afValue[3] = stData.afPosAbValues[15];
        }
    }

    /// <summary>
    /// FMT포멧을 Substitution 텍스트로(ex 4-2-2)
    /// </summary>
    /// <returns></returns>
    public static String GetStringOfFormation(vsmMatchFormation.FmtFormation fmt)
    {
        // Counts players per vertical line into five buckets ordered FW, AM, MF, DM, DF. Only the
        // first eleven loc_normal entries are read, and any line value outside those five falls to
        // the default case and is not counted.
        int[] piMidObj = new int[5];
        for (int i = 0; i < 11; ++i)
        {
            switch (fmt.loc_normal[i].line)
            {
                case vsmMatchFormation.EFmtLocVertical.eFmtLocVerticalFW:
                    piMidObj[0]++;
                    break;
                case vsmMatchFormation.EFmtLocVertical.eFmtLocVerticalAM:
                    piMidObj[1]++;
                    break;
                case vsmMatchFormation.EFmtLocVertical.eFmtLocVerticalMF:
                    piMidObj[2]++;
                    break;
                case vsmMatchFormation.EFmtLocVertical.eFmtLocVerticalDM:
                    piMidObj[3]++;
                    break;
                case vsmMatchFormation.EFmtLocVertical.eFmtLocVerticalDF:
                    piMidObj[4]++;
                    break;
                default:
                    break;
            }
        }

        // Keeps only the non-empty lines, still ordered from FW down to DF; e.g. FW = 2, MF = 4,
        // DF = 4 gives [2, 4, 4], which prints as "4-4-2".
        List<int> plistOrder = new List<int>();
        for (int i = 0; i < 5; ++i)
        {
            if (piMidObj[i] > 0)
            {
                plistOrder.Add(piMidObj[i]);
            }
        }

        // When exactly two lines are used, the list is padded to three numbers so that the text
        // always has three parts.
        if (plistOrder.Count == 2)
        {
            List<int>.Enumerator itr = plistOrder.GetEnumerator();
            // No MF, DM or DF players: a trailing 0 is added, so FW = 6 and AM = 4 give [6, 4, 0],
            // printed as "0-4-6".
            if ((piMidObj[4] + piMidObj[3] + piMidObj[2]) == 0)
            {
                plistOrder.Add(0);
            }
            else if ((piMidObj[4] + piMidObj[3] + piMidObj[0]) == 0 || (piMidObj[2] + piMidObj[1] + piMidObj[0]) == 0)
            {
                // Only AM and MF, or only DM and DF, are used: the first count is duplicated at
                // the front, so DM = 4 and DF = 6 give [4, 4, 6], printed as "6-4-4".
                plistOrder.Insert(0, plistOrder[0]);
            }
            else
            {
                // Any other pair: the enumerator's first element, which equals plistOrder[0], is
                // duplicated at the front. MoveNext runs before Insert because a List enumerator
                // throws InvalidOperationException once the list has changed. E.g. FW = 6 and DF =
                // 4 give [6, 6, 4], printed as "4-6-6".
                itr.MoveNext();
                plistOrder.Insert(0, itr.Current);
            }
        }

        String strFormation = string.Empty;
        // Walks the list backwards, so the deepest line is printed first and only the first number
        // has no leading dash. Lists of one entry, or of more than three, print as they stand,
        // e.g. FW 1, AM 3, DM 2, DF 4 gives "4-2-3-1".
        for (int i = (plistOrder.Count - 1); i >= 0; --i)
        {
            if (i == (plistOrder.Count - 1))
            {
                strFormation += string.Format("{0}", plistOrder[i]);
            }
            else
            {
                strFormation += string.Format("-{0}", plistOrder[i]);
            }
        }
        return strFormation;
    }

    /// <summary>
    /// 팀 포메이션 추가(하)
    /// </summary>
    /// <param name="abyFull"></param>
    /// <returns></returns>
    public static void AddTeamFormation(byte[] abyFull, List<vsmMatchFormation.FmtFormation> listFormation)
    {
        // Puts the decoded bytes into a new stream header with its read pointer at 0 and both
        // count and size set to the buffer length, so the first decode call starts at the first
        // bit.
        BitStreamTextEncoding.BITSTREAM_T bst = new BitStreamTextEncoding.BITSTREAM_T();
        byte[] abyClone = BitStreamTextEncoding.BitStream_CreateBitStreamFromText(abyFull).acbuf;
        int iClone = abyClone.Length;
        bst.acbuf = abyClone;
        bst.iPtr = 0;
        bst.iCount = iClone;
        bst.iSizeBuf = iClone;

        // The text holds one encoded formation per lineup slot, (byte)E_LINEUP.MAX of them, read
        // back to back from the same stream. Each decode continues where the previous one stopped,
        // so every stored formation must follow exactly the layout FmtDecodeFormation2 reads.
        for (int i = 0; i < (byte)Defines.E_LINEUP.MAX; i++)
        {
            vsmMatchFormation.FmtFormation stFmt = FmtDecodeFormation2(bst);
            // Appends without clearing, so list position matches the lineup value only when
            // listFormation starts empty.
            listFormation.Add(stFmt);
        }
    }

    /// <summary>
    /// 포메이션 데이터 압축 풀기2
    /// </summary>
    /// <param name="bst"></param>
    /// <returns></returns>
    public static vsmMatchFormation.FmtFormation FmtDecodeFormation2(BitStreamTextEncoding.BITSTREAM_T bst, bool bfileDecode = false)
    {
        // Reads one formation in the same fixed order that FmtEncodePartialFormation writes, each
        // field with the bit width named by its FMT_ENC_ constant. Changing a width or the field
        // order on one side alone misaligns every later field. The stream's position moves with
        // each read, which lets AddTeamFormation read several formations in a row.
        vsmMatchFormation.FmtFormation stFmt = new vsmMatchFormation.FmtFormation();
        // s is a scratch value reused for every field; each extract call overwrites it before it
        // is cast and stored.
        int s = 0;
        int i;

        for (i = 0; i < vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS; ++i)
        {
            // Each location object is allocated before its line and seq are set, so the new
            // formation shares no location objects with anything else.
            stFmt.loc_normal[i] = new vsmMatchFormation.FmtLocation();

            // For each field player the vertical line comes first, then the horizontal seq; the
            // encoder writes the same pair in the same order.
            BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_EFmtLocVertical);
            stFmt.loc_normal[i].line = (vsmMatchFormation.EFmtLocVertical)s;
            BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_EFmtLocHorizontal);
            stFmt.loc_normal[i].seq = (vsmMatchFormation.EFmtLocHorizontal)s;
        }

        // Overlap entries follow after all normal locations: a line, a seq and an overlap type per
        // field player.
        for (i = 0; i < vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS; ++i)
        {
            stFmt.overlap[i] = new vsmMatchFormation.FmtOverlapping();

            BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_EFmtLocVertical);
            stFmt.overlap[i].ovrLoc.line = (vsmMatchFormation.EFmtLocVertical)s;
            BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_EFmtLocHorizontal);
            stFmt.overlap[i].ovrLoc.seq = (vsmMatchFormation.EFmtLocHorizontal)s;
            BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_EFmtOverlapType);
            stFmt.overlap[i].ovrType = (vsmMatchFormation.EFmtOverlapType)s;
        }

        // Attack line and defence line are read with the same width constant, one after the other.
        BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_EFmtAttDefLine);
        stFmt.attLine = (vsmMatchFormation.EFmtAttDefLine)s;
         BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_EFmtAttDefLine);
        stFmt.defLine = (vsmMatchFormation.EFmtAttDefLine)s;

        BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_VirticalDist);
        stFmt.overlapLine = s;

        // Rates are stored as whole hundredths: a stored 45 decodes to 0.45f, matching the
        // encoder, which multiplies by 100 and truncates.
        BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_HundredFloat);
        stFmt.defLineAttRate = s * 0.01f;

        BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_HundredFloat);
        stFmt.widthRate = s * 0.01f;

        BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
        stFmt.iAtkSimpleStrategyOption = s;

        BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
        stFmt.iDefSimpleStrategyOption = s;

        // Forty team-wide detail options, each stored as ushort even though the extract returns an
        // int.
        for (i = 0; i < 40; i++)
        {
            BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
            stFmt.iDetailStrategyOption[i] = (ushort)s;
        }

        // Per-player options are read row by row: all 40 options of player 0, then all 40 of
        // player 1, and so on, matching the encoder's loop order.
        for (i = 0; i < vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS; ++i)
        {
            for (int j = 0; j < 40; ++j)
            {
                BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
                stFmt.iDetailStrategyOptionPersonal[i, j] = s;
            }
        }

        // Six team set-piece options follow, stored as int.
        for (i = 0; i < 6; ++i)
        {
            BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
            stFmt.iDetailTeamSetPieceOption[i] = s;
        }

        // Six set-piece options per field player, row by row like the strategy options above,
        // stored as ushort.
        for (i = 0; i < vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS; ++i)
        {
            for (int j = 0; j < 6; ++j)
            {
                BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
                stFmt.iDetailPersonalSetPieceOption[i, j] = (ushort)s;
            }
        }

        // Twenty-three key-player indices, each read with its own width constant and stored as
        // uint.
        for (i = 0; i < 23; ++i)
        {
            BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_KeyPlayerIndex);
            stFmt.iKeyPlayerUniqueIndex[i] = (uint)s;
        }

        // The auto-change block, as FmtEncodePartialFormation writes it.
        BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_AutoChangeEnabled);
        stFmt.stAutoChange.iIsAllOptionEnable = s;

        // Six change sets follow the global flag, each an enabled flag followed by six options, so
        // the whole block holds 1 + 6 × 7 = 43 values.
        for (i = 0; i < 6; ++i)
        {
            BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_AutoChangeEnabled);
            // Each change-set object is allocated before its fields are filled, so the decoded
            // formation owns its own sets.
            stFmt.stAutoChange.astAutoChangeSet[i] = new vsmMatchFormation.PLAYER_AUTO_CHANGE_SET();
            stFmt.stAutoChange.astAutoChangeSet[i].iChangeSetEnabled = s;

            for (int j = 0; j < 6; ++j)
            {
                BitStreamTextEncoding.BitStream_ExtractFromStream(bst, ref s, BitStreamTextEncoding.FMT_ENC_AutoChangeOption);
                stFmt.stAutoChange.astAutoChangeSet[i].iChangeOption[j] = s;
            }
        }

        return stFmt;
    }

    /// <summary>
    /// 포메이션 데이터 압축 풀기
    /// </summary>
    /// <param name="abyData"></param>
    /// <returns></returns>
    public static vsmMatchFormation.FmtFormation FmtDecodeFormation(byte[] abyData, bool bfileDecode = false)
    {
        BitStreamTextEncoding.BITSTREAM_T bst;
        vsmMatchFormation.FmtFormation stFmt;

        // Turns encoded text bytes into a bit stream and decodes a single formation from its
        // start; for text that holds one formation per lineup, AddTeamFormation reads them all.
        bst = BitStreamTextEncoding.BitStream_CreateBitStreamFromText(abyData);
        stFmt = FmtDecodeFormation2(bst, bfileDecode);
        return stFmt;
    }

    /// <summary>
    /// 포메이션 데이터 압축
    /// </summary>
    /// <param name="stFmt"></param>
    /// <returns></returns>
    public static byte[] FmtEncodeFormation(vsmMatchFormation.FmtFormation stFmt, bool bfileEncode = false)
    {
        // Fixed 1024-byte output. The encoded text is copied to its front and the rest stays zero,
        // so the encoded text must fit in 1024 bytes or Buffer.BlockCopy throws ArgumentException.
        byte[] abyData = new byte[1024];

        // 3363 is passed unchanged to BitStream_Create as the stream size.
        FmtEncodePartialFormation(stFmt, 3363, ref abyData, bfileEncode);

        return abyData;
    }

    /// <summary>
    /// 포메이션 데이터 압축
    /// </summary>
    /// <param name="abyData"></param>
    /// <returns></returns>
    private static void FmtEncodePartialFormation(vsmMatchFormation.FmtFormation stFmt, int iPartialByteSize, ref byte[] abyData, bool bfileEncode = false)
    {
        int s;
        int j;

        // The write order below mirrors FmtDecodeFormation2 field for field; a field added here
        // must be read at the same point there, with the same FMT_ENC_ width.
        BitStreamTextEncoding.BITSTREAM_T bst = BitStreamTextEncoding.BitStream_Create(iPartialByteSize);

        // Normal locations first: line then seq for each field player.
        for (s = 0; s < vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS; ++s)
        {
            BitStreamTextEncoding.BitStream_AddToStream(bst, (int)stFmt.loc_normal[s].line, BitStreamTextEncoding.FMT_ENC_EFmtLocVertical);
            BitStreamTextEncoding.BitStream_AddToStream(bst, (int)stFmt.loc_normal[s].seq, BitStreamTextEncoding.FMT_ENC_EFmtLocHorizontal);
        }

        // Then each player's overlap location and overlap type, in the same order the decoder
        // reads them.
        for (s = 0; s < vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS; ++s)
        {
            BitStreamTextEncoding.BitStream_AddToStream(bst, (int)stFmt.overlap[s].ovrLoc.line, BitStreamTextEncoding.FMT_ENC_EFmtLocVertical);
            BitStreamTextEncoding.BitStream_AddToStream(bst, (int)stFmt.overlap[s].ovrLoc.seq, BitStreamTextEncoding.FMT_ENC_EFmtLocHorizontal);
            BitStreamTextEncoding.BitStream_AddToStream(bst, (int)stFmt.overlap[s].ovrType, BitStreamTextEncoding.FMT_ENC_EFmtOverlapType);
        }

        BitStreamTextEncoding.BitStream_AddToStream(bst, (int)stFmt.attLine, BitStreamTextEncoding.FMT_ENC_EFmtAttDefLine);
        BitStreamTextEncoding.BitStream_AddToStream(bst, (int)stFmt.defLine, BitStreamTextEncoding.FMT_ENC_EFmtAttDefLine);
        BitStreamTextEncoding.BitStream_AddToStream(bst, (int)stFmt.overlapLine, BitStreamTextEncoding.FMT_ENC_VirticalDist);

        // Rates are multiplied by 100 and truncated by the int cast: 0.456f becomes 45 and decodes
        // back as 0.45f, so anything finer than a hundredth is lost in a round trip.
        BitStreamTextEncoding.BitStream_AddToStream(bst, (int)(stFmt.defLineAttRate * 100.0f), BitStreamTextEncoding.FMT_ENC_HundredFloat);
        BitStreamTextEncoding.BitStream_AddToStream(bst, (int)(stFmt.widthRate * 100.0f), BitStreamTextEncoding.FMT_ENC_HundredFloat);

        BitStreamTextEncoding.BitStream_AddToStream(bst, stFmt.iAtkSimpleStrategyOption, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
        BitStreamTextEncoding.BitStream_AddToStream(bst, stFmt.iDefSimpleStrategyOption, BitStreamTextEncoding.FMT_ENC_DetailTacticOption);

        // Forty team-wide detail options, then 40 per field player row by row, then six team and
        // six per-player set-piece options.
        for (s = 0; s < 40; ++s)
        {
            BitStreamTextEncoding.BitStream_AddToStream(bst, stFmt.iDetailStrategyOption[s], BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
        }

        for (s = 0; s < vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS; ++s)
        {
            for (j = 0; j < 40; ++j)
            {
                BitStreamTextEncoding.BitStream_AddToStream(bst, stFmt.iDetailStrategyOptionPersonal[s, j], BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
            }
        }

        for (s = 0; s < 6; ++s)
        {
            BitStreamTextEncoding.BitStream_AddToStream(bst, stFmt.iDetailTeamSetPieceOption[s], BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
        }

        for (s = 0; s < vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS; ++s)
        {
            for (j = 0; j < 6; ++j)
            {
                BitStreamTextEncoding.BitStream_AddToStream(bst, stFmt.iDetailPersonalSetPieceOption[s, j], BitStreamTextEncoding.FMT_ENC_DetailTacticOption);
            }
        }

        // Key-player indices are uint in memory and are cast to int for the writer.
        for (s = 0; s < 23; ++s)
        {
            BitStreamTextEncoding.BitStream_AddToStream(bst, (int)stFmt.iKeyPlayerUniqueIndex[s], BitStreamTextEncoding.FMT_ENC_KeyPlayerIndex);
        }

        // The auto-change block is written last: the global flag, then each of six sets as its
        // enabled flag followed by its six options.
        BitStreamTextEncoding.BitStream_AddToStream(bst, stFmt.stAutoChange.iIsAllOptionEnable, BitStreamTextEncoding.FMT_ENC_AutoChangeEnabled);

        for (s = 0; s < 6; ++s)
        {
            BitStreamTextEncoding.BitStream_AddToStream(bst, stFmt.stAutoChange.astAutoChangeSet[s].iChangeSetEnabled, BitStreamTextEncoding.FMT_ENC_AutoChangeEnabled);

            for (j = 0; j < 6; ++j)
            {
                BitStreamTextEncoding.BitStream_AddToStream(bst, stFmt.stAutoChange.astAutoChangeSet[s].iChangeOption[j], BitStreamTextEncoding.FMT_ENC_AutoChangeOption);
            }
        }

        // Converts the bit stream into encoded text bytes, copies them to the front of the
        // caller's buffer, and then destroys the stream.
        byte[] abyBuf = BitStreamTextEncoding.BitStream_MakeEncodedStringFromBitStream(bst);
        Buffer.BlockCopy(abyBuf, 0, abyData, 0, abyBuf.Length);
        BitStreamTextEncoding.BitStream_Destroy(bst);

        return;
    }

    /// <summary>
    /// 포매이션 Copy
    /// </summary>
    /// <param name="stFmt"></param>
    /// <returns></returns>
    public static vsmMatchFormation.FmtFormation FmtFormationCopy(vsmMatchFormation.FmtFormation stFmt)
    {
        // Builds a copy field by field in the same order as the codec. Each loc_normal, overlap
        // and auto-change set entry is allocated anew, so later edits to the copy's entries leave
        // stFmt unchanged.
        vsmMatchFormation.FmtFormation stFmtCopy = new vsmMatchFormation.FmtFormation();

        for (int i = 0; i < vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS; ++i)
        {
            stFmtCopy.loc_normal[i] = new vsmMatchFormation.FmtLocation();
            stFmtCopy.loc_normal[i].line = stFmt.loc_normal[i].line;
            stFmtCopy.loc_normal[i].seq = stFmt.loc_normal[i].seq;
        }

        for (int i = 0; i < vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS; ++i)
        {
            stFmtCopy.overlap[i] = new vsmMatchFormation.FmtOverlapping();
            stFmtCopy.overlap[i].ovrLoc.line = stFmt.overlap[i].ovrLoc.line;
            stFmtCopy.overlap[i].ovrLoc.seq = stFmt.overlap[i].ovrLoc.seq;
            stFmtCopy.overlap[i].ovrType = stFmt.overlap[i].ovrType;
        }

        stFmtCopy.attLine = stFmt.attLine;
        stFmtCopy.defLine = stFmt.defLine;
        stFmtCopy.overlapLine = stFmt.overlapLine;
        stFmtCopy.defLineAttRate = stFmt.defLineAttRate;
        stFmtCopy.widthRate = stFmt.widthRate;

        stFmtCopy.iAtkSimpleStrategyOption = stFmt.iAtkSimpleStrategyOption;
        stFmtCopy.iDefSimpleStrategyOption = stFmt.iDefSimpleStrategyOption;

        // The option arrays are copied element by element into the arrays the new formation
        // already holds.
        for (int i = 0; i < 40; i++)
        { stFmtCopy.iDetailStrategyOption[i] = stFmt.iDetailStrategyOption[i]; }

        for (int i = 0; i < vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS; ++i)
        {
            for (int j = 0; j < 40; ++j)
            { stFmtCopy.iDetailStrategyOptionPersonal[i, j] = stFmt.iDetailStrategyOptionPersonal[i, j]; }
        }

        for (int i = 0; i < 6; ++i)
        { stFmtCopy.iDetailTeamSetPieceOption[i] = stFmt.iDetailTeamSetPieceOption[i]; }

        for (int i = 0; i < vsmMatchFormation.FmtFormation.MAX_NUM_OF_FIELD_PLAYERS; ++i)
        {
            for (int j = 0; j < 6; ++j)
            { stFmtCopy.iDetailPersonalSetPieceOption[i, j] = stFmt.iDetailPersonalSetPieceOption[i, j]; }
        }

        for (int i = 0; i < 23; ++i)
        { stFmtCopy.iKeyPlayerUniqueIndex[i] = stFmt.iKeyPlayerUniqueIndex[i]; }

        // Auto-change values are copied last, matching their place at the end of the encoded
        // layout.
        stFmtCopy.stAutoChange.iIsAllOptionEnable = stFmt.stAutoChange.iIsAllOptionEnable;

        for (int i = 0; i < 6; ++i)
        {
            stFmtCopy.stAutoChange.astAutoChangeSet[i] = new vsmMatchFormation.PLAYER_AUTO_CHANGE_SET();
            stFmtCopy.stAutoChange.astAutoChangeSet[i].iChangeSetEnabled = stFmt.stAutoChange.astAutoChangeSet[i].iChangeSetEnabled;

            for (int j = 0; j < 6; ++j)
            { stFmtCopy.stAutoChange.astAutoChangeSet[i].iChangeOption[j] = stFmt.stAutoChange.astAutoChangeSet[i].iChangeOption[j]; }
        }

        return stFmtCopy;
    }

    /// <summary>
    /// STPlayer배열 Clone생성
    /// </summary>
    /// <param name="listPlayer"></param>
    /// <returns></returns>
    public static Defines.STPlayer[] MakeCloneSTPlayer(Defines.STPlayer[] listPlayer)
    {
        // Builds a new array of the same length and fills it with clones; a null entry in
        // listPlayer throws NullReferenceException.
        Defines.STPlayer[] arStPlayer = new Defines.STPlayer[listPlayer.Length];
        for (int i = 0; i < listPlayer.Length; i++)
        {
            // After cloning, the clone's listTeamFormatIdx entries are overwritten from the source
            // one by one, which requires the clone's list to be at least as long as the source's.
            arStPlayer[i] = listPlayer[i].Clone();

            // 포메이션 정보 복사
            for (int j = 0; j < listPlayer[i].listTeamFormatIdx.Count; j++)
            { arStPlayer[i].listTeamFormatIdx[j] = listPlayer[i].listTeamFormatIdx[j]; }
        }

        return arStPlayer;
    }

    /// <summary>
    /// 기존 STPlayer 변수에 생성 or 갱신
    /// </summary>
    /// <param name="arStPlayer"></param>
    /// <param name="listPlayer"></param>
    public static void STPlayerCopy(ref Defines.STPlayer arStPlayer, Defines.STPlayer listPlayer, Defines.E_LINEUP elineup, int iTeamFormationIdx)
    {
        // The ref target is replaced by a clone of listPlayer, and only the clone receives the
        // lineup's formation index; listPlayer keeps its old index.
        arStPlayer = listPlayer.Clone();
        arStPlayer.SetTeamFormation(elineup, iTeamFormationIdx);
    }

    /// <summary>
    /// 국가 아이콘 표시
    /// </summary>
    /// <param name="strObjName"></param>
    /// <param name="stPlayer"></param>
    public static void SetNation(string strObjName, Defines.STPlayer stPlayer)
    {
        // License numbers 100001 and 100002 always get a blank flag, whatever their nation ID.
        if (stPlayer.iLicenseNumber == 100001 || stPlayer.iLicenseNumber == 100002)
        {
            AMisc.SetImage(strObjName, _texTrans, false);
        }
        else
        {
            // Only the listed nation IDs have a flag image, named with at least two digits: 1
            // becomes clubinfo_nation_01 and 1001 stays clubinfo_nation_1001. Any other ID is
            // blanked with _texTrans.
            switch ((int)stPlayer.ePlayerNationID)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 9:
                case 10:
                case 11:
                case 1001:
                case 1002:
                    AMisc.SetImage(strObjName,
                        string.Format("Images/ClubInfo/clubinfo_nation_{0:00}", (int)stPlayer.ePlayerNationID), false);
                    break;
                default:
                    AMisc.SetImage(strObjName,
                       _texTrans, false);
                    break;
            }            
        }
    }

    /// <summary>
    /// 국가 아이콘 표시
    /// </summary>
    /// <param name="sprObjName"></param>
    /// <param name="stPlayer"></param>
    public static void SetNation(exSprite sprObjName, Defines.STPlayer stPlayer)
    {
        // Same rules as the path-based overload, but the sprite is passed in directly.
        if (stPlayer.iLicenseNumber == 100001 || stPlayer.iLicenseNumber == 100002)
        {
            AMisc.SetImage(sprObjName, _texTrans, false);
        }
        else
        {
            // The image name here has no Images/ClubInfo/ folder prefix, unlike the path-based
            // overload.
            switch ((int)stPlayer.ePlayerNationID)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 9:
                case 10:
                case 11:
                case 1001:
                case 1002:
                    AMisc.SetImage(sprObjName,
                        string.Format("clubinfo_nation_{0:00}", (int)stPlayer.ePlayerNationID), false);
                    break;
                default:
                    AMisc.SetImage(sprObjName,
                       _texTrans, false);
                    break;
            }
        }
    }

    /// <summary>
    /// 앞면 다시 설정
    /// </summary>
    /// <param name="strCardName"></param>
    public static void SetCardFront(string strCardName)
    {
        //카드 이미지 설정
        AMisc.SetImage(string.Format("{0}/Player", strCardName), _texTrans, false);
    }

    /// <summary>
    /// Draws a whole card front for trade lists from stPlayer: photo, enchant badge, grade
    /// background, name, nation, position, season buff, level bars, five stat rows and health.
    /// Compared with SetCardFront it uses Images/Card/ paths, writes enchant and buff bonuses into
    /// the single stat text, and has no lineup icons or team-colour bonus. Every child that is
    /// found and then used directly must exist under strCardName.
    /// </summary>
    public static void SetTradeCardFront(string strCardName, Defines.STPlayer stPlayer, bool bBuffSeasonCheck = false)
    {
        float fGradeColorAlfa = 0.4f;

        //카드 이미지 설정
        GameObject goPlayer = GameObject.Find(string.Format("{0}/Player", strCardName));
        // The web photo name is "rb" followed by iResID, e.g. 1234 gives rb1234; SetFieldPlayer
        // uses the "rs" prefix for the same ID.
        AMisc.SetPhotoByWeb(goPlayer, "rb" + stPlayer.iResID);

        #region 카드 보정 아이콘 및 강화 Info
        // The enchant badge shows only for levels 1 to 5; level 0, negatives and 6 or more blank
        // both the badge and its level sprite.
        if (0 < stPlayer.iEnchantLevel && stPlayer.iEnchantLevel < 6)
        {
            if (6 < stPlayer.iEnchantLevel)
            { stPlayer.iEnchantLevel = 6; }

            // The STARPLAYER grade gets the star background; every other grade, both RARE grades
            // included, uses the plain background here.
            switch (stPlayer.ePlayerCardGrade)
            {
                case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:      //스타선수
                        AMisc.SetImage(string.Format("{0}/Enchant", strCardName), "Images/Card/card_enchant_bg_starplayer", false);
                        AMisc.SetImage(string.Format("{0}/Enchant/Level", strCardName), string.Format("Images/Card/card_enchant{0}", stPlayer.iEnchantLevel), false);
                        break;
                default:
                    AMisc.SetImage(string.Format("{0}/Enchant", strCardName), "Images/Card/card_enchant_bg", false);
                    AMisc.SetImage(string.Format("{0}/Enchant/Level", strCardName), string.Format("Images/Card/card_enchant{0}", stPlayer.iEnchantLevel), false);
                    break;
            }
        }
        else
        {
            AMisc.SetImage(string.Format("{0}/Enchant", strCardName), _texTrans, false);
            AMisc.SetImage(string.Format("{0}/Enchant/Level", strCardName), _texTrans, false);
        }
        #endregion

        #region 앞면 정보
        //기본 바탕
        AMisc.SetImage(string.Format("{0}/Penel", strCardName), "Images/Card/card_front", false);
        //필드 배경
        switch (stPlayer.ePlayerCardGrade)
        {
            // Each of the three special grades has its own fixed top background.
            case Defines.E_CARDGRADE.E_CARDGRADE_RARE:     //대회한정선수
                AMisc.SetImage(string.Format("{0}/Top/BG", strCardName),
                    string.Format("Images/Card/card_front_bg_rare"), false);
                break;
            case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
                AMisc.SetImage(string.Format("{0}/Top/BG", strCardName),
                    string.Format("Images/Card/card_front_bstar_rare"), false);
                break;
            case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:     //스타선수
                AMisc.SetImage(string.Format("{0}/Top/BG", strCardName),
                    string.Format("Images/Card/card_front_bstar"), false);
                break;
            default:
                // Other grades use card_front_bg followed by iMaxCostLevel from 6 up, so 8 gives
                // card_front_bg8; any level below 6 shares card_front_bg5.
                if (6 <= stPlayer.iMaxCostLevel)
                {
                    AMisc.SetImage(string.Format("{0}/Top/BG", strCardName),
                    string.Format("Images/Card/card_front_bg{0}", stPlayer.iMaxCostLevel), false);
                }
                else
                {
                    AMisc.SetImage(string.Format("{0}/Top/BG", strCardName),
                    string.Format("Images/Card/card_front_bg5"), false);
                }
                break;
        }

        // 이름
        AMisc.SetTextDynamic(string.Format("{0}/Top/dfontName", strCardName), stPlayer.GetPlayerName());
        // 국가
        SetNation(string.Format("{0}/Top/Country", strCardName), stPlayer);
        // 포지션
        AMisc.SetImage(string.Format("{0}/Top/Position", strCardName), string.Format("Images/Card/card_position_{0}", stPlayer.GetPosAbName()), false);

        // The buff panel and its font are looked up once and used by both branches below.
        GameObject goBuffPanel = GameObject.Find(string.Format("{0}/Top/Buff", strCardName));
        GameObject goBuffFont = GameObject.Find(string.Format("{0}/Top/Buff/font", strCardName));
        // Remaining buff seasons, counting the current one: buff ID 12 with team season 12 gives 1
        // and shows the panel; with team season 13 it gives 0 and hides it.
        int iBuffSeason = stPlayer.iBuffSeasonID - SharedData.stTeamInfo.iSeasonID + 1;
        if (iBuffSeason > 0)
        {
            // The label is the remaining count followed by game text 549.
            string strFontBuff = iBuffSeason.ToString() + StringData.GetStringFromGameText(549);

            if (goBuffPanel != null && goBuffPanel.GetComponent<exSprite>() != null)
            { goBuffPanel.GetComponent<exSprite>().enabled = true; }
            goBuffPanel.renderer.enabled = true;
            AMisc.SetImage(goBuffPanel, "Images/Card/card_buff", false);
            AMisc.SetTextDynamic(goBuffFont, strFontBuff);
        }
        else
        {
            if (goBuffPanel != null)
            {
                if (goBuffPanel.GetComponent<exSprite>() != null)
                { goBuffPanel.GetComponent<exSprite>().enabled = false; }
                goBuffPanel.renderer.enabled = false;
            }
            AMisc.SetImage(goBuffPanel, _texTrans, false);
            AMisc.SetTextDynamic(goBuffFont, string.Empty);
        }

        //레벨 설정
        float fLevelupPoint = stPlayer.GetLevelExp();
        // GetLevelExp is clamped to 0–1 before it sets both the experience bar width and the
        // percent text.
        if (0.0f > fLevelupPoint) { fLevelupPoint = 0.0f; }
        if (1.0f < fLevelupPoint) { fLevelupPoint = 1.0f; }

        //레벨밑 이미지
        exSprite sprLevel = GameObject.Find(string.Format("{0}/Level/Level", strCardName)).GetComponent<exSprite>();
        //경험치
        exSprite sprExp = GameObject.Find(string.Format("{0}/Level/Exp", strCardName)).GetComponent<exSprite>();
        GameObject goExpText = GameObject.Find(string.Format("{0}/Level/Exp/dfont", strCardName));
        //잠재력
        exSprite sprPoten = GameObject.Find(string.Format("{0}/Level/Poten", strCardName)).GetComponent<exSprite>();
        // Potential bar: iMaxCostLevel out of 10 as a percent of the 274×30 clip, so level 7 fills
        // 70%; the current-level bar below uses iCostLevel the same way.
        AMisc.SetClip(sprPoten, new Vector2(274, 30), new Vector2(stPlayer.iMaxCostLevel * 100.0f / 10, 100), false);
        // Level digits use two-digit names, e.g. potential 7 gives card_poten07 and level 3 gives
        // card_level03.
        AMisc.SetImage(string.Format("{0}/Level/PotenNumber", strCardName),
            string.Format("Images/Card/card_poten{0:00}", stPlayer.iMaxCostLevel), false);
        AMisc.SetImage(string.Format("{0}/Level/LevelNumber", strCardName),
            string.Format("Images/Card/card_level{0:00}", stPlayer.iCostLevel), false);
        //레벨사이즈 수정
        AMisc.SetClip(sprLevel, new Vector2(274, 30), new Vector2(stPlayer.iCostLevel * 100.0f / 10, 100), false);
        //경험치 사이즈 수정
        AMisc.SetClip(sprExp, new Vector2(400, 8), new Vector2(fLevelupPoint * 100.0f, 100), false);
        //퍼센트
        if (null != goExpText)
        {
            // The percent is truncated, e.g. 0.567 gives 56, and clamped again to 0–100 before it
            // is shown.
            int iLevelupPercent = (int)(fLevelupPoint * 100.0f);
            if (0 > iLevelupPercent) { iLevelupPercent = 0; }
            if (100 < iLevelupPercent) { iLevelupPercent = 100; }
            AMisc.SetTextDynamic(goExpText, string.Format("{0}%", iLevelupPercent));
        }
        #endregion

        #region 포지션 설정
        // Stat row labels are game texts whose keys come from the Lua CARD_FRONT table, entries 1
        // to 4 for the first four rows.
        AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName1", strCardName)),
            StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 1)));
        AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName2", strCardName)),
            StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 2)));
        AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName3", strCardName)),
            StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 3)));
        AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName4", strCardName)),
            StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 4)));
        // aiOrder maps display rows to category indices. Row five shows index 5 with CARD_FRONT
        // entry 6 for GK players, and index 1 with entry 5 for everyone else.
        int[] aiOrder = new int[5] { 0, 3, 2, 4, 1 };
        if (stPlayer.eBestPosAbType == Defines.E_PLAYER_POS_AB.GK)
        {
            AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName5", strCardName)),
            StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 6)));
            aiOrder[4] = 5;
        }
        else
        {
            AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName5", strCardName)),
            StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 5)));
            aiOrder[4] = 1;
        }
        #endregion

        #region 포지션 능력치
        // Base, enchant and season-buff values come back as arrays indexed by the same category
        // index, so one aiOrder entry selects all three.
        int[] aiAbCategory = stPlayer.GetAbCategory();
        int[] aiAbCategoryEnchant = stPlayer.GetAbCategoryEnchant();
        int[] aiAbCategorySeasonBuff = stPlayer.GetAbCategorySeasonBuff();
        exSprite[] sprAbStat = new exSprite[5];
        sprAbStat[0] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr1", strCardName)).GetComponent<exSprite>();
        sprAbStat[1] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr2", strCardName)).GetComponent<exSprite>();
        sprAbStat[2] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr3", strCardName)).GetComponent<exSprite>();
        sprAbStat[3] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr4", strCardName)).GetComponent<exSprite>();
        sprAbStat[4] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr5", strCardName)).GetComponent<exSprite>();

        // Each row prints the base value capped at 80, followed by colour-tagged bonuses; the bar
        // then adds both bonuses and caps at 80 again. E.g. base 70, enchant 8 and buff 5 print
        // "70(+8)(+5)" and fill the bar to 100%, while base 60 alone fills 60 × 100 / 80 = 75%.
        for (int i = 0; i < 5; ++i)
        {
            int iAbValue = aiAbCategory[aiOrder[i]];
            if (80 < iAbValue) { iAbValue = 80; }
            int iAbValueEx = aiAbCategoryEnchant[aiOrder[i]];
            int iAbValueBuff = aiAbCategorySeasonBuff[aiOrder[i]];
            int iStatBuffSeason = stPlayer.iBuffSeasonID - SharedData.stTeamInfo.iSeasonID + 1;

            string strFont = iAbValue.ToString();
            // The enchant bonus is printed in red only when it is positive.
            if (iAbValueEx > 0)
            { strFont += "<c:ff0000>(+" + iAbValueEx.ToString() + ")</c>"; }
            // With bBuffSeasonCheck false any positive buff is printed; with it true the buff is
            // printed only while the remaining buff-season count is above zero. The bar below adds
            // the buff in both cases.
            if (iAbValueBuff > 0)
            {
                if (!bBuffSeasonCheck)
                {
                    strFont += "<c:0000FF>(+" + iAbValueBuff.ToString() + ")</c>";
                }
                else if (iStatBuffSeason > 0)
                {
                    strFont += "<c:0000FF>(+" + iAbValueBuff.ToString() + ")</c>";
                }
            }
            AMisc.SetTextDynamic(string.Format("{0}/Bottom/Stat/dfont{1}", strCardName, (i + 1)), strFont);


            iAbValue += iAbValueEx;
            iAbValue += iAbValueBuff;
            if (80 < iAbValue) { iAbValue = 80; }
            AMisc.SetClip(sprAbStat[i], new Vector2(145, 12), new Vector2(iAbValue * 100.0f / 80.0f, 100), false);
        }
        #endregion

        #region 컨디션
        GameObject goHealth = GameObject.Find(string.Format("{0}/Bottom/Health", strCardName));
        // Same health thresholds as the field slot: above 90, 60, 40 and 20 pick arrows 1 to 4,
        // and anything lower picks arrow 5.
        if (90 < stPlayer.iHealth)
        { AMisc.SetImage(goHealth, "Images/Card/health_arw_big_1", false); }
        else if (60 < stPlayer.iHealth)
        { AMisc.SetImage(goHealth, "Images/Card/health_arw_big_2", false); }
        else if (40 < stPlayer.iHealth)
        { AMisc.SetImage(goHealth, "Images/Card/health_arw_big_3", false); }
        else if (20 < stPlayer.iHealth)
        { AMisc.SetImage(goHealth, "Images/Card/health_arw_big_4", false); }
        else
        { AMisc.SetImage(goHealth, "Images/Card/health_arw_big_5", false); }
        #endregion
    }

    /// <summary>
    /// Fills a card back for trade lists: name, nation and position, two info text blocks, the
    /// position graph, the release button and four growth-evaluation slots. It matches SetCardRear
    /// except that the second info block shows the nation name where SetCardRear shows the team
    /// name, and the evaluation images use Images/Card/ paths.
    /// </summary>
    public static void SetTradeCardRear(string strCardName, Defines.STPlayer stPlayer)
    {
        // 이름
        AMisc.SetTextDynamic(string.Format("{0}/Top/dfontName", strCardName), stPlayer.GetPlayerName());
        // 국가
        SetNation(string.Format("{0}/Top/Country", strCardName), stPlayer);
        // 포지션
        AMisc.SetImage(string.Format("{0}/Top/Position", strCardName), string.Format("Images/Card/card_position_{0}", stPlayer.GetPosAbName()), false);

        string strInfo = string.Empty;
        #region 정보 (국가, 키, 몸무게)
        string str2 = string.Empty;
        string str3 = string.Empty;
        string str4 = string.Empty;
        string str5 = string.Empty;
        // Each label falls back to an empty string when its game text is missing, so the
        // colour-tagged layout still renders with blank labels.
        if (StringData.dicGameText.ContainsKey(479) == true) { str2 = StringData.dicGameText[479].GetDesc(); }
        if (StringData.dicGameText.ContainsKey(480) == true) { str3 = StringData.dicGameText[480].GetDesc(); }
        if (StringData.dicGameText.ContainsKey(481) == true) { str4 = StringData.dicGameText[481].GetDesc(); }
        if (StringData.dicGameText.ContainsKey(482) == true) { str5 = StringData.dicGameText[482].GetDesc(); }
        // Four "label: value" lines, with <c:RRGGBBAA> colour tags marking grey labels and white
        // values; the fourth value is a fixed constant minus iAge.
        strInfo = string.Format("<c:888888ff>{0}: </c><c:ffffffff>{1}</c>\n<c:888888ff>{2}: </c><c:ffffffff>{3}cm</c>\n<c:888888ff>{4}: </c><c:ffffffff>{5}kg</c>\n<c:888888ff>{6}: </c><c:ffffffff>{7}</c>"
            , str2, stPlayer.GetNationName()
            , str3, stPlayer.iHeight
            , str4, stPlayer.iWeight
            , str5, 2013 - stPlayer.iAge);
        AMisc.SetTextDynamic(string.Format("{0}/Info/dfont1", strCardName), strInfo);
        #endregion

        #region 정보 (팀, 나이, 시즌)
        // str2 to str4 are reused without being reset, so a label whose text is missing here keeps
        // the text from the block above.
        if (StringData.dicGameText.ContainsKey(670) == true) { str2 = StringData.dicGameText[670].GetDesc(); }
        if (StringData.dicGameText.ContainsKey(671) == true) { str3 = StringData.dicGameText[671].GetDesc(); }
        if (StringData.dicGameText.ContainsKey(672) == true) { str4 = StringData.dicGameText[672].GetDesc(); }
        T3Time time = new T3Time(stPlayer.lSeasonDate);
        strInfo = string.Format("<c:888888ff>{0}: </c><c:ffffffff>{1}</c>\n<c:888888ff>{2}: </c><c:ffffffff>{3}</c>\n\n<c:888888ff>{4} </c><c:ffffffff>{5}{6}</c>"
            , str2, stPlayer.GetNationName()
            , str3, stPlayer.iAge
            , string.Empty, string.Empty
            , string.Empty
            );
        AMisc.SetTextDynamic(string.Format("{0}/Info/dfont2", strCardName), strInfo);
        #endregion

        #region 그래프
        // Each position slot Pos0, Pos1, … gets the player's position colour with alpha value /
        // 110, e.g. 88 gives 0.8, and its number outlined in dark grey. A Pos object must exist
        // for every entry of afPosAbValues. The values are also summed for the "Total : n/700"
        // label.
        int iTotal = 0;
        Color colorPositionValue = stPlayer.GetPosAbColor();
        Color colorPositionOutline = new Color(0.2f, 0.2f, 0.2f);
        for (int i = 0; i < stPlayer.afPosAbValues.Length; i++)
        {
            exSprite sprPos = GameObject.Find(string.Format("{0}/Field/Pos/Pos{1}", strCardName, i)).GetComponent<exSprite>();
            sprPos.color = new Color(colorPositionValue.r, colorPositionValue.g, colorPositionValue.b, (stPlayer.afPosAbValues[i] / 110.0f));
            sprPos.Commit();
            AMisc.SetTextDynamic(string.Format("{0}/Field/Pos/Pos{1}/dfont", strCardName, i), string.Format("{0}", stPlayer.afPosAbValues[i]), colorPositionOutline);
            iTotal += stPlayer.afPosAbValues[i];
        }

        AMisc.SetTextDynamic(string.Format("{0}/Field/dfontTotal", strCardName), string.Format("Total : {0}/700", iTotal));
        #endregion

        #region 방출
        // The release button shows 0 in grey when the player is in any of the three lineups,
        // meaning an index other than 100, or holds license 100001 or 100002. Otherwise it shows
        // the release money with a plus sign and thousands separators in the current culture, e.g.
        // 12500 gives +12,500, with a white value and a black title.
        if (stPlayer.GetTeamFormationIdx(Defines.E_LINEUP.FIRST) != 100 ||
        stPlayer.GetTeamFormationIdx(Defines.E_LINEUP.SECOND) != 100 ||
        stPlayer.GetTeamFormationIdx(Defines.E_LINEUP.THIRD) != 100 ||
        100001 == stPlayer.iLicenseNumber ||
        100002 == stPlayer.iLicenseNumber
        )
        {
            GameObject goRelease = GameObject.Find(string.Format("{0}/Bottom/btnRemove", strCardName));
            if (null != goRelease)
            {
                T3BaseButton btnRelease = goRelease.GetComponent<T3BaseButton>();
                // In both branches the button stays collidable and fully opaque; only the value
                // and title texts and their colours differ.
                btnRelease.SetCollide(true);
                exSprite sprReleaseButton = btnRelease.GetComponent<exSprite>();
                sprReleaseButton.color = new Color(1, 1, 1, 1);
                sprReleaseButton.Commit();

                exSprite sprReleaseIcon = GameObject.Find(string.Format("{0}/Bottom/btnRemove/Icon", strCardName)).GetComponent<exSprite>();
                sprReleaseIcon.color = new Color(1, 1, 1, 1);
                sprReleaseIcon.Commit();

                AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnRemove/dfontValue", strCardName),
                    string.Format("0"), Color.gray);

                if (StringData.dicGameText.ContainsKey(390))
                {
                    string strText = StringData.dicGameText[390].GetDesc();
                    AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnRemove/dfontTitle", strCardName),
                        strText, Color.gray);
                }
            }
        }
        else
        {
            GameObject goRelease = GameObject.Find(string.Format("{0}/Bottom/btnRemove", strCardName));
            if (null != goRelease)
            {
                T3BaseButton btnRelease = goRelease.GetComponent<T3BaseButton>();
                btnRelease.SetCollide(true);
                exSprite sprReleaseButton = btnRelease.GetComponent<exSprite>();
                sprReleaseButton.color = new Color(1, 1, 1, 1);
                sprReleaseButton.Commit();

                exSprite sprReleaseIcon = GameObject.Find(string.Format("{0}/Bottom/btnRemove/Icon", strCardName)).GetComponent<exSprite>();
                sprReleaseIcon.color = new Color(1, 1, 1, 1);
                sprReleaseIcon.Commit();

                int releaseMoney = (stPlayer.GetReleaseMoney());

                AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnRemove/dfontValue", strCardName),
                    string.Format("+{0}", releaseMoney.ToString("n0")), Color.white);

                if (StringData.dicGameText.ContainsKey(390))
                {
                    string strText = StringData.dicGameText[390].GetDesc();
                    AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnRemove/dfontTitle", strCardName),
                        strText, Color.black);
                }
            }
        }
        #endregion

        #region 성장도

        // aiEvaluation holds four triples (state, ability key, value) at offsets 0, 3, 6 and 9, so
        // it needs at least 12 entries. A slot counts as filled when its value is positive; state
        // 0 draws the ready style and any other state the in-use style, while an empty slot shows
        // game text 5042.
        for (int i = 0; i < 4; ++i)
        {
            int iBaseIndex = i * 3;
            if (0 < stPlayer.aiEvaluation[iBaseIndex + 2])
            {
                string strText = string.Empty;
                // When the ability key has no display string, the base offset and the raw triple
                // are printed instead, e.g. "3 1 7 2" for the second slot.
                if (SharedData._dicEvaluationAbilityString.ContainsKey(stPlayer.aiEvaluation[iBaseIndex + 1]))
                { strText = string.Format("{0} +{1}", SharedData._dicEvaluationAbilityString[stPlayer.aiEvaluation[iBaseIndex + 1]], stPlayer.aiEvaluation[iBaseIndex + 2]); }
                else
                { strText = string.Format("{0} {1} {2} {3}", iBaseIndex, stPlayer.aiEvaluation[iBaseIndex + 0], stPlayer.aiEvaluation[iBaseIndex + 1], stPlayer.aiEvaluation[iBaseIndex + 2]); }

                if (stPlayer.aiEvaluation[iBaseIndex] == 0)  //사용중지
                {
                    AMisc.SetImage(string.Format("{0}/Evaluation/Item{1}", strCardName, i), "Images/Card/card_growth_evaluation_3", false);
                    // Slot titles are game texts 5001 to 5004, one for each slot index.
                    AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont1", strCardName, i), AMiscGame.GetGameText(5001 + i), SharedData._colorEvaluationReady);
                    AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont2", strCardName, i), strText, SharedData._colorEvaluationReady);
                }
                else                                        //사용중
                {
                    AMisc.SetImage(string.Format("{0}/Evaluation/Item{1}", strCardName, i), "Images/Card/card_growth_evaluation_2", false);
                    AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont1", strCardName, i), AMiscGame.GetGameText(5001 + i), SharedData._colorEvaluationUse);
                    AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont2", strCardName, i), strText, SharedData._colorEvaluationUse);
                }
            }
            else                                            //빈칸
            {
                AMisc.SetImage(string.Format("{0}/Evaluation/Item{1}", strCardName, i), "Images/Card/card_growth_evaluation_1", false);
                AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont1", strCardName, i), AMiscGame.GetGameText(5001 + i), SharedData._colorEvaluationNone);
                AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont2", strCardName, i), AMiscGame.GetGameText(5042), SharedData._colorEvaluationNone);
            }
        }
        #endregion
    }

    /// <summary>
    /// 앞면 다시 설정
    /// </summary>
    /// <param name="strCardName"></param>
    /// <param name="stPlayer"></param>
    public static void SetCardFront(string strCardName, Defines.STPlayer stPlayer, bool bBuffSeasonCheck, bool bDrawLineUp = false, Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dicEffect = null)
    {
        // Redraws a card front from stPlayer. Unlike SetTradeCardFront it registers the player on
        // the card's PlayerFront, can draw lineup icons (bDrawLineUp), can add team-colour bonuses
        // (dicEffect), shows enchant and buff bonuses in separate text objects, and uses atlas
        // sprite names instead of Images/Card/ paths for the enchant badge and backgrounds.
        float fGradeColorAlfa = 0.4f;

        //카드 이미지 설정
        GameObject goPlayer = GameObject.Find(string.Format("{0}/Player", strCardName));
        AMisc.SetPhotoByWeb(goPlayer, "rb" + stPlayer.iResID);
        // Stores the player on the PlayerFront component of the Player object's parent, so that
        // component reads this same stPlayer later; the parent must carry a PlayerFront or this
        // line throws.
        goPlayer.transform.parent.GetComponent<PlayerFront>()._stPlayer = stPlayer;


        #region 카드 보정 아이콘 및 강화 Info
        // The level sprite is set first and then replaced by the star icon for the RARE grade;
        // levels outside 1–5 blank both sprites.
        if (0 < stPlayer.iEnchantLevel && stPlayer.iEnchantLevel < 6)
        {
            if (6 < stPlayer.iEnchantLevel)
            { stPlayer.iEnchantLevel = 6; }

            AMisc.SetImage(string.Format("{0}/Enchant/Level", strCardName), string.Format("Images/Card/card_enchant{0}", stPlayer.iEnchantLevel), false);

            //배경 테두리 색변경
            switch (stPlayer.ePlayerCardGrade)
            {
                // The STARPLAYER grade gets the star background, RARE shows a star in place of the
                // level number, and all others, including STARPLAYER_RARE, use the plain
                // background.
                case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:      //스타선수
                        AMisc.SetImage(string.Format("{0}/Enchant", strCardName), "card_enchant_bg_starplayer", false);
                        break;
                case Defines.E_CARDGRADE.E_CARDGRADE_RARE:          //대회한정선수
                        AMisc.SetImage(string.Format("{0}/Enchant", strCardName), "card_enchant_bg", false);
                        AMisc.SetImage(string.Format("{0}/Enchant/Level", strCardName), "IconStar", false);
                        break;
                default:
                        AMisc.SetImage(string.Format("{0}/Enchant", strCardName), "card_enchant_bg", false);
                        break;
            }
        }
        else
        {
            AMisc.SetImage(string.Format("{0}/Enchant", strCardName), _texTrans, false);
            AMisc.SetImage(string.Format("{0}/Enchant/Level", strCardName), _texTrans, false);
        }
        #endregion

        #region 앞면 정보
        //기본 바탕
        AMisc.SetImage(string.Format("{0}/Penel", strCardName), "card_front", false);
        //필드 배경
        switch (stPlayer.ePlayerCardGrade)
        {
            case Defines.E_CARDGRADE.E_CARDGRADE_RARE:     //대회한정선수
                AMisc.SetImage(string.Format("{0}/Top/BG", strCardName),
                    string.Format("card_front_bg_rare"), false);
                break;
            case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER_RARE:
                AMisc.SetImage(string.Format("{0}/Top/BG", strCardName),
                    string.Format("card_front_bstar_rare"), false);
                break;
            case Defines.E_CARDGRADE.E_CARDGRADE_STARPLAYER:     //스타선수
                AMisc.SetImage(string.Format("{0}/Top/BG", strCardName),
                    string.Format("card_front_bstar"), false);
                break;
            default:
                // Other grades use card_front_bg followed by iMaxCostLevel from 6 up, e.g. 9 gives
                // card_front_bg9; lower levels share card_front_bg5.
                if (6 <= stPlayer.iMaxCostLevel)
                {
                    AMisc.SetImage(string.Format("{0}/Top/BG", strCardName),
                    string.Format("card_front_bg{0}", stPlayer.iMaxCostLevel), false);
                }
                else
                {
                    AMisc.SetImage(string.Format("{0}/Top/BG", strCardName),
                    string.Format("card_front_bg5"), false);
                }
                break;
        }

        // 이름
        AMisc.SetTextDynamic(string.Format("{0}/Top/dfontName", strCardName), stPlayer.GetPlayerName());
        // 국가
        SetNation(string.Format("{0}/Top/Country", strCardName), stPlayer);
        // 포지션
        AMisc.SetImage(string.Format("{0}/Top/Position", strCardName), string.Format("Images/Card/card_position_{0}", stPlayer.GetPosAbName()), false);

        //시즌 버프
        GameObject goBuffPanel = GameObject.Find(string.Format("{0}/Top/Buff", strCardName));
        GameObject goBuffFont = GameObject.Find(string.Format("{0}/Top/Buff/font", strCardName));
        Vector3 vecPos = new Vector3(160, 70, 0);

        // Unlike the trade version, the whole buff block is skipped when the card has no Buff
        // object, and the label is only the remaining-season count with no suffix text.
        if (null != goBuffPanel)
        {
            int iBuffSeason = stPlayer.iBuffSeasonID - SharedData.stTeamInfo.iSeasonID + 1;
            if (iBuffSeason > 0)
            {
                string strFontBuff = iBuffSeason.ToString();

                if (goBuffPanel.GetComponent<exSprite>() != null)
                { goBuffPanel.GetComponent<exSprite>().enabled = true; }
                goBuffPanel.renderer.enabled = true;
                AMisc.SetImage(goBuffPanel, "Images/Card/card_buff", false);
                AMisc.SetTextDynamic(goBuffFont, strFontBuff);
            }
            else
            {
                if (goBuffPanel.GetComponent<exSprite>() != null)
                { goBuffPanel.GetComponent<exSprite>().enabled = false; }
                AMisc.SetImage(goBuffPanel, _texTrans, false);
                AMisc.SetTextDynamic(goBuffFont, string.Empty);
            }
        }

        // Lineup icons: all three slots are first blanked and disabled. Then one slot is enabled
        // for each lineup the player belongs to, meaning a formation index of 18 or less, packed
        // from LineUp1 onward. A player in two lineups therefore fills LineUp1 and LineUp2 and
        // leaves LineUp3 blank.
        if (bDrawLineUp)
        {
            List<GameObject> listLinup = new List<GameObject>();
            GameObject goLineup1 = GameObject.Find(
                string.Format("{0}/Top/LineUp1", strCardName));
            GameObject goLineup2 = GameObject.Find(
                string.Format("{0}/Top/LineUp2", strCardName));
            GameObject goLineup3 = GameObject.Find(
                 string.Format("{0}/Top/LineUp3", strCardName));
            listLinup.Add(goLineup1);
            listLinup.Add(goLineup2);
            listLinup.Add(goLineup3);

            for (int i = 0; i < listLinup.Count; i++)
            {
                AMisc.SetImage(listLinup[i], _texTrans, false);
                if (listLinup[i].GetComponent<exSprite>() != null)
                { listLinup[i].GetComponent<exSprite>().enabled = false; }
            }

            int iIndexLineUp = 0;

            // The loop steps through E_LINEUP values from FIRST up to MAX and skips NONE if it
            // falls in that range; each icon is named lineup_ followed by the lineup's enum value
            // plus one.
            for (Defines.E_LINEUP eLineup = Defines.E_LINEUP.FIRST;
                eLineup < Defines.E_LINEUP.MAX; ++eLineup)
            {
                if (eLineup == Defines.E_LINEUP.NONE)
                { continue; }

                if (18 >= stPlayer.GetTeamFormationIdx(eLineup))
                {
                    if (listLinup[iIndexLineUp].GetComponent<exSprite>() != null)
                    { listLinup[iIndexLineUp].GetComponent<exSprite>().enabled = true; }
                    AMisc.SetImage(listLinup[iIndexLineUp],
                        string.Format("Images/Cup/lineup_" + ((int)eLineup + 1).ToString()), false);
                    iIndexLineUp++;
                }
            }
        }
        else
        {
            // Without bDrawLineUp the three icons are hidden by disabling both the exSprite and
            // the renderer; their images are left as they were.
            List<GameObject> listLinup = new List<GameObject>();
            GameObject goLineup1 = GameObject.Find(
                string.Format("{0}/Top/LineUp1", strCardName));
            GameObject goLineup2 = GameObject.Find(
                string.Format("{0}/Top/LineUp2", strCardName));
            GameObject goLineup3 = GameObject.Find(
                 string.Format("{0}/Top/LineUp3", strCardName));
            listLinup.Add(goLineup1);
            listLinup.Add(goLineup2);
            listLinup.Add(goLineup3);

            for (int i = 0; i < listLinup.Count; i++)
            {
                if (listLinup[i].GetComponent<exSprite>() != null)
                { listLinup[i].GetComponent<exSprite>().enabled = false; }
                listLinup[i].renderer.enabled = false;
            }
        }

        //레벨 설정
        float fLevelupPoint = stPlayer.GetLevelExp();
        if (0.0f > fLevelupPoint) { fLevelupPoint = 0.0f; }
        if (1.0f < fLevelupPoint) { fLevelupPoint = 1.0f; }

        //레벨밑 이미지
        exSprite sprLevel = GameObject.Find(string.Format("{0}/Level/Level", strCardName)).GetComponent<exSprite>();
        //경험치
        exSprite sprExp = GameObject.Find(string.Format("{0}/Level/Exp", strCardName)).GetComponent<exSprite>();
        GameObject goExpText = GameObject.Find(string.Format("{0}/Level/Exp/dfont", strCardName));
        //잠재력
        exSprite sprPoten = GameObject.Find(string.Format("{0}/Level/Poten", strCardName)).GetComponent<exSprite>();
        // Potential and level bars and their digit images follow the same rules as in
        // SetTradeCardFront: level out of 10 as a percent, with two-digit image names.
        AMisc.SetClip(sprPoten, new Vector2(274, 30), new Vector2(stPlayer.iMaxCostLevel * 100.0f / 10, 100), false);
        AMisc.SetImage(string.Format("{0}/Level/PotenNumber", strCardName),
            string.Format("Images/Card/card_poten{0:00}", stPlayer.iMaxCostLevel), false);
        AMisc.SetImage(string.Format("{0}/Level/LevelNumber", strCardName),
            string.Format("Images/Card/card_level{0:00}", stPlayer.iCostLevel), false);
        //레벨사이즈 수정
        AMisc.SetClip(sprLevel, new Vector2(274, 30), new Vector2(stPlayer.iCostLevel * 100.0f / 10, 100), false);
        //경험치 사이즈 수정
        AMisc.SetClip(sprExp, new Vector2(400, 8), new Vector2(fLevelupPoint * 100.0f, 100), false);
        //퍼센트
        if (null != goExpText)
        {
            // The percent is truncated and clamped to 0–100, e.g. 0.999 shows 99%.
            int iLevelupPercent = (int)(fLevelupPoint * 100.0f);
            if (0 > iLevelupPercent) { iLevelupPercent = 0; }
            if (100 < iLevelupPercent) { iLevelupPercent = 100; }
            AMisc.SetTextDynamic(goExpText, string.Format("{0}%", iLevelupPercent));
        }
        #endregion

        #region 포지션 설정
        AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName1", strCardName)),
            StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 1)));
        AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName2", strCardName)),
            StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 2)));
        AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName3", strCardName)),
            StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 3)));
        AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName4", strCardName)),
            StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 4)));
        // Same row mapping as the trade card: row five uses category index 5 for GK players and 1
        // otherwise.
        int[] aiOrder = new int[5] { 0, 3, 2, 4, 1 };
        if (stPlayer.eBestPosAbType == Defines.E_PLAYER_POS_AB.GK)
        {
            AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName5", strCardName)),
            StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 6)));
            aiOrder[4] = 5;
        }
        else
        {
            AMisc.SetTextDynamic(GameObject.Find(string.Format("{0}/Bottom/Stat/dfontName5", strCardName)),
            StringData.GetStringFromGameText(T3Lua.GetString("CARD_FRONT", 5)));
            aiOrder[4] = 1;
        }
        #endregion

        #region 포지션 능력치
        int[] aiAbCategory = stPlayer.GetAbCategory();
        int[] aiAbCategoryEnchant = stPlayer.GetAbCategoryEnchant();
        int[] aiAbCategorySeasonBuff = stPlayer.GetAbCategorySeasonBuff();
        exSprite[] sprAbStat = new exSprite[5];
        sprAbStat[0] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr1", strCardName)).GetComponent<exSprite>();
        sprAbStat[1] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr2", strCardName)).GetComponent<exSprite>();
        sprAbStat[2] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr3", strCardName)).GetComponent<exSprite>();
        sprAbStat[3] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr4", strCardName)).GetComponent<exSprite>();
        sprAbStat[4] = GameObject.Find(string.Format("{0}/Bottom/Stat/spr5", strCardName)).GetComponent<exSprite>();

        // For each row the base value is capped at 80 for display, and enchant, team colour and
        // buff are shown as separate texts.
        for (int i = 0; i < 5; ++i)
        {
            int iAbValue = aiAbCategory[aiOrder[i]];
            if (80 < iAbValue) { iAbValue = 80; }

            //EX컬러 적용
            int iAbValueEx = aiAbCategoryEnchant[aiOrder[i]];

            //시즌버프
            int iAbValueBuff = aiAbCategorySeasonBuff[aiOrder[i]];

            //시즌버프 가능여부
            int iBuffSeason = stPlayer.iBuffSeasonID - SharedData.stTeamInfo.iSeasonID + 1;
            
            //팀 컬러 이펙트 적용
            if (null != dicEffect)
            { 
                // The team-colour bonus is added to the enchant value, so it shows in the red (+n)
                // text and lengthens the bar, but only for players in at least one of the three
                // lineups. dicEffect must hold a key for every category index in aiOrder;
                // GetTeamColorEffect's result does.
                if (18 >= (int)stPlayer.GetTeamFormationIdx(Defines.E_LINEUP.FIRST)
                || 18 >= (int)stPlayer.GetTeamFormationIdx(Defines.E_LINEUP.SECOND)
                || 18 >= (int)stPlayer.GetTeamFormationIdx(Defines.E_LINEUP.THIRD)
                    )
                    { iAbValueEx += dicEffect[(Defines.E_PLAYER_AB_TYPE_CATEGORY)aiOrder[i]]; }
            }

            string strFont = iAbValue.ToString();
            // Bonus and buff go to their own dfontPlus and dfontBuff objects, and each is set to
            // an empty string when there is nothing to show, so text left from a previous player
            // is cleared.
            string strPlus = iAbValueEx > 0 ? "<c:ff0000>(+" + iAbValueEx.ToString() + ")</c>" : string.Empty;
            string strBuff = string.Empty;
            if (!bBuffSeasonCheck)
            {
                strBuff = iAbValueBuff > 0 ? "<c:0000FF>(+" + iAbValueBuff.ToString() + ")</c>" : string.Empty;
            }
            else
            {
                if (iBuffSeason > 0)
                {
                    strBuff = iAbValueBuff > 0 ? "<c:0000FF>(+" + iAbValueBuff.ToString() + ")</c>" : string.Empty;
                }
            }
            AMisc.SetTextDynamic(string.Format("{0}/Bottom/Stat/dfont{1}", strCardName, (i + 1)), strFont);

            AMisc.SetTextDynamic(string.Format("{0}/Bottom/Stat/dfontPlus{1}", strCardName, (i + 1)), strPlus);
            AMisc.SetTextDynamic(string.Format("{0}/Bottom/Stat/dfontBuff{1}", strCardName, (i + 1)), strBuff);


            // Bar value = capped base + enchant with team colour + buff, capped at 80 and scaled
            // to percent; the buff counts even when bBuffSeasonCheck hides its text.
            iAbValue += iAbValueEx;
            iAbValue += iAbValueBuff;
            if (80 < iAbValue) { iAbValue = 80; }
            AMisc.SetClip(sprAbStat[i], new Vector2(145, 12), new Vector2(iAbValue * 100.0f / 80.0f, 100), false);
        }
        #endregion

        #region 컨디션
        GameObject goHealth = GameObject.Find(string.Format("{0}/Bottom/Health", strCardName));
        // Health arrows use the same thresholds as the other card drawers: above 90, 60, 40 and
        // 20, else arrow 5.
        if (90 < stPlayer.iHealth)
        { AMisc.SetImage(goHealth, "Images/Card/health_arw_big_1", false); }
        else if (60 < stPlayer.iHealth)
        { AMisc.SetImage(goHealth, "Images/Card/health_arw_big_2", false); }
        else if (40 < stPlayer.iHealth)
        { AMisc.SetImage(goHealth, "Images/Card/health_arw_big_3", false); }
        else if (20 < stPlayer.iHealth)
        { AMisc.SetImage(goHealth, "Images/Card/health_arw_big_4", false); }
        else
        { AMisc.SetImage(goHealth, "Images/Card/health_arw_big_5", false); }
        #endregion
    }

    /// <summary>
    /// 앞면 선택 여부
    /// </summary>
    /// <param name="strCardName"></param>
    /// <param name="bSelected"></param>
    public static void SetCardFrontSelect(string strCardName, bool bSelected, bool bUseCheck = true)
    {
        // The border shows whenever the card is selected, and the check mark only when bUseCheck
        // is also true; deselecting hides both.
        if (bSelected)
        {
            AMisc.SetVisible(strCardName + "/Select/Border", true);
            if (bUseCheck)
            { AMisc.SetVisible(strCardName + "/Select/Check", true); }
            else
            { AMisc.SetVisible(strCardName + "/Select/Check", false); }
        }
        else
        {
            AMisc.SetVisible(strCardName + "/Select/Border", false);
            AMisc.SetVisible(strCardName + "/Select/Check", false);
        }
    }

    /// <summary>
    /// 앞면 터치 가능 여부
    /// </summary>
    /// <param name="strCardName"></param>
    /// <param name="bSelected"></param>
    public static void SetCardFrontEnableTouch(string strCardName, bool bSelected)
    {
        // The EnableTouch overlay shows when bSelected is false and hides when it is true, so
        // passing true marks the card as touchable.
        if (bSelected)
        { AMisc.SetVisible(strCardName + "/Select/EnableTouch", false); }
        else
        { AMisc.SetVisible(strCardName + "/Select/EnableTouch", true); }
    }

    /// <summary>
    /// 뒷면 다시 설정
    /// </summary>
    /// <param name="strCardName"></param>
    /// <param name="stPlayer"></param>
    public static void SetCardRear(string strCardName, Defines.STPlayer stPlayer, bool bShowEffect = false)
    {
        // 이름
        AMisc.SetTextDynamic(string.Format("{0}/Top/dfontName", strCardName), stPlayer.GetPlayerName());
        // 국가
        SetNation(string.Format("{0}/Top/Country", strCardName), stPlayer);
        // 포지션
        AMisc.SetImage(string.Format("{0}/Top/Position", strCardName), string.Format("Images/Card/card_position_{0}", stPlayer.GetPosAbName()), false);

        // Card back: same layout as SetTradeCardRear, except that the second info block shows the
        // team name found through GetTeamName and the evaluation images use atlas sprite names
        // without a folder path.
        string strInfo = string.Empty;
        #region 정보 (국가, 키, 몸무게)
        string str2 = string.Empty;
        string str3 = string.Empty;
        string str4 = string.Empty;
        string str5 = string.Empty;
        if (StringData.dicGameText.ContainsKey(479) == true) { str2 = StringData.dicGameText[479].GetDesc(); }
        if (StringData.dicGameText.ContainsKey(480) == true) { str3 = StringData.dicGameText[480].GetDesc(); }
        if (StringData.dicGameText.ContainsKey(481) == true) { str4 = StringData.dicGameText[481].GetDesc(); }
        if (StringData.dicGameText.ContainsKey(482) == true) { str5 = StringData.dicGameText[482].GetDesc(); }
        // Same four label–value lines as the trade back, with the fourth value a fixed constant
        // minus iAge.
        strInfo = string.Format("<c:888888ff>{0}: </c><c:ffffffff>{1}</c>\n<c:888888ff>{2}: </c><c:ffffffff>{3}cm</c>\n<c:888888ff>{4}: </c><c:ffffffff>{5}kg</c>\n<c:888888ff>{6}: </c><c:ffffffff>{7}</c>"
            , str2, stPlayer.GetNationName()
            , str3, stPlayer.iHeight
            , str4, stPlayer.iWeight
            , str5, 2013-stPlayer.iAge);
        AMisc.SetTextDynamic(string.Format("{0}/Info/dfont1", strCardName), strInfo);
        #endregion

        #region 정보 (팀, 나이, 시즌)
        if (StringData.dicGameText.ContainsKey(670) == true) { str2 = StringData.dicGameText[670].GetDesc(); }
        if (StringData.dicGameText.ContainsKey(671) == true) { str3 = StringData.dicGameText[671].GetDesc(); }
        if (StringData.dicGameText.ContainsKey(672) == true) { str4 = StringData.dicGameText[672].GetDesc(); }
        T3Time time = new T3Time(stPlayer.lSeasonDate);
        // The team name comes from GetTeamName, which gives an empty string for an unknown license
        // number, so the line still renders.
        strInfo = string.Format("<c:888888ff>{0}: </c><c:ffffffff>{1}</c>\n<c:888888ff>{2}: </c><c:ffffffff>{3}</c>\n\n<c:888888ff>{4}</c><c:ffffffff>{5}{6}</c>"
            , str2, GetTeamName(stPlayer.iLicenseNumber)
            , str3, stPlayer.iAge
            , string.Empty, string.Empty
            , string.Empty
            );
        AMisc.SetTextDynamic(string.Format("{0}/Info/dfont2", strCardName), strInfo);
        #endregion

        #region 그래프
        int iTotal = 0;
        Color colorPositionValue = stPlayer.GetPosAbColor();
        Color colorPositionOutline = new Color(0.2f, 0.2f, 0.2f);
        // Graph alpha is each position value divided by 110, and the total label sums every entry
        // of afPosAbValues.
        for (int i = 0; i < stPlayer.afPosAbValues.Length; i++)
        {
            exSprite sprPos = GameObject.Find(string.Format("{0}/Field/Pos/Pos{1}", strCardName, i)).GetComponent<exSprite>();
            sprPos.color = new Color(colorPositionValue.r, colorPositionValue.g, colorPositionValue.b, (stPlayer.afPosAbValues[i] / 110.0f));
            sprPos.Commit();
            AMisc.SetTextDynamic(string.Format("{0}/Field/Pos/Pos{1}/dfont", strCardName, i), string.Format("{0}", stPlayer.afPosAbValues[i]), colorPositionOutline);
            iTotal += stPlayer.afPosAbValues[i];
        }

        AMisc.SetTextDynamic(string.Format("{0}/Field/dfontTotal", strCardName), string.Format("Total : {0}/700", iTotal));
        #endregion

        #region 방출
        // Release button rules match the trade back: a player in any lineup, or with license
        // 100001 or 100002, shows a grey 0, and anyone else shows the formatted release money.
        if (stPlayer.GetTeamFormationIdx(Defines.E_LINEUP.FIRST) != 100 ||
        stPlayer.GetTeamFormationIdx(Defines.E_LINEUP.SECOND) != 100 ||
        stPlayer.GetTeamFormationIdx(Defines.E_LINEUP.THIRD) != 100 ||
        100001 == stPlayer.iLicenseNumber ||
        100002 == stPlayer.iLicenseNumber
        )
        {
            GameObject goRelease = GameObject.Find(string.Format("{0}/Bottom/btnRemove", strCardName));
            if (null != goRelease)
            {
                T3BaseButton btnRelease = goRelease.GetComponent<T3BaseButton>();
                btnRelease.SetCollide(true); 
                exSprite sprReleaseButton = btnRelease.GetComponent<exSprite>();
                sprReleaseButton.color = new Color(1, 1, 1, 1);
                sprReleaseButton.Commit();

                exSprite sprReleaseIcon = GameObject.Find(string.Format("{0}/Bottom/btnRemove/Icon", strCardName)).GetComponent<exSprite>();
                sprReleaseIcon.color = new Color(1, 1, 1, 1);
                sprReleaseIcon.Commit();

                AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnRemove/dfontValue", strCardName),
                    string.Format("0"), Color.gray);

                if (StringData.dicGameText.ContainsKey(390))
                {
                    string strText = StringData.dicGameText[390].GetDesc();
                    AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnRemove/dfontTitle", strCardName),
                        strText,Color.gray);
                }
            }
        }
        else
        {
            GameObject goRelease = GameObject.Find(string.Format("{0}/Bottom/btnRemove", strCardName));
            if (null != goRelease)
            {
                T3BaseButton btnRelease = goRelease.GetComponent<T3BaseButton>();
                btnRelease.SetCollide(true); 
                exSprite sprReleaseButton = btnRelease.GetComponent<exSprite>();
                sprReleaseButton.color = new Color(1, 1, 1, 1);
                sprReleaseButton.Commit();

                exSprite sprReleaseIcon = GameObject.Find(string.Format("{0}/Bottom/btnRemove/Icon", strCardName)).GetComponent<exSprite>();
                sprReleaseIcon.color = new Color(1, 1, 1, 1);
                sprReleaseIcon.Commit();

                // GetReleaseMoney is formatted with "n0", giving thousands separators in the
                // current culture.
                int releaseMoney = (stPlayer.GetReleaseMoney());

                AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnRemove/dfontValue", strCardName),
                    string.Format("+{0}", releaseMoney.ToString("n0")), Color.white);

                if (StringData.dicGameText.ContainsKey(390))
                {
                    string strText = StringData.dicGameText[390].GetDesc();
                    AMisc.SetTextDynamic(string.Format("{0}/Bottom/btnRemove/dfontTitle", strCardName),
                        strText,Color.black);
                }
            }
        }
        #endregion

        #region 성장도

        for (int i = 0; i < 4; ++i)
        {
            int iBaseIndex = i * 3;
            // Four evaluation triples as on the trade back: a positive value marks a filled slot,
            // state 0 selects the ready style, and the slot titles are texts 5001 to 5004.
            if (0 < stPlayer.aiEvaluation[iBaseIndex + 2])
            {
                string strText = string.Empty;
                if (SharedData._dicEvaluationAbilityString.ContainsKey(stPlayer.aiEvaluation[iBaseIndex + 1]))
                { strText = string.Format("{0} +{1}", SharedData._dicEvaluationAbilityString[stPlayer.aiEvaluation[iBaseIndex + 1]], stPlayer.aiEvaluation[iBaseIndex + 2]); }
                else
                { strText = string.Format("{0} {1} {2} {3}", iBaseIndex, stPlayer.aiEvaluation[iBaseIndex + 0], stPlayer.aiEvaluation[iBaseIndex + 1], stPlayer.aiEvaluation[iBaseIndex + 2]); }

                if (stPlayer.aiEvaluation[iBaseIndex] == 0)  //사용중지
                {
                    AMisc.SetImage(string.Format("{0}/Evaluation/Item{1}", strCardName, i), "card_growth_evaluation_3", false);
                    AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont1", strCardName, i), AMiscGame.GetGameText(5001 + i), SharedData._colorEvaluationReady);
                    AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont2", strCardName, i), strText, SharedData._colorEvaluationReady);
                }
                else                                        //사용중
                {
                    AMisc.SetImage(string.Format("{0}/Evaluation/Item{1}", strCardName, i), "card_growth_evaluation_2", false);
                    AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont1", strCardName, i), AMiscGame.GetGameText(5001 + i), SharedData._colorEvaluationUse);
                    AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont2", strCardName, i), strText, SharedData._colorEvaluationUse);
                }
            }
            else                                            //빈칸
            {
                AMisc.SetImage(string.Format("{0}/Evaluation/Item{1}", strCardName, i), "card_growth_evaluation_1", false);
                AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont1", strCardName, i), AMiscGame.GetGameText(5001 + i), SharedData._colorEvaluationNone);
                AMisc.SetTextDynamic(string.Format("{0}/Evaluation/Item{1}/dfont2", strCardName, i), AMiscGame.GetGameText(5042), SharedData._colorEvaluationNone);
            }
        }
        #endregion
    }

    /// <summary>
    /// 서버로부터 player 생성
    /// </summary>
    /// <param name="_cIn"></param>
    /// <returns></returns>
    public static Defines.STPlayer CreatePlayer(ref CIn _cIn)
    {
        // Reads one player record in a fixed wire order; every read advances _cIn, so the order
        // here must match the sender exactly. Strings are length-prefixed: an int length, then
        // ReadString with that length.
        Defines.STPlayer stPlayer = new Defines.STPlayer();

        stPlayer.ui64PlayerID = _cIn.ReadUint64();
        stPlayer.strPlayerShort = _cIn.ReadString(_cIn.ReadInt());
        stPlayer.strPlayerName = _cIn.ReadString(_cIn.ReadInt());
        // Age, height and weight each travel as a single byte, so each is limited to 0–255.
        stPlayer.iAge = _cIn.ReadByte();
        stPlayer.iHeight = _cIn.ReadByte();
        stPlayer.iWeight = _cIn.ReadByte();
        // The nation travels as a ushort and is cast straight to E_NATION without a range check.
        stPlayer.ePlayerNationID = (Defines.E_NATION)_cIn.ReadUshort();
        stPlayer.iLicenseNumber = _cIn.ReadInt();

        stPlayer.iCostLevel = _cIn.ReadByte();
        stPlayer.iMaxCostLevel = _cIn.ReadByte();
        stPlayer.lSeasonDate = _cIn.ReadUint();
        stPlayer.iExperience = _cIn.ReadInt();

        stPlayer.iResID = _cIn.ReadInt();

        // eBestPosAbType must be read before SetPlayerStat, SetPlayerEnchant and SetPlayerBuff
        // below, because each of them chooses its byte layout from it.
        stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)_cIn.ReadByte();
        stPlayer.byBestPosValue = _cIn.ReadByte();
        stPlayer.iHealth = _cIn.ReadByte();

        // Formation indices arrive as an int count followed by that many bytes, one per lineup in
        // enum order. A negative count is treated as 0, and only as many entries as were actually
        // read, and no more than E_LINEUP.MAX, are applied; extra bytes are consumed but ignored.
        int iTeamFormationIdxSize = _cIn.ReadInt();
        if (iTeamFormationIdxSize < 0)
        { iTeamFormationIdxSize = 0; }
        byte[] abyTeamFormationIdx = _cIn.ReadBytes(iTeamFormationIdxSize);
        int iTeamFormationIdxCount = Math.Min(iTeamFormationIdxSize, abyTeamFormationIdx.Length);
        iTeamFormationIdxCount = Math.Min(iTeamFormationIdxCount, (int)Defines.E_LINEUP.MAX);
        for (int i = 0; i < iTeamFormationIdxCount; ++i)
        { stPlayer.SetTeamFormation((Defines.E_LINEUP)i, abyTeamFormationIdx[i]); }

        stPlayer.byPlayingClubID = _cIn.ReadByte();
        stPlayer.iOriginID = _cIn.ReadInt();
        stPlayer.iSeasonYear = _cIn.ReadInt();
        stPlayer.iSeasonWeek = _cIn.ReadInt();
        stPlayer.iSeasonID = _cIn.ReadInt();
        // Sixteen position values, then the 20-byte stat block; the enchant block follows after
        // two more ints and a byte are read.
        SetPlayerPosition(ref stPlayer, ref _cIn);
        SetPlayerStat(ref stPlayer, ref _cIn);

        // Enchant level plus 20 enchant stat bytes; the bonus enchant int and the card grade byte
        // follow.
        SetPlayerEnchant(ref stPlayer, ref _cIn);
        stPlayer.iBonusEnchant = _cIn.ReadInt();
        stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)_cIn.ReadByte();
        // Evaluation is an int count followed by that many bytes. All bytes are always read to
        // keep the stream aligned, but they are stored only up to the array's length, and a new
        // array of that count is created only while aiEvaluation is null. A negative count reads
        // nothing.
        int iEvalSize = _cIn.ReadInt();
        if (iEvalSize < 0)
        { iEvalSize = 0; }
        if (null == stPlayer.aiEvaluation)
        { stPlayer.aiEvaluation = new int[iEvalSize]; }
        for (int i = 0; i < iEvalSize; ++i)
        {
            int iEvalValue = (int)_cIn.ReadByte();
            if (i < stPlayer.aiEvaluation.Length)
            { stPlayer.aiEvaluation[i] = iEvalValue; }
        }

        stPlayer.iNationality = _cIn.ReadShort();
        stPlayer.iHairStyle = _cIn.ReadByte();
        stPlayer.iHairColor = _cIn.ReadByte();
        // The buff block comes last: the buff season int, then 20 buff stat bytes.
        SetPlayerBuff(ref stPlayer, ref _cIn);

        return stPlayer;
    }

    /// <summary>
    /// 서버로부터 player 생성(팀)
    /// </summary>
    /// <param name="_cIn"></param>
    /// <returns></returns>
    public static Defines.STPlayer TeamCreatePlayer(ref CIn _cIn, bool bTeamFormatIdx)
    {
        Defines.STPlayer stPlayer = new Defines.STPlayer();

        // The short name is read and discarded only to move the stream on. This layout differs
        // from CreatePlayer: iOriginID comes right after the license number, foot type and grade
        // are added, and there are no season, experience, enchant, evaluation or buff fields.
        _cIn.ReadString(_cIn.ReadInt());
        stPlayer.strPlayerName = _cIn.ReadString(_cIn.ReadInt());
        stPlayer.iAge = _cIn.ReadByte();
        stPlayer.iHeight = _cIn.ReadByte();
        stPlayer.iWeight = _cIn.ReadByte();
        stPlayer.ePlayerNationID = (Defines.E_NATION)_cIn.ReadUshort();
        stPlayer.iLicenseNumber = _cIn.ReadInt();
        stPlayer.iOriginID = _cIn.ReadInt();

        stPlayer.iCostLevel = _cIn.ReadByte();
        stPlayer.iMaxCostLevel = _cIn.ReadByte();
        stPlayer.iResID = _cIn.ReadInt();

        stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)_cIn.ReadByte();
        stPlayer.byBestPosValue = _cIn.ReadByte();
        stPlayer.byFootType = _cIn.ReadByte();
        stPlayer.byPlayingClubID = _cIn.ReadByte();
        stPlayer.iPlayerGrade = _cIn.ReadInt();

        SetPlayerPosition(ref stPlayer, ref _cIn);
        SetPlayerStat(ref stPlayer, ref _cIn);

        stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)_cIn.ReadByte();
        // When bTeamFormatIdx is true one more byte follows with the FIRST lineup's formation
        // index; the flag must match what the sender wrote, or every later record in the stream is
        // misread.
        if (bTeamFormatIdx)
        { stPlayer.SetTeamFormation(Defines.E_LINEUP.FIRST, _cIn.ReadByte()); }

        // Health is not part of this layout and is set to 100, with the card unselected and
        // touchable.
        stPlayer.iHealth = 100;
        stPlayer.bSelected = false;
        stPlayer.bEnableTouch = true;

        return stPlayer;
    }

    /// <summary>
    /// 서버로부터 player 생성(트레이드리스트)
    /// </summary>
    /// <param name="_cIn"></param>
    /// <returns></returns>
    public static Defines.STPlayer TradePlayerListCreate(ref CIn _cIn)
    {
        Defines.STPlayer stPlayer = new Defines.STPlayer();

        // Same layout as TeamCreatePlayer up to the card grade, then a short nationality in place
        // of the optional formation byte.
        _cIn.ReadString(_cIn.ReadInt());
        stPlayer.strPlayerName = _cIn.ReadString(_cIn.ReadInt());
        stPlayer.iAge = _cIn.ReadByte();
        stPlayer.iHeight = _cIn.ReadByte();
        stPlayer.iWeight = _cIn.ReadByte();
        stPlayer.ePlayerNationID = (Defines.E_NATION)_cIn.ReadUshort();
        stPlayer.iLicenseNumber = _cIn.ReadInt();
        stPlayer.iOriginID = _cIn.ReadInt();

        stPlayer.iCostLevel = _cIn.ReadByte();
        stPlayer.iMaxCostLevel = _cIn.ReadByte();
        stPlayer.iResID = _cIn.ReadInt();

        stPlayer.eBestPosAbType = (Defines.E_PLAYER_POS_AB)_cIn.ReadByte();
        stPlayer.byBestPosValue = _cIn.ReadByte();
        stPlayer.byFootType = _cIn.ReadByte();
        stPlayer.byPlayingClubID = _cIn.ReadByte();
        stPlayer.iPlayerGrade = _cIn.ReadInt();

        SetPlayerPosition(ref stPlayer, ref _cIn);
        SetPlayerStat(ref stPlayer, ref _cIn);

        stPlayer.ePlayerCardGrade = (Defines.E_CARDGRADE)_cIn.ReadByte();
        stPlayer.iNationality = _cIn.ReadShort();

        stPlayer.iHealth = 100;
        stPlayer.bSelected = false;
        stPlayer.bEnableTouch = true;

        return stPlayer;
    }

    /// <summary>
    /// 선수 position 설정
    /// </summary>
    /// <param name="stPlayer"></param>
    /// <param name="_cIn"></param>
    public static void SetPlayerPosition(ref Defines.STPlayer stPlayer, ref CIn _cIn)
    {
        // Sixteen position values, one byte each (0–255); afPosAbValues needs at least 16 entries.
        for (int i = 0; i < 16; ++i)
        { stPlayer.afPosAbValues[i] = (int)_cIn.ReadByte(); }
    }

    /// <summary>
    /// 선수 stat 설정
    /// </summary>
    /// <param name="stPlayer"></param>
    /// <param name="_cIn"></param>
    public static void SetPlayerStat(ref Defines.STPlayer stPlayer, ref CIn _cIn)
    {
        // The stat layout depends on eBestPosAbType, which must already be set, and both branches
        // read 20 bytes. Non-GK players read indices 0–19 and zero 20–23; GK players read 0–3,
        // zero 4–7, then read 8–23.
        stPlayer.aiAbValues[0] = (int)_cIn.ReadByte();
        stPlayer.aiAbValues[1] = (int)_cIn.ReadByte();
        stPlayer.aiAbValues[2] = (int)_cIn.ReadByte();
        stPlayer.aiAbValues[3] = (int)_cIn.ReadByte();

        if (stPlayer.eBestPosAbType != Defines.E_PLAYER_POS_AB.GK)
        {
            stPlayer.aiAbValues[4] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[5] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[6] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[7] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[8] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[9] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[10] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[11] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[12] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[13] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[14] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[15] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[16] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[17] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[18] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[19] = (int)_cIn.ReadByte();
            // 능력치(GK) : GK만 기록, 나머지는 0으로
            stPlayer.aiAbValues[20] = 0;
            stPlayer.aiAbValues[21] = 0;
            stPlayer.aiAbValues[22] = 0;
            stPlayer.aiAbValues[23] = 0;
        }
        else
        {
            stPlayer.aiAbValues[4] = (int)0;
            stPlayer.aiAbValues[5] = (int)0;
            stPlayer.aiAbValues[6] = (int)0;
            stPlayer.aiAbValues[7] = (int)0;
            stPlayer.aiAbValues[8] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[9] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[10] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[11] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[12] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[13] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[14] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[15] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[16] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[17] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[18] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[19] = (int)_cIn.ReadByte();
            // 능력치(GK) : GK만 기록, 나머지는 0으로
            stPlayer.aiAbValues[20] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[21] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[22] = (int)_cIn.ReadByte();
            stPlayer.aiAbValues[23] = (int)_cIn.ReadByte();
        }
    }

    /// <summary>
    /// 선수 Enchant 설정
    /// </summary>
    /// <param name="stPlayer"></param>
    /// <param name="_cIn"></param>
    public static void SetPlayerEnchant(ref Defines.STPlayer stPlayer, ref CIn _cIn)
    {
        // Enchant level byte first, then the same 20-byte position-dependent layout as
        // SetPlayerStat into aiAbValuesEnchant.
        stPlayer.iEnchantLevel = _cIn.ReadByte();

        //강화 Ex
        stPlayer.aiAbValuesEnchant[0] = (int)_cIn.ReadByte();
        stPlayer.aiAbValuesEnchant[1] = (int)_cIn.ReadByte();
        stPlayer.aiAbValuesEnchant[2] = (int)_cIn.ReadByte();
        stPlayer.aiAbValuesEnchant[3] = (int)_cIn.ReadByte();

        if (stPlayer.eBestPosAbType != Defines.E_PLAYER_POS_AB.GK)
        {
            stPlayer.aiAbValuesEnchant[4] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[5] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[6] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[7] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[8] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[9] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[10] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[11] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[12] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[13] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[14] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[15] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[16] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[17] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[18] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[19] = (int)_cIn.ReadByte();

            //나머지는 0
            stPlayer.aiAbValuesEnchant[20] = 0;
            stPlayer.aiAbValuesEnchant[21] = 0;
            stPlayer.aiAbValuesEnchant[22] = 0;
            stPlayer.aiAbValuesEnchant[23] = 0;
        }
        else
        {
            stPlayer.aiAbValuesEnchant[4] = (int)0;
            stPlayer.aiAbValuesEnchant[5] = (int)0;
            stPlayer.aiAbValuesEnchant[6] = (int)0;
            stPlayer.aiAbValuesEnchant[7] = (int)0;
            stPlayer.aiAbValuesEnchant[8] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[9] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[10] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[11] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[12] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[13] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[14] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[15] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[16] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[17] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[18] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[19] = (int)_cIn.ReadByte();

            // 능력치(GK) : GK만 기록, 나머지는 0으로
            stPlayer.aiAbValuesEnchant[20] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[21] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[22] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesEnchant[23] = (int)_cIn.ReadByte();
        }
    }

    /// <summary>
    /// 선수 Buff 설정
    /// </summary>
    /// <param name="stPlayer"></param>
    /// <param name="_cIn"></param>
    public static void SetPlayerBuff(ref Defines.STPlayer stPlayer, ref CIn _cIn)
    {
        //버프 남은 시즌
        stPlayer.iBuffSeasonID = _cIn.ReadInt();

        //능력치(시즌 버프)
        stPlayer.aiAbValuesBuff[0] = (int)_cIn.ReadByte();
        stPlayer.aiAbValuesBuff[1] = (int)_cIn.ReadByte();
        stPlayer.aiAbValuesBuff[2] = (int)_cIn.ReadByte();
        stPlayer.aiAbValuesBuff[3] = (int)_cIn.ReadByte();

        // iBuffSeasonID, read just above, is the season the card drawers compare with the team's
        // current season (remaining = ID − current + 1). The 20-byte split matches SetPlayerStat,
        // with the four unsent entries set to 0.
        if (stPlayer.eBestPosAbType != Defines.E_PLAYER_POS_AB.GK)
        {
            stPlayer.aiAbValuesBuff[4] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[5] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[6] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[7] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[8] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[9] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[10] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[11] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[12] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[13] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[14] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[15] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[16] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[17] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[18] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[19] = (int)_cIn.ReadByte();
            // 능력치(GK) : GK만 기록, 나머지는 0으로
            stPlayer.aiAbValuesBuff[20] = 0;
            stPlayer.aiAbValuesBuff[21] = 0;
            stPlayer.aiAbValuesBuff[22] = 0;
            stPlayer.aiAbValuesBuff[23] = 0;
        }
        else
        {
            stPlayer.aiAbValuesBuff[4] = (int)0;
            stPlayer.aiAbValuesBuff[5] = (int)0;
            stPlayer.aiAbValuesBuff[6] = (int)0;
            stPlayer.aiAbValuesBuff[7] = (int)0;
            stPlayer.aiAbValuesBuff[8] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[9] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[10] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[11] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[12] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[13] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[14] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[15] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[16] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[17] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[18] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[19] = (int)_cIn.ReadByte();

            // 능력치(GK) : GK만 기록, 나머지는 0으로
            stPlayer.aiAbValuesBuff[20] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[21] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[22] = (int)_cIn.ReadByte();
            stPlayer.aiAbValuesBuff[23] = (int)_cIn.ReadByte();
        }
    }

    /// <summary>
    /// 선수 position 설정
    /// </summary>
    /// <param name="afPosAbValues"></param>
    /// <param name="_cIn"></param>
    public static void SetPlayerPosition(ref int[] afPosAbValues, ref CIn _cIn)
    {
        // Array form of the position reader: 16 bytes into afPosAbValues, which needs at least 16
        // entries.
        for (int i = 0; i < 16; ++i)
        { afPosAbValues[i] = (int)_cIn.ReadByte(); }
    }

    /// <summary>
    /// 선수 stat 설정
    /// </summary>
    /// <param name="aiAb"></param>
    /// <param name="_cIn"></param>
    public static void SetPlayerStat(Defines.E_PLAYER_POS_AB eBestPosAbType, ref int[] aiAb, ref CIn _cIn)
    {
        // Reads all 24 stat bytes whatever eBestPosAbType holds, so it consumes four bytes more
        // than the STPlayer overload of SetPlayerStat; it fits only a stream that carries all 24.
        aiAb[0] = (int)_cIn.ReadByte();
        aiAb[1] = (int)_cIn.ReadByte();
        aiAb[2] = (int)_cIn.ReadByte();
        aiAb[3] = (int)_cIn.ReadByte();
        aiAb[4] = (int)_cIn.ReadByte();
        aiAb[5] = (int)_cIn.ReadByte();
        aiAb[6] = (int)_cIn.ReadByte();
        aiAb[7] = (int)_cIn.ReadByte();
        aiAb[8] = (int)_cIn.ReadByte();
        aiAb[9] = (int)_cIn.ReadByte();
        aiAb[10] = (int)_cIn.ReadByte();
        aiAb[11] = (int)_cIn.ReadByte();
        aiAb[12] = (int)_cIn.ReadByte();
        aiAb[13] = (int)_cIn.ReadByte();
        aiAb[14] = (int)_cIn.ReadByte();
        aiAb[15] = (int)_cIn.ReadByte();
        aiAb[16] = (int)_cIn.ReadByte();
        aiAb[17] = (int)_cIn.ReadByte();
        aiAb[18] = (int)_cIn.ReadByte();
        aiAb[19] = (int)_cIn.ReadByte();
        aiAb[20] = (int)_cIn.ReadByte();
        aiAb[21] = (int)_cIn.ReadByte();
        aiAb[22] = (int)_cIn.ReadByte();
        aiAb[23] = (int)_cIn.ReadByte();
    }

    /// <summary>
    /// 그래프 능력치 얻기
    /// </summary>
    /// <param name="listPlayer"></param>
    /// <returns></returns>
    public static Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, float> GetGraph(List<Defines.STPlayer> listPlayer)
    {
        // Averages base stats by category over a squad. Non-GK players fill OFF (indices 0–3), DEF
        // (4–7), PHY (8–11), TEC (12–15) and MEN (16–19); GK players fill GK (20–23). Each
        // category is the sum of four stats per player, divided by the number of contributing
        // players.
        Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, float> dicAb = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, float>();
        dicAb.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF, (float)0);
        dicAb.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC, (float)0);
        dicAb.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.GK, (float)0);
        dicAb.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF, (float)0);
        dicAb.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN, (float)0);
        dicAb.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY, (float)0);

        int iCount = 0;
        int iCountGK = 0;
        for (int i = 0; i < listPlayer.Count; i++)
        {
            if (listPlayer[i].eBestPosAbType == Defines.E_PLAYER_POS_AB.GK)
            {
                iCountGK++;
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValues[20];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValues[21];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValues[22];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValues[23];
            }
            else
            {
                iCount++;
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValues[0];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValues[1];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValues[2];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValues[3];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValues[12];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValues[13];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValues[14];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValues[15];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValues[4];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValues[5];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValues[6];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValues[7];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValues[16];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValues[17];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValues[18];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValues[19];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValues[8];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValues[9];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValues[10];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValues[11];
            }
        }

        //필드선수
        if (1 < iCount)
        {
            // Division happens only for two or more players: one player's sum already equals its
            // average, and with none the values stay 0 instead of dividing by zero. E.g. OFF sums
            // of 240 and 280 give 520 / 2 = 260.
            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] / iCount;
            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] / iCount;
            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] / iCount;
            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] / iCount;
            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] / iCount;
        }

        //GK
        if (1 < iCountGK)
        {
            // GK is averaged over GK players only, with the same rule of two or more.
            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] / iCountGK;
        }

        return dicAb;
    }

    /// <summary>
    /// 그래프 능력치 얻기
    /// </summary>
    /// <param name="listPlayer"></param>
    /// <returns></returns>
    public static Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, float> GetGraphPlus(List<Defines.STPlayer> listPlayer)
    {
        // Same category sums as GetGraph, but over enchant bonuses, with the growth-evaluation
        // values of each player added before the averaging.
        Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, float> dicAb = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, float>();
        dicAb.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF, (float)0);
        dicAb.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC, (float)0);
        dicAb.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.GK, (float)0);
        dicAb.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF, (float)0);
        dicAb.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN, (float)0);
        dicAb.Add(Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY, (float)0);

        int iCount = 0;
        int iCountGK = 0;
        for (int i = 0; i < listPlayer.Count; i++)
        {
            if (listPlayer[i].eBestPosAbType == Defines.E_PLAYER_POS_AB.GK)
            {
                iCountGK++;

                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValuesEnchant[20];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValuesEnchant[21];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValuesEnchant[22];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += listPlayer[i].aiAbValuesEnchant[23];
            }
            else
            {
                iCount++;

                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValuesEnchant[0];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValuesEnchant[1];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValuesEnchant[2];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += listPlayer[i].aiAbValuesEnchant[3];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValuesEnchant[12];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValuesEnchant[13];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValuesEnchant[14];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += listPlayer[i].aiAbValuesEnchant[15];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValuesEnchant[4];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValuesEnchant[5];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValuesEnchant[6];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += listPlayer[i].aiAbValuesEnchant[7];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValuesEnchant[16];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValuesEnchant[17];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValuesEnchant[18];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += listPlayer[i].aiAbValuesEnchant[19];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValuesEnchant[8];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValuesEnchant[9];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValuesEnchant[10];
                dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += listPlayer[i].aiAbValuesEnchant[11];
            }

            //강화에 대한 성장도 카테고리 변환
            for (int j = 0; j < 4; ++j)
            {
                // Each player's four evaluation triples add their value to the category of their
                // ability key when the value is positive; unlisted keys are ignored. A GK key on a
                // non-GK player still goes to GK, and all of it is averaged together with the
                // enchant sums. aiEvaluation needs at least 12 entries.
                int iBaseIndex = j * 3;
                int iEval = listPlayer[i].aiEvaluation[iBaseIndex + 1];
                int iEvalValue = listPlayer[i].aiEvaluation[iBaseIndex + 2];

                if (0 < iEvalValue)
                {
                    switch ((Defines.E_PLAYER_AB_TYPE)iEval)
                    {
                        case Defines.E_PLAYER_AB_TYPE.OFF_SHOOT:
                        case Defines.E_PLAYER_AB_TYPE.OFF_PASS:
                        case Defines.E_PLAYER_AB_TYPE.OFF_OFFTHEBALL:
                        case Defines.E_PLAYER_AB_TYPE.OFF_FINISH:
                            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] += iEvalValue;
                            break;
                        case Defines.E_PLAYER_AB_TYPE.DEF_TACKLE:
                        case Defines.E_PLAYER_AB_TYPE.DEF_POSITIONING:
                        case Defines.E_PLAYER_AB_TYPE.DEF_MARKING:
                        case Defines.E_PLAYER_AB_TYPE.DEF_CONCENTRATION:
                            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] += iEvalValue;
                            break;
                        case Defines.E_PLAYER_AB_TYPE.PHY_VELOCITY:
                        case Defines.E_PLAYER_AB_TYPE.PHY_AGILITY:
                        case Defines.E_PLAYER_AB_TYPE.PHY_STAMINA:
                        case Defines.E_PLAYER_AB_TYPE.PHY_STRENGTH:
                            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] += iEvalValue;
                            break;
                        case Defines.E_PLAYER_AB_TYPE.TEC_DRIBBLE:
                        case Defines.E_PLAYER_AB_TYPE.TEC_HEADING:
                        case Defines.E_PLAYER_AB_TYPE.TEC_TECHNIQUE:
                        case Defines.E_PLAYER_AB_TYPE.TEC_CROSS:
                            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] += iEvalValue;
                            break;
                        case Defines.E_PLAYER_AB_TYPE.MEN_DECISION:
                        case Defines.E_PLAYER_AB_TYPE.MEN_ANTICIPATION:
                        case Defines.E_PLAYER_AB_TYPE.MEN_DETERMINATION:
                        case Defines.E_PLAYER_AB_TYPE.MEN_LEADERSHIP:
                            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] += iEvalValue;
                            break;
                        case Defines.E_PLAYER_AB_TYPE.GK_HANDLING:
                        case Defines.E_PLAYER_AB_TYPE.GK_COMMUNICATION:
                        case Defines.E_PLAYER_AB_TYPE.GK_REFLEX:
                        case Defines.E_PLAYER_AB_TYPE.GK_GOALKICK:
                            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] += iEvalValue;
                            break;
                    }
                }
            }
        }

        //필드선수
        if (1 < iCount)
        {
            // Division rules as in GetGraph: only with two or more contributing players.
            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] / iCount;
            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] / iCount;
            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] / iCount;
            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] / iCount;
            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] / iCount;
        }

        //GK
        if (1 < iCountGK)
        {
            dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = dicAb[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] / iCountGK;
        }

        return dicAb;
    }

    /// <summary>
    /// 팀 컬러 효과 
    /// </summary>
    /// <param name="iTeamColor"></param>
    /// <returns></returns>
    public static Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> GetTeamColorEffect(int iTeamColor)
    {
        // All six categories start at 0, so callers such as SetCardFront can index any category
        // without a missing-key exception.
        Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dicEffect = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int>();
        dicEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = 0;
        dicEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = 0;
        dicEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = 0;
        dicEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = 0;
        dicEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = 0;
        dicEffect[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK] = 0;

        try
        {
            // Looks up the sheet for the team colour; a null sheet leaves every category at 0.
            var pstTeam = OcfVMInterface.TeamColorScript.Instance.scrTeamColorData.GetTeamColorDataSheet(iTeamColor);
            if (null != pstTeam)
            {
                foreach (var itr in pstTeam._dicEffect)
                {
                    // Only the six categories created above are summed; other keys in the sheet
                    // are ignored.
                    if (dicEffect.ContainsKey(itr.Key))
                        dicEffect[itr.Key] += itr.Value;
                }
            }
        }
        catch (System.Exception ex)
        {
            // Any exception is logged, and whatever was summed up to that point is returned.
            Debug2.Log(">>>> GetTeamColorEffect >> " + ex.ToString());
        }

        return dicEffect;
    }

    /// <summary>
    /// 씬 데이터 세팅
    /// </summary>
    public static void InstallSceneLua()
    {
        // Runs only while dicScenes is empty; once it has entries, nothing is reloaded.
        if (SharedData.dicScenes.Count != 0)
        { return; }

        int iSceneCount = T3Lua.GetInt("Scene_count");
        for (int i = 0; i < iSceneCount; i++)
        {
            // Lua rows are 1-based; column 1 gives the scene name key and column 0 its integer
            // value. Dictionary.Add throws if two rows share a name.
            int iSceneNo = i + 1;
            SharedData.dicScenes.Add(
                T3Lua.GetString("Scene", iSceneNo, 1),
                T3Lua.GetInt("Scene", iSceneNo, 0));
        }
    }

    /// <summary>
    /// 아이템 데이터 세팅
    /// </summary>
    public static void InstallItemList()
    {
        // Builds SharedData.listItems only while it is empty; a later call after items exist does
        // nothing.
        if (SharedData.listItems.Count == 0)
        {
            // First maps each item index to its localized strings from dicItemInfo; Add throws if
            // two entries share an index.
            Dictionary<int, STItemStringSheet> dicItemString = new Dictionary<int, STItemStringSheet>();
            foreach (var itr in StringData.dicItemInfo)
            {
                Defines.STItemInfo pstInfo = itr.Value;
                STItemStringSheet pstString = new STItemStringSheet();

                int iItemIndex = pstInfo.GetIndex();
                pstString._strItemName = pstInfo.GetName();
                pstString._strItemGroupName = pstInfo.GetGroupName();
                pstString._strItemDescription = pstInfo.GetDesc();
                pstString._strItemDescription2 = pstInfo.GetDesc1();

                dicItemString.Add(iItemIndex, pstString);
            }

            SharedData.listItems.Clear();

            {
                int iItemCount = T3Lua.GetInt("Item_count");
                // Each Lua Item row must pass four filters in turn: back type, OS market,
                // user-type list, and a non-zero item type with known strings. The numbers passed
                // to T3Lua.GetInt are column indices within the row.
                for (int i = 1; i <= iItemCount; i++)
                {
                    // 뒤로감
                    int iItemBackType = T3Lua.GetInt("Item", i, 30);
                    // Only CONDITION_NONE and CONDITION_SHOPBACK are kept; any other back type
                    // skips the row.
                    switch ((Defines.E_ITEM_BACKTYPE)iItemBackType)
                    {
                        case Defines.E_ITEM_BACKTYPE.CONDITION_NONE:
                        case Defines.E_ITEM_BACKTYPE.CONDITION_SHOPBACK:
                            break;
                        default:
                            continue;
                    }

                    // 타 마켓 아이템인지 체크
                    int iOSMarket = T3Lua.GetInt("Item", i, 32);
                    // A column-32 value of 0 means any market; any other value must equal
                    // LoginNet.GetMarket() or the row is skipped.
                    if (0 !=  iOSMarket)
                    {
                        if(iOSMarket != LoginNet.GetMarket())
                        { continue; }
                    }

                    // 마켓 체크
                    string reqMarket = T3Lua.GetString("Item", i, 31);
                    // Column 31 is a '/'-separated list of user types; the row passes when any
                    // entry is 99 or equals the stored USERTYPE. E.g. "1/3/" with USERTYPE 3
                    // passes, and the empty piece after the last slash is skipped; a non-numeric
                    // piece makes int.Parse throw FormatException.
                    string[] strMarket = reqMarket.Split(new char[] { '/' });
                    bool bCheckMarket = false;
                    // PlayerPrefs.GetInt returns 0 when USERTYPE was never stored.
                    int iMarket = PlayerPrefs.GetInt("USERTYPE");
                    for (int j = 0; j < strMarket.Count(); j++)
                    {
                        string reuMarkeString = strMarket[j];
                        if (reuMarkeString == string.Empty)
                        { continue; }

                        int iMarketCheck = int.Parse(reuMarkeString);
                        if (iMarketCheck == 99 || iMarketCheck == iMarket)
                        { bCheckMarket = true; }
                    }
                    if (false == bCheckMarket)
                    { continue; }

                    int iItemGroup = T3Lua.GetInt("Item", i, 26);
                    int iItemType = T3Lua.GetInt("Item", i, 27);
                    int iItemIndex = T3Lua.GetInt("Item", i, 0);
                    // Rows with item type 0, or whose index has no localized strings, are dropped.
                    if (0 != iItemType && dicItemString.ContainsKey(iItemIndex))
                    {
                        int iDestroyCount = T3Lua.GetInt("Item", i, 20);
                        int iItemId = iItemIndex;
                        int iUsedType = T3Lua.GetInt("Item", i, 2);
                        string strName = dicItemString[iItemIndex]._strItemName;
                        string strGroupName = dicItemString[iItemIndex]._strItemGroupName;
                        string strDesc = dicItemString[iItemIndex]._strItemDescription;
                        string strDesc1 = dicItemString[iItemIndex]._strItemDescription2;
                        int iItemGroupType = iItemGroup;
                        int iItemTypes = iItemType;
                        int iItemImageId = T3Lua.GetInt("Item", i, 4);
                        int iItemSize = T3Lua.GetInt("Item", i, 5);
                        int iOption = T3Lua.GetInt("Item", i, 6);
                        string strOption = iOption.ToString();
                        int iShopType = T3Lua.GetInt("Item", i, 1);
                        int iSalemoney = T3Lua.GetInt("Item", i, 7);
                        int iSalegold = T3Lua.GetInt("Item", i, 8);
                        int iSalesp = T3Lua.GetInt("Item", i, 9);
                        int iSaleapoint = T3Lua.GetInt("Item", i, 10);
                        int iSaleMoneyA = T3Lua.GetInt("Item", i, 21);
                        int iSaleGoldA = T3Lua.GetInt("Item", i, 22);
                        int iSaleSpA = T3Lua.GetInt("Item", i, 23);
                        // iEvent is always 0 for items built here.
                        int iEvent = 0;
                        int iSaleType = T3Lua.GetInt("Item", i, 12);
                        string strChampionship = T3Lua.GetString("Item", i, 13);
                        string strBackType = T3Lua.GetString("Item", i, 14);
                        string strBackValue = T3Lua.GetString("Item", i, 15);
                        string sznData3 = T3Lua.GetString("Item", i, 24);
                        string sznData4 = T3Lua.GetString("Item", i, 25);
                        int iLimitedday = T3Lua.GetInt("Item", i, 28);

                        string strData3 = T3Lua.GetString("Item", i, 37);
                        string strData4 = T3Lua.GetString("Item", i, 38);
                        int iAutoCurrency = T3Lua.GetInt("Item", i, 39);

                        Defines.STItems pstInfo = new Defines.STItems(
                            iDestroyCount, iItemId, iUsedType,
                            strName, strGroupName, strDesc, strDesc1,
                            iItemGroupType, iItemTypes, iItemImageId, iItemSize,
                            strOption, iShopType, iSalemoney, iSalegold, iSalesp,
                            iSaleapoint, iSaleMoneyA, iSaleGoldA, iSaleSpA, iEvent,
                            iSaleType, strChampionship, strBackType, strBackValue,
                            sznData3, sznData4, iLimitedday,
                            strData3, strData4, iAutoCurrency);
                        // Items keep the order of the Lua rows.
                        SharedData.listItems.Add(pstInfo);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Advice데이터 세팅
    /// </summary>
    public static void InstallAdviceLua()
    {
        // Loads only while listAdvice is empty; rows whose index has no advice text are dropped.
        if (SharedData.listAdvice.Count == 0)
        {
            int iAdviceCount = T3Lua.GetInt("Advice_count");
            for (int i = 1; i <= iAdviceCount; ++i)
            {
                int iIndex = T3Lua.GetInt("Advice", i, 0);
                int iNation = T3Lua.GetInt("Advice", i, 1);
                int iGrade = T3Lua.GetInt("Advice", i, 2);
                string strImage = T3Lua.GetString("Advice", i, 3);

                if (StringData.dicAdviceText.ContainsKey(iIndex))
                {
                    Defines.STAdviceText stText = StringData.dicAdviceText[iIndex];
                    SharedData.listAdvice.Add(new Defines.STAdvice(
                        iIndex, iNation, iGrade, strImage, stText.GetAdviceDescription()));
                }

            }

            // Sorted ascending by _iGrade; List.Sort is not stable, so advice entries with equal
            // grades may change their relative order.
            SharedData.listAdvice.Sort(delegate(Defines.STAdvice a, Defines.STAdvice b)
            {
                return a._iGrade > b._iGrade ? 1 : (a._iGrade < b._iGrade ? -1 : 0);
            });
        }
    }

    /// <summary>
    /// AssetBundle 설치(인게임)
    /// </summary>
    public static void InstallAssetBundle()
    {
        // One step of the in-game bundle chain: the counter selects a stage, its coroutine is
        // started, and the counter is incremented before any callback, since each coroutine yields
        // at least once first. The order is GIRL, EVENT, ATLAS once per atlas name, then TUTORIAL;
        // the call after TUTORIAL starts nothing and runs MemoryUtil.GC.
        switch (_iAssetBundleType)
        {
            case (int)E_BUNDLE.GIRL:
               SRoot._this.StartCoroutine(InstallAssetBundleGirl());
                break;
            case (int)E_BUNDLE.EVENT:
                SRoot._this.StartCoroutine(InstallAssetBundleEvent());
                break;
            case (int)E_BUNDLE.ATLAS:
                SRoot._this.StartCoroutine(InstallAssetBundleAtlas());
                break;
            case (int)E_BUNDLE.TUTORIAL:
                SRoot._this.StartCoroutine(InstallAssetBundleTutorialImage());
                break;
        }

        // Values past TUTORIAL start no coroutine, so nothing calls back and the chain ends after
        // this collection; this class never sets the counter back to GIRL.
        if (_iAssetBundleType > (int)E_BUNDLE.TUTORIAL)
        { MemoryUtil.GC(); }

        _iAssetBundleType++;
    }

    /// <summary>
    /// AssetBundle 설치(경기 후)
    /// </summary>
    public static void AfterMatchInstallAssetBundle()
    {
        // Dispatches only GIRL, EVENT and ATLAS, but the coroutines it starts call
        // InstallAssetBundle when they finish, so the following stages, TUTORIAL included, run
        // through InstallAssetBundle's switch.
        switch (_iAssetBundleType)
        {
            case (int)E_BUNDLE.GIRL:
                SRoot._this.StartCoroutine(InstallAssetBundleGirl());
                break;
            case (int)E_BUNDLE.EVENT:
                SRoot._this.StartCoroutine(InstallAssetBundleEvent());
                break;
            case (int)E_BUNDLE.ATLAS:
                SRoot._this.StartCoroutine(InstallAssetBundleAtlas());
                break;
        }

        if (_iAssetBundleType > (int)E_BUNDLE.ATLAS)
        { MemoryUtil.GC(); }

        _iAssetBundleType++;
    }

    /// <summary>
    /// AssetBundle 설치( 재화보상 티켓 연동버전 : 유니폼 로드 및 데이터 로드)
    /// </summary>
    public static void InstallAssetBundle2()
    {
        // Second chain: UNIFORM, then DATA3D, then a GC call with no further stage; both
        // coroutines call back into InstallAssetBundle2.
        switch (_iAssetBundleType2)
        {
            case (int)E_BUNDLE2.UNIFORM:
                SRoot._this.StartCoroutine(InstallAssetBundleUniform());
                break;
            case (int)E_BUNDLE2.DATA3D:
                SRoot._this.StartCoroutine(InstallAssetBundleData3D());
                break;
        }

        if (_iAssetBundleType2 > (int)E_BUNDLE2.DATA3D)
        { MemoryUtil.GC(); }

        _iAssetBundleType2++;
    }

    /// <summary>
    /// AssetBundle 인게임 씬에서 사용할 AssetBundle 로드함(Atlas)
    /// </summary>
    /// <returns></returns>
    public static IEnumerator InstallAssetBundleAtlas()
    {
        // All atlases are done: the cursor is reset, the atlas manager is told loading has ended,
        // and InstallAssetBundle is called. Its counter is already past ATLAS, so the chain moves
        // on to the next stage.
        if (iLoadAtlas >= astrAtlasName.Length)
        {
            yield return null;
            iLoadAtlas = 0;
            if (MonoSingleton<AtlasTextureManager>.Instance.b_Activate)
            {
                MonoSingleton<AtlasTextureManager>.Instance.EndAtalsLoad();
            }
            InstallAssetBundle();
            yield break;
        }

        if (null == SharedData._dicwwwAtals)
        { SharedData._dicwwwAtals = new Dictionary<string, WWW>(); }

        // Each pass loads the next name from persistentDataPath as name.platform.unity3d; the WWW
        // is stored only when that name is not already in the shared dictionary.
        string strName = astrAtlasName[iLoadAtlas];
        WWW wAtlas = new WWW(string.Format("file:///{0}/{1}" + @"." + "{2}" + @".unity3d", Application.persistentDataPath, strName, AMisc.GetPlatformName()));
        if (!SharedData._dicwwwAtals.ContainsKey(strName))
        { SharedData._dicwwwAtals.Add(strName, wAtlas); }
        // The cursor moves before the wait, so the next pass picks the following name.
        iLoadAtlas++;

        while (false == (SharedData._dicwwwAtals[strName].isDone))
        { yield return null; }

        // The texture is registered only while the atlas manager is active; the asset inside the
        // bundle has the same name as the bundle file.
        if (MonoSingleton<AtlasTextureManager>.Instance.b_Activate)
        {
            MonoSingleton<AtlasTextureManager>.Instance.AddAtlas(strName, (Texture2D)wAtlas.assetBundle.Load(strName));
        }

        // Sets the counter back to ATLAS, so the next InstallAssetBundle call starts this
        // coroutine again for the following atlas instead of moving on.
        _iAssetBundleType = (int)E_BUNDLE.ATLAS;
        yield return null;
        InstallAssetBundle();
    }

    /// <summary>
    /// AssetBundle 인게임 씬에서 사용할 AssetBundle 로드함(TutorialImage)
    /// </summary>
    /// <returns></returns>
    public static IEnumerator InstallAssetBundleTutorialImage()
    {
        // The bundle is opened once and kept in SharedData, so a later chain goes straight to the
        // callback; UnloadTutorialBundle nulls the field so the bundle can be loaded again.
        if (null == SharedData.wwwTutorialImage)
        {
            SharedData.wwwTutorialImage = new WWW(string.Format(
            "file:///{0}/Tutorial" + @"." + "{1}" + @".unity3d", Application.persistentDataPath, AMisc.GetPlatformName()));
            while (false == (SharedData.wwwTutorialImage.isDone))
            { yield return null; }
        }

        // Yields a frame before chaining, so the caller has finished incrementing the stage
        // counter.
        yield return null;
        InstallAssetBundle();
    }

    /// <summary>
    /// AssetBundle 인게임 씬에서 사용할 AssetBundle 로드함(Event)
    /// </summary>
    /// <returns></returns>
    public static IEnumerator InstallAssetBundleEvent()
    {
        // The event bundle is loaded once into SharedData and then reused; the chain continues
        // even if it is already present.
        if (null == SharedData.wwwAssetEvent)
        {
            SharedData.wwwAssetEvent = new WWW(string.Format(
            "file:///{0}/event" + @"." + "{1}" + @".unity3d", Application.persistentDataPath, AMisc.GetPlatformName()));
            while (false == (SharedData.wwwAssetEvent.isDone))
            { yield return null; }
        }

        yield return null;
        InstallAssetBundle();
    }

    /// <summary>
    /// AssetBundle 인게임 씬에서 사용할 AssetBundle 로드함(Girl)
    /// </summary>
    /// <returns></returns>
    public static IEnumerator InstallAssetBundleGirl()
    {
        // The girl bundle follows the same load-once rule, with the file name
        // girl.platform.unity3d.
        if (null == SharedData.wwwAssetGirl)
        {
            SharedData.wwwAssetGirl = new WWW(string.Format(
            "file:///{0}/girl" + @"." + "{1}" + @".unity3d", Application.persistentDataPath, AMisc.GetPlatformName()));
            while (false == (SharedData.wwwAssetGirl.isDone))
            { yield return null; }
        }

        yield return null;
        InstallAssetBundle();
    }

    /// <summary>
    /// AssetBundle 인게임 씬에서 사용할 AssetBundle 로드함(Uniform)
    /// </summary>
    /// <returns></returns>
    public static IEnumerator InstallAssetBundleUniform()
    {
        // The uniform bundle is loaded once; afterwards the chain continues through
        // InstallAssetBundle2, not InstallAssetBundle.
        if (null == SharedData.wwwAssetUniform)
        {
            SharedData.wwwAssetUniform = new WWW(string.Format(
            "file:///{0}/uniform" + @"." + "{1}" + @".unity3d", Application.persistentDataPath, AMisc.GetPlatformName()));
            while (false == (SharedData.wwwAssetUniform.isDone))
            { yield return null; }
        }

        yield return null;
        InstallAssetBundle2();
    }

    /// <summary>
    /// AssetBundle 인게임 씬에서 사용할 AssetBundle 로드함(Data3D)
    /// </summary>
    /// <returns></returns>
    public static IEnumerator InstallAssetBundleData3D()
    {
        // The data3d bundle is loaded once; ReadHighPolygonPlayerTable and ReadOriginIDTable read
        // their tables from it and return early while it is null.
        if (null == SharedData.wwwAssetData3D)
        {
            string strURL = string.Format(
            "file:///{0}/data3d" + @"." + "{1}" + @".unity3d", Application.persistentDataPath, AMisc.GetPlatformName());
            SharedData.wwwAssetData3D = new WWW(strURL);
            while (false == (SharedData.wwwAssetData3D.isDone))
            { yield return null; }
        }

        yield return null;
        InstallAssetBundle2();
    }

    /// <summary>
    /// 유니폼 데이터 세팅
    /// </summary>
    public static void InstallUniformList()
    {
        // Loads only while dicUniformInfo is empty; columns are addressed by E_UNIFORM_ATTR
        // values, and Add throws on a repeated index.
        if (SharedData.dicUniformInfo.Count == 0)
        {
            int iUniformCount = T3Lua.GetInt("Uniform_count");
            for (int i = 1; i <= iUniformCount; ++i)
            {
                int iIndex = T3Lua.GetInt("Uniform", i, (int)Defines.E_UNIFORM_ATTR.INDEX);
                Defines.STUniformInfo stInfo = new Defines.STUniformInfo(
                    iIndex,
                    T3Lua.GetInt("Uniform", i, (int)Defines.E_UNIFORM_ATTR.ITEMTYPE),
                    T3Lua.GetInt("Uniform", i, (int)Defines.E_UNIFORM_ATTR.UNIFORMHP),
                    T3Lua.GetInt("Uniform", i, (int)Defines.E_UNIFORM_ATTR.UNIFORMAP),
                    T3Lua.GetInt("Uniform", i, (int)Defines.E_UNIFORM_ATTR.ITEMIMAGEID));
                SharedData.dicUniformInfo.Add(iIndex, stInfo);
            }
        }
    }

    /// <summary>
    /// 서수 붙일 문자열 얻기
    /// </summary>
    /// <param name="iNumber"></param>
    /// <returns></returns>
    public static string GetOrdinal(int iNumber)
    {
        // The ordinal format, game text 605, is cached after the first successful lookup; while it
        // is missing, each call looks it up again and returns the plain number.
        if (null == _strOrdinal && StringData.dicGameText.ContainsKey(605))
        { _strOrdinal = StringData.dicGameText[605].GetDesc(); }

        if (null != _strOrdinal)
        {
            // The cached text is a string.Format pattern that receives the number as {0}.
            return string.Format(_strOrdinal, iNumber);
        }
        else
        {
            return string.Format("{0}", iNumber);
        }
    }

    /// <summary>
    /// 해당 게임타입 이름
    /// </summary>
    /// <param name="eGameType"></param>
    /// <returns></returns>
    public static string GetLeagueName(Defines.E_GAMESTYPE eGameType)
    {
        // The Lua GAMETYPE entry at the enum's value gives a game-text key, which StringData turns
        // into the displayed name.
        return StringData.GetStringFromGameText(T3Lua.GetString("GAMETYPE", (int)eGameType));
    }

    /// <summary>
    /// 해당 게임타입 이름(게임 레벨)
    /// </summary>
    /// <param name="eGameType"></param>
    /// <param name="iGameLevel"></param>
    /// <returns></returns>
    public static string GetLeagueName(
        Defines.E_GAMESTYPE eGameType, int iGameLevel)
    {
        switch (eGameType)
        {
            case Defines.E_GAMESTYPE.AMALG:
            case Defines.E_GAMESTYPE.PROLG:
                // AMALG and PROLG use the format from text 606, cached in _strLeagueName, which
                // Init clears; it receives the type name as {0} and the level as {1}, and falls
                // back to "name level".
                if (null == _strLeagueName && StringData.dicGameText.ContainsKey(606))
                { _strLeagueName = StringData.dicGameText[606].GetDesc(); }

                if (null != _strLeagueName)
                {
                    return string.Format(_strLeagueName,
                        GetLeagueName(eGameType), iGameLevel);
                }
                else
                {
                    return string.Format("{0} {1}",
                        GetLeagueName(eGameType), iGameLevel);
                }

            case Defines.E_GAMESTYPE.DAILYRANKING:
                // DAILYRANKING: a positive level maps the WOOD, BRONZE and SILVER classes to texts
                // 5055–5057, any other positive level returns an empty string, and level 0 or
                // below returns the plain type name.
                if (0 < iGameLevel)
                {
	
                    string strText = string.Empty;
					switch(iGameLevel)
					{
						case (int)Defines.E_DAILYRAKING_CLASS.CLASS_WOOD:
							strText = AMiscGame.GetGameText(5055);
							break;
						case (int)Defines.E_DAILYRAKING_CLASS.CLASS_BRONZE:
							strText = AMiscGame.GetGameText(5056);
							break;
						case (int)Defines.E_DAILYRAKING_CLASS.CLASS_SILVER:
							strText = AMiscGame.GetGameText(5057);
							break;
					}
                    return strText;
                }
                else
                {
                    return GetLeagueName(eGameType);
                }
            default:
                return GetLeagueName(eGameType);
        }
    }

    /// <summary>
    /// 리그 타입 명칭 할당
    /// </summary>
    /// <param name="strObj"></param>
    /// <param name="iGameType"></param>
    /// <param name="iGameLevel"></param>
    public static void SetLeagueName(string strObj, Defines.E_GAMESTYPE iGameType, int iGameLevel)
    {
        // Writes the same text GetLeagueName builds into the named text object.
        AMisc.SetTextDynamic(strObj, GetLeagueName(iGameType, iGameLevel));
    }

    /// <summary>
    /// 버튼 로컬라이징
    /// </summary>
    /// <param name="go"></param>
    public static void LocalizeBtn(GameObject go, string str, string str_n, string str_p)
    {
        T3BaseButton btn = go.GetComponent<T3BaseButton>();
        // Image names are the base string joined with the normal and the pressed suffix; the third
        // image argument is passed as an empty string.
        btn.SetImage(str + str_n, str + str_p, string.Empty);
    }

    /// <summary>
    /// 아이템 정보 설정
    /// </summary>
    /// <param name="str"></param>
    /// <param name="stItem"></param>
    public static void SetItem(string str, Defines.STItems stItem, float fScale = 1.0f)
    {
        // Fills a shop slot from stItem, or blanks every part of it when stItem is null. Child
        // objects are found by "slot/Child" paths, and the item branch returns early when the slot
        // itself does not exist.
        if (null != stItem)
        {
            GameObject goSlot = GameObject.Find(str);
            if (null == goSlot) { return; }
            goSlot.transform.localScale = new Vector3(fScale, fScale, 1.0f);

            // Item type 33 shows an emblem from _iItemParam1, type 34 shows two uniform images,
            // type 22 adds a season label, and any other type shows its item image; the parts a
            // type does not use are blanked.
            if (33 == stItem._iItemType)
            {
                AMisc.SetImage(goSlot, "Images/ClubInfo/clubinfo_shop_bg3", false);
                AMisc.SetImageByWeb(GameObject.Find(string.Format("{0}/Emblem", str)),
                    string.Format("emb{0}", stItem._iItemParam1), "Emblem");
                AMisc.SetImage(string.Format("{0}/Uniform1", str), _texTrans, false);
                AMisc.SetImage(string.Format("{0}/Uniform2", str), _texTrans, false);

                AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), string.Format("{0}", stItem._strItemName), Color.white);
            }
            else if (34 == stItem._iItemType)
            {
                // Uniform images come from the iUniformHP and iUniformAP of the uniform entry
                // named by _iItemParam1; an unknown entry blanks both.
                if (SharedData.dicUniformInfo.ContainsKey(stItem._iItemParam1))
                {
                    Defines.STUniformInfo stUniformInfo = SharedData.dicUniformInfo[stItem._iItemParam1];
                    AMisc.SetImageByWeb(GameObject.Find(string.Format("{0}/Uniform1", str)),
                        string.Format("uni{0}", stUniformInfo.iUniformHP), "uniform");
                    AMisc.SetImageByWeb(GameObject.Find(string.Format("{0}/Uniform2", str)),
                        string.Format("uni{0}", stUniformInfo.iUniformAP), "uniform");
                }
                else
                {
                    AMisc.SetImage(string.Format("{0}/Uniform1", str), _texTrans, false);
                    AMisc.SetImage(string.Format("{0}/Uniform2", str), _texTrans, false);
                }

                AMisc.SetImage(goSlot, "Images/ClubInfo/clubinfo_shop_bg3", false);
                AMisc.SetImage(string.Format("{0}/Emblem", str), _texTrans, false);
                AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), string.Format("{0}", stItem._strItemName), Color.white);
            }
            else if (22 == stItem._iItemType)
            {
                AMisc.SetImageByWeb(goSlot, string.Format("item{0}", stItem._iResImageID), "item");
                AMisc.SetImage(string.Format("{0}/Emblem", str), _texTrans, false);
                AMisc.SetImage(string.Format("{0}/Uniform1", str), _texTrans, false);
                AMisc.SetImage(string.Format("{0}/Uniform2", str), _texTrans, false);

                AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), string.Format("{0}", stItem._strItemName), Color.white);
                // The season label is _iItemParam1 followed by game text 549.
                AMisc.SetTextDynamic(string.Format("{0}/dfontItemSeason", str), string.Format("{0}" + StringData.GetStringFromGameText(549), stItem._iItemParam1));
            }
            else
            {
                AMisc.SetImageByWeb(goSlot, string.Format("item{0}", stItem._iResImageID), "item");
                AMisc.SetImage(string.Format("{0}/Emblem", str), _texTrans, false);
                AMisc.SetImage(string.Format("{0}/Uniform1", str), _texTrans, false);
                AMisc.SetImage(string.Format("{0}/Uniform2", str), _texTrans, false);

                AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), string.Format("{0}", stItem._strItemName), Color.white);
            }

            // Count and currency icons are blanked first; the shop-section branches below set them
            // again where they apply.
            AMisc.SetImage(string.Format("{0}/Count", str), _texTrans, false);
            AMisc.SetImage(string.Format("{0}/Gold", str), _texTrans, false);

            // Each shop section moves the currency icon and the price text to its own fixed local
            // positions and picks the icon by currency type; an unknown currency type leaves the
            // icon blank.
            switch (stItem._iShopIndex)
            {
                case (int)Defines.SHOP_ITEM_TYPE.DAYITEM:
                    // For these item IDs in the daily section the name text is cleared.
                    if (91042 == stItem._iItemID || 91043 == stItem._iItemID
                        || 91044 == stItem._iItemID || 91045 == stItem._iItemID
                        || 91047 == stItem._iItemID || 91048 == stItem._iItemID)
                    {
                        AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), string.Empty);
                    }

                    GameObject goGoldIcon = GameObject.Find(string.Format("{0}/Gold", str));
                    if (null != goGoldIcon)
                    { goGoldIcon.transform.localPosition = new Vector3(-72, -105, goGoldIcon.transform.localPosition.z); }
                    GameObject goGold = GameObject.Find(string.Format("{0}/dfontGold", str));
                    if (null != goGold)
                    {
                        goGold.transform.localPosition = new Vector3(82, -108, goGold.transform.localPosition.z);
                        switch (stItem._iCurrencyType)
                        {
                            case (int)Defines.E_BADGE_CURRENCY.FP:
                                AMisc.SetImage(goGoldIcon, StringData.FpBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.DP:
                                AMisc.SetImage(goGoldIcon, StringData.DpBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.GB:
                                AMisc.SetImage(goGoldIcon, StringData.GbBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.SP:
                                AMisc.SetImage(goGoldIcon, StringData.SpBottomImgPath, false);
                                break;
                        }

                        // The daily section shows the currency mark and value as given. The other
                        // sections parse the value as float and format it with thousands
                        // separators, e.g. "12000" gives 12,000, so a non-numeric value throws
                        // FormatException there.
                        string strText = stItem._strCurrencyMark + stItem._strCurrencyValue;
                        AMisc.SetTextDynamic(goGold, strText);
                    }
                    break;
                case (int)Defines.SHOP_ITEM_TYPE.PAGEITEM:
                    GameObject goGoldIcon2 = GameObject.Find(string.Format("{0}/Gold", str));
                    if (null != goGoldIcon2)
                    { goGoldIcon2.transform.localPosition = new Vector3(-72, -105, goGoldIcon2.transform.localPosition.z); }
                    GameObject goGold2 = GameObject.Find(string.Format("{0}/dfontGold", str));
                    if (null != goGold2)
                    {
                        goGold2.transform.localPosition = new Vector3(82, -108, goGold2.transform.localPosition.z);

                        switch (stItem._iCurrencyType)
                        {
                            case (int)Defines.E_BADGE_CURRENCY.FP:
                                AMisc.SetImage(goGoldIcon2, StringData.FpBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.DP:
                                AMisc.SetImage(goGoldIcon2, StringData.DpBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.GB:
                                AMisc.SetImage(goGoldIcon2, StringData.GbBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.SP:
                                AMisc.SetImage(goGoldIcon2, StringData.SpBottomImgPath, false);
                                break;
                        }

                        AMisc.SetTextDynamic(goGold2, float.Parse(stItem._strCurrencyValue).ToString("n0"));
                    }
                    break;
                case (int)Defines.SHOP_ITEM_TYPE.SLOTITEM:
                    GameObject goGoldIcon3 = GameObject.Find(string.Format("{0}/Gold", str));
                    if (null != goGoldIcon3)
                    { goGoldIcon3.transform.localPosition = new Vector3(-65, -98, goGoldIcon3.transform.localPosition.z); }
                    GameObject goGold3 = GameObject.Find(string.Format("{0}/dfontGold", str));
                    if (null != goGold3)
                    {
                        goGold3.transform.localPosition = new Vector3(75, -101, goGold3.transform.localPosition.z);

                        switch (stItem._iCurrencyType)
                        {
                            case (int)Defines.E_BADGE_CURRENCY.FP:
                                AMisc.SetImage(goGoldIcon3, StringData.FpBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.DP:
                                AMisc.SetImage(goGoldIcon3, StringData.DpBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.GB:
                                AMisc.SetImage(goGoldIcon3, StringData.GbBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.SP:
                                AMisc.SetImage(goGoldIcon3, StringData.SpBottomImgPath, false);
                                break;
                        }

                        AMisc.SetTextDynamic(goGold3, float.Parse(stItem._strCurrencyValue).ToString("n0"));
                    }
                    GameObject goCount3 = GameObject.Find(string.Format("{0}/Count", str));
                    if (null != goCount3)
                    {
                        goCount3.transform.localPosition = new Vector3(goCount3.transform.localPosition.x, 15, goCount3.transform.localPosition.z);

                        // Slot items show a count badge only for counts 1, 5, 10 and 20; for other
                        // counts the Count object is still moved but stays blank.
                        if (stItem._iItemCount == 1 || stItem._iItemCount == 5 || stItem._iItemCount == 10 || stItem._iItemCount == 20)
                        {
                            AMisc.SetImage(goCount3,
                                string.Format("Images/Shop/shop_item_x{0}", stItem._iItemCount), false);
                        }
                    }
                    break;
                case (int)Defines.SHOP_ITEM_TYPE.SPITEM:
                case (int)Defines.SHOP_ITEM_TYPE.CHPITEM:
                    GameObject goGoldIcon4 = GameObject.Find(string.Format("{0}/Gold", str));
                    if (null != goGoldIcon4)
                    { goGoldIcon4.transform.localPosition = new Vector3(-72, -105, goGoldIcon4.transform.localPosition.z); }
                    GameObject goGold4 = GameObject.Find(string.Format("{0}/dfontGold", str));
                    if (null != goGold4)
                    {
                        switch (stItem._iCurrencyType)
                        {
                            case (int)Defines.E_BADGE_CURRENCY.FP:
                                AMisc.SetImage(goGoldIcon4, StringData.FpBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.DP:
                                AMisc.SetImage(goGoldIcon4, StringData.DpBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.GB:
                                AMisc.SetImage(goGoldIcon4, StringData.GbBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.SP:
                                AMisc.SetImage(goGoldIcon4, StringData.SpBottomImgPath, false);
                                break;
                        }
                        goGold4.transform.localPosition = new Vector3(82, -108, goGold4.transform.localPosition.z);
                        AMisc.SetTextDynamic(goGold4, float.Parse(stItem._strCurrencyValue).ToString("n0"));
                    }

                    //전술부터 변경
                    if (21 == stItem._iItemType || 23 == stItem._iItemType
                        || 24 == stItem._iItemType || 25 == stItem._iItemType
                        || 26 == stItem._iItemType)
                    {
                        // Types 21 and 23–26 show an x-count badge for the listed counts; type 37
                        // instead shows a p-badge from _iItemParam1 when that is 10 or 20.
                        GameObject goCount5 = GameObject.Find(string.Format("{0}/Count", str));
                        if (null != goCount5)
                        {
                            goCount5.transform.localPosition = new Vector3(goCount5.transform.localPosition.x, -30, goCount5.transform.localPosition.z);

                            switch (stItem._iItemCount)
                            {
                                case 1:
                                case 3:
                                case 5:
                                case 7:
                                case 10:
                                case 14:
                                case 20:
                                case 30:
                                    AMisc.SetImage(goCount5, string.Format("Images/Shop/shop_item_x{0}", stItem._iItemCount), false);
                                    break;
                            }
                        }
                    }
                    else if (stItem._iItemType == 37)
                    {
                        GameObject goCount5 = GameObject.Find(string.Format("{0}/Count", str));
                        if (null != goCount5)
                        {
                            goCount5.transform.localPosition = new Vector3(goCount5.transform.localPosition.x, -30, goCount5.transform.localPosition.z);

                            switch (stItem._iItemParam1)
                            {
                                case 10:
                                case 20:
                                    AMisc.SetImage(goCount5, string.Format("Images/Shop/shop_item_p{0}", stItem._iItemParam1), false);
                                    break;
                            }
                        }
                    }
                    break;
                case (int)Defines.SHOP_ITEM_TYPE.PREMIUMITEM:
                    GameObject goGoldIcon5 = GameObject.Find(string.Format("{0}/Gold", str));
                    if (null != goGoldIcon5)
                    { goGoldIcon5.transform.localPosition = new Vector3(-72, -105, goGoldIcon5.transform.localPosition.z); }
                    GameObject goGold5 = GameObject.Find(string.Format("{0}/dfontGold", str));
                    if (null != goGold5)
                    {
                        switch (stItem._iCurrencyType)
                        {
                            case (int)Defines.E_BADGE_CURRENCY.FP:
                                AMisc.SetImage(goGoldIcon5, StringData.FpBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.DP:
                                AMisc.SetImage(goGoldIcon5, StringData.DpBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.GB:
                                AMisc.SetImage(goGoldIcon5, StringData.GbBottomImgPath, false);
                                break;
                            case (int)Defines.E_BADGE_CURRENCY.SP:
                                AMisc.SetImage(goGoldIcon5, StringData.SpBottomImgPath, false);
                                break;
                        }

                        goGold5.transform.localPosition = new Vector3(82, -108, goGold5.transform.localPosition.z);
                        AMisc.SetTextDynamic(goGold5, float.Parse(stItem._strCurrencyValue).ToString("n0"));
                    }

                    // Type 93 shows a count badge only for counts 1, 5 and 10.
                    if (93 == stItem._iItemType)//돈증가액.
                    {
                        GameObject goCount5 = GameObject.Find(string.Format("{0}/Count", str));
                        if (null != goCount5)
                        {
                            goCount5.transform.localPosition = new Vector3(goCount5.transform.localPosition.x, -20, goCount5.transform.localPosition.z);

                            if (stItem._iItemCount == 1 || stItem._iItemCount == 5 || stItem._iItemCount == 10)
                            {
                                AMisc.SetImage(goCount5,
                                    string.Format("Images/Shop/shop_item_x{0}", stItem._iItemCount), false);
                            }
                        }
                    }
                    break;
                case (int)Defines.SHOP_ITEM_TYPE.TICKET:
                    // Type 11 clears the name. Types from PROMOTIONSTATUS_TYPE_20 up to but not
                    // including PROMOTIONSTATUS_TYPE_30 show it scaled 1.1 × 1.3, and the rest at
                    // 1.75; both are moved to y = -95.
                    if (11 == stItem._iItemType)//라이센스
                    { AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), string.Empty); }
                    else if (Defines.Define.PROMOTIONSTATUS_TYPE_20 <= stItem._iItemType &&
                        stItem._iItemType < Defines.Define.PROMOTIONSTATUS_TYPE_30)
                    {
                        GameObject goTextPromotionStatus = GameObject.Find(string.Format("{0}/dfontItemName", str));
                        AMisc.SetTextDynamic(goTextPromotionStatus, stItem._strItemName, Color.white);
                        goTextPromotionStatus.transform.localScale = new Vector3(1.1f, 1.3f, 1);
                        goTextPromotionStatus.transform.localPosition = new Vector3(goTextPromotionStatus.transform.localPosition.x, -95, goTextPromotionStatus.transform.localPosition.z);
                    }
                    else
                    {
                        GameObject goTextPromotionStatus = GameObject.Find(string.Format("{0}/dfontItemName", str));
                        if (null != goTextPromotionStatus)
                        {
                            AMisc.SetTextDynamic(goTextPromotionStatus, stItem._strItemName, Color.white);
                            goTextPromotionStatus.transform.localScale = new Vector3(1.75f, 1.75f, 1);
                            goTextPromotionStatus.transform.localPosition = new Vector3(goTextPromotionStatus.transform.localPosition.x, -95, goTextPromotionStatus.transform.localPosition.z);
                        }
                    }
                    break;
                default:
                    // Any other shop section shows no item name text.
                    AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), string.Empty);
                    break;
            }

            // 이벤트
            GameObject goEcent = GameObject.Find(string.Format("{0}/Event", str));
            if (null != goEcent)
            {
                exSprite sprEvent = goEcent.GetComponent<exSprite>();
                // A positive _iSaleType selects the event badge shop_itemevent followed by that
                // number; 0 or below blanks it.
                if (0 < stItem._iSaleType)
                {
                    AMisc.SetImage(sprEvent, string.Format("Images/Shop/shop_itemevent{0}", stItem._iSaleType), false);
                }
                else
                {
                    AMisc.SetImage(sprEvent, _texTrans, false);
                }
            }
        }
        else
        {
            // Null item: the slot is kept at the requested scale and every image and text part is
            // blanked, the event badge included.
            GameObject goSlot = GameObject.Find(str);
            goSlot.transform.localScale = new Vector3(fScale, fScale, 1.0f);
            AMisc.SetImage(goSlot, _texTrans, false);
            AMisc.SetImage(string.Format("{0}/Count", str), _texTrans, false);
            AMisc.SetImage(string.Format("{0}/Emblem", str), _texTrans, false);
            AMisc.SetImage(string.Format("{0}/Uniform1", str), _texTrans, false);
            AMisc.SetImage(string.Format("{0}/Uniform2", str), _texTrans, false);
            AMisc.SetImage(string.Format("{0}/Gold", str), _texTrans, false);
            AMisc.SetTextDynamic(string.Format("{0}/dfontGold", str), string.Empty);
            AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), string.Empty);
            // 이벤트
            GameObject goEcent = GameObject.Find(string.Format("{0}/Event", str));
            if (null != goEcent)
            {
                exSprite sprEvent = goEcent.GetComponent<exSprite>();
                AMisc.SetImage(sprEvent, _texTrans, false);
            }
        }
    }

    /// <summary>
    /// 아이템 정보 설정2(EventPopUp)
    /// </summary>
    /// <param name="str"></param>
    /// <param name="stItem"></param>
    public static void SetItem2(string str, Defines.STItems stItem, float fScale = 1.0f)
    {
        if (null != stItem)
        {
            // Event pop-up form: only the icon and the name are set, and a missing slot ends the
            // call.
            GameObject goSlot = GameObject.Find(str);
            if (null == goSlot) { return; }
            goSlot.transform.localScale = new Vector3(fScale, fScale, 1.0f);

            AMisc.SetImageByWeb(GameObject.Find(string.Format("{0}/ItemIcon", str)),
                    string.Format("item{0}", stItem._iResImageID), "item");
            AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), string.Format("{0}", stItem._strItemName));
        }
        else
        {
            // Null item blanks the same parts as SetItem's null branch.
            GameObject goSlot = GameObject.Find(str);
            goSlot.transform.localScale = new Vector3(fScale, fScale, 1.0f);
            AMisc.SetImage(goSlot, _texTrans, false);
            AMisc.SetImage(string.Format("{0}/Count", str), _texTrans, false);
            AMisc.SetImage(string.Format("{0}/Emblem", str), _texTrans, false);
            AMisc.SetImage(string.Format("{0}/Uniform1", str), _texTrans, false);
            AMisc.SetImage(string.Format("{0}/Uniform2", str), _texTrans, false);
            AMisc.SetImage(string.Format("{0}/Gold", str), _texTrans, false);
            AMisc.SetTextDynamic(string.Format("{0}/dfontGold", str), string.Empty);
            AMisc.SetTextDynamic(string.Format("{0}/dfontItemName", str), string.Empty);
            // 이벤트
            GameObject goEcent = GameObject.Find(string.Format("{0}/Event", str));
            if (null != goEcent)
            {
                exSprite sprEvent = goEcent.GetComponent<exSprite>();
                AMisc.SetImage(sprEvent, _texTrans, false);
            }
        }
    }

    /// <summary>
    /// 게임 텍스트 설정
    /// </summary>
    /// <param name="font"></param>
    /// <param name="iIndex"></param>
    public static void SetGameText(T3DynamicFont font, int iIndex)
    {
        // A null font does nothing. A missing key shows "sc" plus the index, and a null dictionary
        // shows "sn" plus the index, so a gap in the text data is visible on screen instead of an
        // empty label.
        if (null != font)
        {
            if (null != StringData.dicGameText)
            {
                if (StringData.dicGameText.ContainsKey(iIndex))
                { AMisc.SetTextDynamic(font, StringData.dicGameText[iIndex].GetDesc()); }
                else
                { AMisc.SetTextDynamic(font, string.Format("sc{0}", iIndex)); }
            }
            else
            {
                AMisc.SetTextDynamic(font, string.Format("sn{0}", iIndex));
            }
        }
    }

    /// <summary>
    /// 게임 텍스트 설정
    /// </summary>
    /// <param name="font"></param>
    /// <param name="iIndex"></param>
    public static void SetGameText(T3DynamicFont font, int iIndex, Color color)
    {
        // Same lookup and fallbacks as the overload above, with the colour passed on to every
        // call.
        if (null != font)
        {
            if (null != StringData.dicGameText)
            {
                if (StringData.dicGameText.ContainsKey(iIndex))
                { AMisc.SetTextDynamic(font, StringData.dicGameText[iIndex].GetDesc(), color); }
                else
                { AMisc.SetTextDynamic(font, string.Format("sc{0}", iIndex), color); }
            }
            else
            {
                AMisc.SetTextDynamic(font, string.Format("sn{0}", iIndex), color);
            }
        }
    }

    public static string GetGameText(int iIndex)
    {
        // Returns "gn" plus the index when the key is missing, e.g. "gn5042".
        if (StringData.dicGameText.ContainsKey(iIndex))
        { return StringData.dicGameText[iIndex].GetDesc(); }
        else
        { return string.Format("gn{0}", iIndex); }
    }


    /// <summary>
    /// 하이폴리곤 선수 리스트 
    /// </summary>
    public static void ReadHighPolygonPlayerTable()
    {
        // Needs the data3d bundle; returns at once while it is missing, and also when the list
        // already has entries, so the table is read at most once.
        if (null == SharedData.wwwAssetData3D) { return; }

        Debug2.Log("ReadHighPolygonPlayerTable");

        if (listHighPolygonPlayer.Count > 0)
            return;

        string Line;
        string fileName = "HighPolygonPlayer";
        TextAsset text = null;
        text = (TextAsset)SharedData.wwwAssetData3D.assetBundle.Load(fileName, typeof(TextAsset));
        if (null == text)
            return ;

        System.IO.StringReader Reader = new System.IO.StringReader(text.text);
        // Lines starting with '/' are skipped, and each other line's first tab-separated field is
        // parsed as an int id. Each line must be non-empty, because Line[0] is read first, and the
        // field must be numeric or int.Parse throws.
        while ((Line = Reader.ReadLine()) != null)
        {
            // '/' 로 시작하면 건너뜀
            if (Line[0] == '/')
            {
                continue;
            }

            string[] items = Line.Split('\t');
            int pid = int.Parse(items[0]);

            listHighPolygonPlayer.Add(pid);
        }
        Reader.Close();
    }

    /// <summary>
    /// origin 아이디 테이블
    /// </summary>
    public static void ReadOriginIDTable()
    {
        // Same load-once rules as the high-polygon table, reading the OriginID text asset from the
        // data3d bundle.
        if (null == SharedData.wwwAssetData3D) { return; }

        Debug2.Log("ReadOriginIDTable");

        if (_dicOriginIDTable.Count > 0)
            return;

        string Line;
        string fileName = "OriginID";
        TextAsset text = null;
        text = (TextAsset)SharedData.wwwAssetData3D.assetBundle.Load(fileName, typeof(TextAsset));
        if (null == text)
            return;

        // The first two lines are header rows and are skipped; a file with fewer lines loads
        // nothing.
        System.IO.StringReader Reader = new System.IO.StringReader(text.text);

        // 첫줄 스킵
        if ((Line = Reader.ReadLine()) == null)
            return;

        // 두번째줄 스킵
        if ((Line = Reader.ReadLine()) == null)
            return;

        while ((Line = Reader.ReadLine()) != null)
        {
            // '/' 로 시작하면 건너뜀
            if (Line[0] == '/')
            {
                continue;
            }

            // Column 0 is the key and column 1 the origin id; Dictionary.Add throws on a repeated
            // key.
            string[] items = Line.Split('\t');
            int pid = int.Parse(items[0]);
            int originid = int.Parse(items[1]);

            _dicOriginIDTable.Add(pid, originid);
        }
        Reader.Close();
    }

    /// <summary>
    /// origin 아이디 찾기
    /// </summary>
    /// <param name="nLicenseKey"></param>
    /// <returns></returns>
    public static int GetOriginID(int nLicenseKey)
    {
        int nOriginID = 0;
        // Unknown keys give 0, so a result of 0 looks the same as a stored origin id of 0.
        if (false == _dicOriginIDTable.TryGetValue(nLicenseKey, out nOriginID))
        {
            return 0;
        }

        return nOriginID;
    }
    


    /// <summary>
    /// 하이폴리곤 선수 찾기
    /// </summary>
    /// <param name="nOriginID"></param>
    /// <returns></returns>
    public static bool IsHighPolygonPlayer(int nOriginID)
    {
        // Zero and negative ids are never treated as high-polygon; other ids are found by a linear
        // search over the boxed ints in the ArrayList.
        if (nOriginID <= 0)
            return false;

        foreach(int nid in listHighPolygonPlayer)
        {
            if (nid == nOriginID)
                return true;
        }

        return false;
    }

    /// <summary>
    /// 포지션 인덱스를 실제포지션 값으로
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public static int ConvertPosIndexToPosition(int pos)
    {
        Defines.E_PLAYER_POS_AB ePos = Defines.E_PLAYER_POS_AB.MAX;

        // The input is a grid index, line * 5 + seq, from a formation: e.g. 12 maps to CM and 27
        // to GK. Indices not listed (25, 26, 28 and above, or negatives) return the value of
        // E_PLAYER_POS_AB.MAX.
        switch (pos)
        {
            case 0: { ePos = Defines.E_PLAYER_POS_AB.RWF; } break;
            case 1: case 2: case 3: { ePos = Defines.E_PLAYER_POS_AB.ST; } break;
            case 4: { ePos = Defines.E_PLAYER_POS_AB.LWF; } break;
            case 5: { ePos = Defines.E_PLAYER_POS_AB.RWM; } break;
            case 6: case 7: case 8: { ePos = Defines.E_PLAYER_POS_AB.CAM; } break;
            case 9: { ePos = Defines.E_PLAYER_POS_AB.LWM; } break;
            case 10: { ePos = Defines.E_PLAYER_POS_AB.RM; } break;
            case 11: case 12: case 13: { ePos = Defines.E_PLAYER_POS_AB.CM; } break;
            case 16: case 17: case 18: { ePos = Defines.E_PLAYER_POS_AB.CDM; } break;
            case 21: case 22: case 23: { ePos = Defines.E_PLAYER_POS_AB.CB; } break;
            case 14: { ePos = Defines.E_PLAYER_POS_AB.LM; } break;
            case 15: { ePos = Defines.E_PLAYER_POS_AB.RWB; } break;
            case 19: { ePos = Defines.E_PLAYER_POS_AB.LWB; } break;
            case 20: { ePos = Defines.E_PLAYER_POS_AB.RB; } break;
            case 24: { ePos = Defines.E_PLAYER_POS_AB.LB; } break;
            case 27: { ePos = Defines.E_PLAYER_POS_AB.GK; } break;
        }

        return (int)ePos;
    }

    /// <summary>
    /// 경기 진행 - 로딩바
    /// </summary>
    /// <param name="bRun"></param>
    public static void PlayProgress(bool bRun)
    {
        // Creates the loading prefab when no object named PlayLoading exists, then shows or hides
        // it.
        GameObject goPlayLoading = GameObject.Find("PlayLoading");
        if (null == goPlayLoading)
        {
            PlayLoading.InstantiatePrefab();
        }

        PlayLoading.SetVisible(bRun);
    }

    /// <summary>
    /// 포메이션 오버롤 얻기(임시사용)
    /// </summary>
    /// <param name="listPlayer"></param>
    /// <returns></returns>
    public static float GetFormationStrength(
        Defines.E_LINEUP eLineUp,
        List<Defines.STPlayer> listPlayer)
    {
        // Uses the formation stored for the lineup in SharedData.stTeamInfo.
        return GetFormationStrength(eLineUp, listPlayer,
            SharedData.stTeamInfo.GetFmtFormation(eLineUp));
    }

    /// <summary>
    /// 포메이션 오버롤 얻기(플레이에서사용)
    /// </summary>
    /// <param name="listPlayer"></param>
    /// <returns></returns>
    public static float GetPlayFormationStrength(Defines.E_LINEUP eLineUp, List<Defines.STPlayer> listPlayer, vsmMatchFormation.FmtFormation stFmtFormation)
    {
        // Same calculation with a formation supplied by the caller instead of the stored one.
        return GetFormationStrength(eLineUp, listPlayer, stFmtFormation);
    }

    private static float GetFormationStrength(Defines.E_LINEUP elineup, List<Defines.STPlayer> listPlayer, vsmMatchFormation.FmtFormation stFmtFormation)
    {
        // Strength is round(sum of GetAbTotal over players whose formation index in elineup is
        // below 18, divided by SharedData.iSquadScore), plus their position bonuses. E.g. totals
        // 1000 and 1200 with iSquadScore 100 give 22, and position values 92 and 65 add 5 and 0,
        // for 27.
        float iOverall = 0.0f;
        float iOverallPosBonus = 0.0f;
        List<Defines.STPlayer> _listPlayer = null;
        Defines.E_LINEUP eLineup = elineup == Defines.E_LINEUP.NONE ? Defines.E_LINEUP.FIRST : elineup;
        _listPlayer = listPlayer.Where(row => 18 > (int)row.GetTeamFormationIdx(elineup)).ToList();
        for (int i = 0; i < _listPlayer.Count; ++i)
        {
            iOverall += _listPlayer[i].GetAbTotal();
            int iPos = GetFormationPosition(elineup, _listPlayer[i], stFmtFormation);
            iOverallPosBonus += ConvertPosValueToStrength(iPos);

        }

        iOverall = Mathf.Round(iOverall / SharedData.iSquadScore);
        iOverall += iOverallPosBonus;

        return iOverall;
    }

    /// <summary>
    /// 팀 컬러 효과 총합
    /// </summary>
    /// <param name="dicTeamColor"></param>
    /// <returns></returns>
    public static float GetStrengthPlus(Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dicTeamColor)
    {            
        // Adds every value in the dictionary; an empty dictionary gives 0.
        float iTotal = 0.0f;

        foreach (KeyValuePair<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> rowData in dicTeamColor)
        { iTotal += rowData.Value; }

        return iTotal;
    }

    /// <summary>
    /// 포메이션에 들어있는 선수의 포지션/값(아직은 단순비교)
    /// </summary>
    /// <param name="Player"></param>
    /// <returns></returns>
    private static int GetFormationPosition(Defines.E_LINEUP elineup, Defines.STPlayer Player
        ,vsmMatchFormation.FmtFormation stFmtFormation)
    {
        // NONE is treated as FIRST. An index past loc_normal returns -1, which
        // ConvertPosValueToStrength turns into a 0 bonus.
        Defines.E_LINEUP eLineup = elineup == Defines.E_LINEUP.NONE ? Defines.E_LINEUP.FIRST : elineup;
        int iPosIndex = (int)Player.GetTeamFormationIdx(eLineup);
        if (stFmtFormation.loc_normal.Length <= iPosIndex)
        {return -1;}
        int iLine = 0;
        int iSeq = 0;
        iLine = (int)stFmtFormation.loc_normal[iPosIndex].line;
        iSeq = (int)stFmtFormation.loc_normal[iPosIndex].seq;
        int index = iLine * 5 + iSeq;
        int iAb = Player.afPosAbValues[ConvertPosIndexToPosition(index)];

        return iAb;
    }

    /// <summary>
    /// 포지션능력치에 따른 전력값 변환
    /// </summary>
    /// <param name="iValue"></param>
    /// <returns></returns>
    public static int ConvertPosValueToStrength(int iValue)
    {
        int iIndex = 0;

        // Bands: 90 and above give 5, 70–89 give 3, 50–69 give 0, 30–49 give -3, and 0–29 give -5;
        // a negative input keeps the initial 0.
        if (90 <= iValue) { iIndex = 5; }
        else if (70 <= iValue) { iIndex = 3; }
        else if (50 <= iValue) { iIndex = 0; }
        else if (30 <= iValue) { iIndex = -3; }
        else if (0 <= iValue) { iIndex = -5; }

        return iIndex;
    }

    /// <summary>
    /// 튜토리얼 미션 이미지 언로드
    /// </summary>
    public static void UnloadTutorialBundle()
    {
        // Counts the first five reward flags; the bundle is unloaded only when all five are set
        // and the bundle is loaded. Unload(true) also destroys the assets loaded from it, and
        // nulling the field lets InstallAssetBundleTutorialImage load it again.
        int iCountReward = 0;
        for (int i = 0; i < 5; i++)
        { if (SharedData.abitTutorialReward[i]) { iCountReward++; } }

        if (5 <= iCountReward && null != SharedData.wwwTutorialImage)
        {
            SharedData.wwwTutorialImage.assetBundle.Unload(true);
            SharedData.wwwTutorialImage.Dispose();
            SharedData.wwwTutorialImage = null;
        }
    }

    //----------------------------------------------------------------------------//

    //번들 종류
    public enum E_BUNDLE
    {
        /// <summary>
        /// The values set the stage order of InstallAssetBundle, and the chain methods compare
        /// against TUTORIAL and ATLAS as their last stages, so adding a stage needs matching
        /// changes there.
        /// </summary>
        GIRL = 0,
        EVENT,
        ATLAS,
        TUTORIAL,
    }

    //번들 종류2(재화보상)
    public enum E_BUNDLE2
    {
        /// <summary>
        /// Stage order for InstallAssetBundle2, which ends after DATA3D.
        /// </summary>
        UNIFORM = 0,
        DATA3D,
    }

    /// <summary>
    /// Holds one item's localized strings while InstallItemList matches Lua rows to their text.
    /// </summary>
    private class STItemStringSheet
    {
        public string _strItemName;
        public string _strItemGroupName;
        public string _strItemDescription;
        public string _strItemDescription2;

        public STItemStringSheet()
        {
        }
    }

    //-----------------------------------------------------------------------//
    //투명 텍스처
    public static Texture2D _texTrans;
    public static int _iCompleteAsyncLoad = 0;

    /// <summary>
    /// Current stage of each bundle chain: the first is read and advanced by InstallAssetBundle and
    /// AfterMatchInstallAssetBundle, the second by InstallAssetBundle2.
    /// </summary>
    public static int _iAssetBundleType = 0;
    public static int _iAssetBundleType2 = 0;
    //아틀라스 이름
    private static string[] astrAtlasName = new string[] 
    {
        "AtlasBest11",
        "AtlasCard_0",
        "AtlasCard_2",
        "AtlasChallenge",
        "AtlasCommon",
        "AtlasGiandCard",
        "AtlasGiantCard_Add",
        "AtlasHome",
        "AtlasLeague&Tour",
        "AtlasListsort",
        "AtlasLoadiong",
        "AtlasRank",
        "AtlasSchedule",
        "AtlasShop_0",
        "AtlasShop_1",
        "AtlasSquad_0",
        "AtlasSquad_1",
        "AtlasSquad_2",
        "AtlasSquad_3",
        "SquadPlayerAtlas",
        "AtlasMatch",
        "AtlasMatch2",
    };

    /// <summary>
    /// Next position in astrAtlasName for InstallAssetBundleAtlas; names load in array order, each
    /// used as both file stem and asset name, and the cursor returns to 0 once all have loaded.
    /// </summary>
    private static int iLoadAtlas = 0;

    /// <summary>
    /// Cached format strings from game texts 605 and 606; null means the text has not been found
    /// yet, so the lookup is tried again on the next call.
    /// </summary>
    private static string _strOrdinal = null;
    private static string _strLeagueName = null;

    /// <summary>
    /// 하이폴리곤 선수 id 책
    /// </summary>
    public static ArrayList listHighPolygonPlayer = new ArrayList();

    /// <summary>
    /// licensekey, originid
    /// </summary>
    public static Dictionary<int, int> _dicOriginIDTable = new Dictionary<int, int>();
}
