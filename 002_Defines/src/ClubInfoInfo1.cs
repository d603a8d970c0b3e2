/*
 * Fills the club information panel with the emblem, the team name with its rename count and change
 * name, the nation flag, and the league, cup and ranking placings. MoveIn drives the panel: it
 * calls SetEmblem and SetTeamName, picks the flag from the team's nation ID, writes "-" into the
 * three rank labels and then overwrites them from the league results. Awake publishes the instance
 * in the static _this, which DeDestroy clears, and sets the disqualify sprite to "trans_Cup";
 * within this class, only a negative cup rank replaces that image.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubInfoInfo1 : MonoBehaviour 
{
	public static ClubInfoInfo1 _this;

    public T3BaseButton _btnEmblem;
    public exSprite _sprEmblem;
    public T3DynamicFont _dfontEmblemName;
    public T3DynamicFont _dfontEmblemNameName;

	public T3BaseButton _btnTeamName;
    public T3DynamicFont _dfontTeamName;
    public T3DynamicFont _dfontTeamNameName;
    public T3DynamicFont _dfontChange;

	public T3BaseButton _btnNation;
    public exSprite _sprNation;
    public T3DynamicFont _dfontNationName;
    public T3DynamicFont _dfontLeageName;
    public T3DynamicFont _dfontLeageRank;
    public T3DynamicFont _dfontCupName;
    public T3DynamicFont _dfontCupRank;
    public T3DynamicFont _dfontRankName;
    public T3DynamicFont _dfontRankRank;

	public exSprite _sprDisqualify;

	public static void DeDestroy()
	{
		_this = null;
	}

	void Awake()
	{
		_this = this;
        AMisc.SetImage(_sprDisqualify, "trans_Cup", false);
	}

    public void SetEmblem(Defines.STTeamInfo stTeamInfo)
    {
        _btnEmblem.SetCollide(true);
        AMisc.SetTextDynamic(_dfontEmblemName, StringData.GetStringFromGameText(T3Lua.GetString("SCLUBINFO_INFO1", 1)));

        // The emblem's display name comes from the first shop item whose _iItemParam1 equals the
        // team's emblem ID, and the label is cleared when there is no match. The image name is
        // "emb" plus the ID, so 12 gives "emb12".
        Defines.STItems stItems = SharedData.listItems.Find(element => element._iItemParam1 == stTeamInfo.iEmblem);
        if (stItems != null)
        {
            AMisc.SetTextDynamic(_dfontEmblemNameName, stItems._strItemName);
        }
        else
        {
            AMisc.SetTextDynamic(_dfontEmblemNameName, string.Empty);
        }
        AMisc.SetImageByWeb(_sprEmblem.gameObject, string.Format("emb{0}", stTeamInfo.iEmblem), "emblem");
    }

    public void SetTeamName(string strTeamName, int iInvenChangeTeamNameCount, string strChangeTeamName)
    {
        // The owned rename count follows game text 9 inside red color markup, so a count of 3
        // reads as that text followed by a red "x3".
        AMisc.SetTextDynamic(_dfontTeamNameName, string.Format("{0} <c:ff0000ff>x{1}</c>", AMiscGame.GetGameText(9), iInvenChangeTeamNameCount));

        AMisc.SetTextDynamic(_dfontTeamName, strTeamName);
        // The change line appears only for a non-empty name. MoveIn passes an empty string unless
        // the team's bTeamNameChange flag is set.
        if (0 < strChangeTeamName.Length)
        {
            AMisc.SetTextDynamic(_dfontChange, string.Format("{0} : <c:ff0000ff>{1}</c>", AMiscGame.GetGameText(664), strChangeTeamName));
        }
        else
        {
            AMisc.SetTextDynamic(_dfontChange, string.Empty);
        }
    }

	public void MoveIn(Defines.STTeamInfo stTeamInfo, List<Defines.STLeagueResult> listLeagueResult)
	{
        SetEmblem(stTeamInfo);

        // The flag and the change name come from SharedData.stTeamInfo, not from the stTeamInfo
        // argument.
        if (SharedData.stTeamInfo.bTeamNameChange == true)
        {
            SetTeamName(stTeamInfo.strTeamName, SClubInfo._this._iInvenChangeTeamNameCount, SharedData.stTeamInfo.strTeamNameChange);
        }
        else
        {
            SetTeamName(stTeamInfo.strTeamName, SClubInfo._this._iInvenChangeTeamNameCount, string.Empty);
        }

        _btnNation.SetCollide(false);
        AMisc.SetTextDynamic(_dfontNationName, string.Empty);
        // The nation ID is zero-padded to two digits, so ID 5 gives "clubinfo_nation_05". A
        // non-atlas sprite gets that texture from Resources and an atlas sprite gets the atlas
        // entry of that name; both are committed.
        if (_sprNation.useAtlas == false)
        {
            _sprNation.renderer.material.mainTexture = (Texture2D)Resources.Load(string.Format("Images/ClubInfo/clubinfo_nation_{0:00}", (int)stTeamInfo.eNationID));
            _sprNation.Commit();
        }
        else
		{
			AMisc.SetAtlasImage( _sprNation, string.Format("clubinfo_nation_{0:00}", (int)stTeamInfo.eNationID) );
			_sprNation.Commit();
		}
        
        AMisc.SetTextDynamic(_dfontLeageName, AMiscGame.GetLeagueName(stTeamInfo.eGameType, stTeamInfo.iGameLevel));
        AMisc.SetTextDynamic(_dfontCupName, StringData.GetStringFromGameText(T3Lua.GetString("SCLUBINFO_INFO1", 2)));
        AMisc.SetTextDynamic(_dfontRankName, StringData.GetStringFromGameText(T3Lua.GetString("SCLUBINFO_INFO1", 3)));

        // The dashes stay unless a result below supplies a rank. When several results fall in one
        // category, the last one in the list wins.
        AMisc.SetTextDynamic(_dfontLeageRank, "-");
        AMisc.SetTextDynamic(_dfontCupRank, "-");
        AMisc.SetTextDynamic(_dfontRankRank, "-");

        for (int i = 0; i < listLeagueResult.Count; ++i)
        {
            switch (listLeagueResult[i].eGameType)
            {
                case Defines.E_GAMESTYPE.ROOKIELG:
                case Defines.E_GAMESTYPE.AMALG:
                case Defines.E_GAMESTYPE.PROLG:
                    // Only positive ranks are shown, followed by game text 4 from the
                    // SCLUBINFO_INFO1 table.
                    if (0 < listLeagueResult[i].sRank)
                    {
                        AMisc.SetTextDynamic(_dfontLeageRank, string.Format("{0}{1}", listLeagueResult[i].sRank.ToString("n0"), StringData.GetStringFromGameText(T3Lua.GetString("SCLUBINFO_INFO1", 4))));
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
                    // The loop leaves iRank equal to the absolute rank, so -3 and 3 both give
                    // round 3. A negative rank also marks the club as disqualified.
                    int iMax = Mathf.Abs(listLeagueResult[i].sRank);
                    int iRank = 0;
                    for (int j = 0; j < iMax; ++j)
                    {
                        iRank++;
                    }
                    // Any exception from GetRoundName is ignored, and the cup label keeps its
                    // previous text.
                    try
                    {
                        AMisc.SetTextDynamic(_dfontCupRank, SCup.GetRoundName(iRank));
                    }
                    catch { };

                    bool bIsDisqualify = false;
                    if (listLeagueResult[i].sRank < 0)
                    {
                        bIsDisqualify = true;
                    }
                    
                    if (bIsDisqualify == true)
                    {
                        // The image name is "disqualified_" followed by the lowercased result of
                        // GetMSDNLanguage for the current language.
                        string strName = "disqualified_" + SharedData.GetMSDNLanguage(SharedData.GetCurrLanguage()).ToLower();
                        AMisc.SetImage(_sprDisqualify, strName, false);
                    }
                    break;

                case Defines.E_GAMESTYPE.FRIENDLYRANKING:
                case Defines.E_GAMESTYPE.USERFRIENDLY:
                case Defines.E_GAMESTYPE.USER:
                    if (0 < listLeagueResult[i].sRank)
                    {
                        AMisc.SetTextDynamic(_dfontRankRank, string.Format("{0}{1}", listLeagueResult[i].sRank.ToString("n0"), StringData.GetStringFromGameText(T3Lua.GetString("SCLUBINFO_INFO1", 4))));
                    }
                    break;
            }
        }
	}
}
