/*
 * Holds the client session's global state as static fields: server time tracking, team, league,
 * inventory and progress data, downloaded asset bundles, fonts and language settings. Init builds
 * the containers, loads the fonts, fills the language-to-culture table and reads the client
 * version, and the culture lookups and version helpers rely on it having run. DestroySharedData
 * works the other way, clearing and nulling collections and unloading and disposing downloaded
 * bundles. It then calls DeDestroy on a long list of classes, with SRoot last. The chosen language
 * is kept both in a static field and in PlayerPrefs under the key LANGUAGE.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class SharedData
{
    /// <summary>
    /// Init resets this to null on every run.
    /// </summary>
    public static Texture WorldChallengeMap;

    /// <summary>
    /// Last server time in seconds. Writing this field directly does not move baseClientTime, so
    /// the prediction then adds time elapsed since an older stamp; setting it through
    /// PredictedServerTimeInSec keeps the two in step.
    /// </summary>
    public static int iServerTimeSec;
    /// <summary>
    /// Client UTC instant at which the server time was last set through the property;
    /// DateTime.MinValue until the first set.
    /// </summary>
    static System.DateTime baseClientTime = System.DateTime.MinValue;
    /// <summary>
    /// Extrapolates server time from the client clock: the setter stamps the current UTC instant,
    /// and the getter adds the whole seconds elapsed since then. Example: set to 1000 and read 2.7
    /// s later gives 1000 + (int)2.7 = 1002, since the cast truncates toward zero. Read it only
    /// after a set.
    /// </summary>
    public static int PredictedServerTimeInSec
    {
        get
        {
            System.TimeSpan ts = System.DateTime.UtcNow - baseClientTime;
            return iServerTimeSec + (int)ts.TotalSeconds;
        }
        set
        {
            baseClientTime = System.DateTime.UtcNow;
            iServerTimeSec = value;
        }
    }
    public static int	iTicketUpdateTimeSec;
    public static int	iTicket;
    public static Defines.STTeamInfo stTeamInfo;
    public static List<Defines.STSchedule> listSchedule;
    public static List<Defines.STLeagueTable> listLeagueTable;
    public static List<Defines.STLeagueResult> listLeagueResult;
    public static List<Defines.STItems> listItems;
    public static List<Defines.STInven> listInven;
    public static Dictionary<int, Defines.STUniformInfo> dicUniformInfo;
    /// <summary>
    /// Start as empty strings rather than null, so callers can use them before any data arrives.
    /// </summary>
    public static string strTeamName = string.Empty;
    public static string strEmblem = string.Empty;

    public static int iBuffFP;
    public static int iBuffFPLeftDay;
    public static int iBuffFPLeftDayMax;
    public static int iBuffDP;
    public static int iBuffDPLeftDay;
    public static int iBuffDPLeftDayMax;

    public static List<Defines.STAdvice> listAdvice;

    public static List<Defines.STChat_Channel> listChatChannel;

    public static BitArray abitAchievement;
    public static BitArray abitAchievementReward;
    public static BitArray abitMissionReserve;
    public static BitArray abitMission;
    public static BitArray abitMissionReward;
    public static BitArray abitTutorialReserve;
    public static BitArray abitTutorial;
    public static BitArray abitTutorialReward;

    public static int iUserNumber;

    public static int iTeamID;

    /// <summary>
    /// Created fresh by Init.
    /// </summary>
    public static CardNickname _scrCardNickname;

    public static WWW wwwAssetUniform;
    public static WWW wwwAssetData3D;
    public static WWW wwwAssetGirl;
    public static WWW wwwAssetEvent;
    public static WWW wwwAssetHelp;
    /// <summary>
    /// Keyed by string. DestroySharedData unloads the bundle of each non-null entry, disposes it,
    /// and then drops the whole dictionary.
    /// </summary>
    public static Dictionary<string, WWW> _dicwwwAtals;
    public static WWW wwwAssetAtlas;
    public static WWW wwwTutorialImage;

    public static Dictionary<string, int> dicScenes;
    
    /// <summary>
    /// These three start as null and are not created by Init, so they stay null until assigned
    /// elsewhere. DestroySharedData sets them back to null.
    /// </summary>
    public static Dictionary<int, Defines.STEventDisplay> _dicEventDisplay = null;
    public static List<Defines.STBanner> _listBanner = null;
    public static List<Defines.STFlatInfo> _listFlatInfo = null;

    public static int iReserve = 0;
    public static Dictionary<int, byte[]> dicPlayerName;
    public static Dictionary<int, int> dicFusionRatePoten = null;
    public static List<Defines.STFusionRateCard> listFusionRateCard = null;

    public static Dictionary<int, int> dicFusionRatePotenPlus = null;
    public static long lTimeFusionRatePotenPlusStart = 0;
    public static long lTimeFusionRatePotenPlusEnd = 0;

    public static Defines.STTradeData stTradeData;
    public static Defines.STChallengeNation stNationOrder;
    public static int stNextTourNationCode;
    public static Defines.STVersusRecordInfo stVersusRecordInfo;
    public static Defines.STLOGIN_DATA  stLoginData;

    static string _strClientVersion;
    /// <summary>
    /// Both have private setters and are assigned only in Init, to 5 and 1400.
    /// </summary>
    public static int iSquadScore { get; private set; }
    public static float fStrengthMax { get; private set; }

    public static Font NanumGothicBold;
    public static Font RahdhabniSeniBold;

    public static bool isEdit = false;
    public static Color _colorEvaluationUse = new Color(1f, 1f, 1f, 1f);
    public static Color _colorEvaluationReady = new Color(1f, 1f, 1f, 1f);
    public static Color _colorEvaluationNone = new Color(0.5254902f, 0.5372549f, 0.65882355f, 1f);
    public static Dictionary<int, string> _dicEvaluationAbilityString = null;

    public static string GetClientVersion()
    {
        return _strClientVersion;
    }

    public static int GetClientVersion2Int()
    {
        // Removes every dot and parses the rest as one integer, e.g. "1.2.3" becomes "123" and
        // then 123. It throws if Init has not set the version, or if any character other than a
        // digit remains.
        return int.Parse(_strClientVersion.Replace(".", string.Empty));
    }

    // 언어 설정 
    private static Defines.LanguageType				eCurrLanguage;

    /// <summary>
    /// Returns the in-memory value. It holds the enum's default until SetCurrLanguage runs and is
    /// never read back from PlayerPrefs.
    /// </summary>
    public static Defines.LanguageType GetCurrLanguage()
    {
        return eCurrLanguage;
    }
    public static int GetCurrLanguageNumber()
    {
        // Reads the persisted value directly. PlayerPrefs.GetInt returns 0 when the key has never
        // been stored.
        return PlayerPrefs.GetInt("LANGUAGE");
    }

    public static void SetCurrLanguage(Defines.LanguageType	eLanguage)
    {
        // Updates both the static field and the persisted entry, so GetCurrLanguage and
        // GetCurrLanguageNumber agree afterwards.
        eCurrLanguage = eLanguage;
        PlayerPrefs.SetInt("LANGUAGE", (int)eCurrLanguage);
    }

    /// <summary>
    /// Returns the matching Unity SystemLanguage value as its integer text, not its name. Languages
    /// not listed fall through to the number of SystemLanguage.Unknown.
    /// </summary>
    public static string	GetStrLanguage(Defines.LanguageType type)
    {
        string language = string.Empty;
        switch (type)
        {
            case Defines.LanguageType.ENG:

                language = ((int)SystemLanguage.English).ToString();

                break;

            case Defines.LanguageType.KOR:

                language = ((int)SystemLanguage.Korean).ToString();

                break;

            case Defines.LanguageType.DEU:

                language = ((int)SystemLanguage.German).ToString();

                break;

            case Defines.LanguageType.FRA:

                language = ((int)SystemLanguage.French).ToString();

                break;

            case Defines.LanguageType.ITA:

                language = ((int)SystemLanguage.Italian).ToString();

                break;

            case Defines.LanguageType.TUR:

                language = ((int)SystemLanguage.Turkish).ToString();

                break;
		    
            case Defines.LanguageType.RUS:
                
                language = ((int)SystemLanguage.Russian).ToString();

                break;
            default:
                language = ((int)SystemLanguage.Unknown).ToString();
                break;
        }

        return language;
    }

    /// <summary>
    /// Returns SystemLanguage enum names such as "English" or "German". These serve as keys of
    /// _dicCulture and must equal a CultureInfo.EnglishName exactly for the table to receive an
    /// entry.
    /// </summary>
    public static string GetLanguageName(Defines.LanguageType type)
    {
        string language = string.Empty;
        switch(type)
        {
            case Defines.LanguageType.ENG:

                language = SystemLanguage.English.ToString();

                break;

            case Defines.LanguageType.KOR:

                language = SystemLanguage.Korean.ToString();

                break;

            case Defines.LanguageType.DEU:
            
                language = SystemLanguage.German.ToString();

                break;

            case Defines.LanguageType.FRA:

                language = SystemLanguage.French.ToString();

                break;

            case Defines.LanguageType.ITA:

                language = SystemLanguage.Italian.ToString();

                break;

            case Defines.LanguageType.TUR:

                language = SystemLanguage.Turkish.ToString();

                break;
		    
            case Defines.LanguageType.RUS:
                
                language = SystemLanguage.Russian.ToString();

                break;
            default:
            
                language = SystemLanguage.Unknown.ToString();
                break;
        }

        return language;
    }

    static Dictionary<string, CultureInfo> _dicCulture = null;
    /// <summary>
    /// Builds the language-name-to-culture table in one scan over all cultures known to .NET. Any
    /// earlier table is replaced, not merged.
    /// </summary>
    static void GetLanguageInit()
    {
        CultureInfo[] cinfo = CultureInfo.GetCultures(CultureTypes.AllCultures);

        // 대응 언어 이름을 뽑는다.
        _dicCulture = new Dictionary<string, CultureInfo>();

        // Probes LanguageType values 0 to 6. A value that GetLanguageName sends to the default
        // branch yields "Unknown" and is skipped, so only the seven named languages can enter the
        // table.
        for (int i = 0; i < 7; i++)
        {
            string strLanguage = string.Empty;
            strLanguage = GetLanguageName((Defines.LanguageType)i);

            // 뽑은 언어를 Dictionary에 저장한다.
            if (strLanguage != string.Empty && strLanguage != SystemLanguage.Unknown.ToString())
            {
                foreach (CultureInfo culture in cinfo)
                {
                    // An exact match finds neutral cultures, whose EnglishName is the bare
                    // language name; specific ones such as "English (United States)" never match.
                    // The break keeps the first hit, and each named case returns a distinct name,
                    // so Add never meets a duplicate key.
                    if (culture.EnglishName == strLanguage)
                    {
                        _dicCulture.Add(strLanguage, culture);
                        break;
                    }
                }
            }
        }
    }

    public static CultureInfo   GetCulturebyLanguage(Defines.LanguageType type)
    {
        CultureInfo ret = null;
        string strLanguage = GetLanguageName(type);
        // _dicCulture is only built by Init, so calling this before Init or after
        // DestroySharedData throws; a language without a culture returns null.
        if (_dicCulture.ContainsKey(strLanguage) == true)
        {
            ret = _dicCulture[strLanguage];
        }

        return ret;
    }

    /// <summary>
    /// Expands the stored neutral culture to .NET's default specific culture and keeps the region
    /// after the hyphen, e.g. "de" becomes "de-DE" and then "DE".
    /// </summary>
    public static string GetLocationbyLanguage(Defines.LanguageType type)
    {
        string ret=string.Empty;
        string strName = GetLanguageName(type);
        if (_dicCulture.ContainsKey(strName) == true)
        {
             string strLocation = CultureInfo.CreateSpecificCulture(_dicCulture[strName].Name).Name;
             string[] strSplit = strLocation.Split('-');
             // Without a region part ret stays empty, and ToUpper then returns an empty string, as
             // it does for a language missing from the table.
             if (strSplit.Length > 1)
             {
                 ret = strSplit[1];
             }
        }

        return ret.ToUpper();
    }

    /// <summary>
    /// Returns the stored culture's name in upper case, e.g. the neutral "fr" gives "FR". A
    /// language with no table entry falls back to "EN".
    /// </summary>
    public static string GetMSDNLanguage(Defines.LanguageType type)
    {
        string ret = string.Empty;
        string strName = GetLanguageName(type);

        if (_dicCulture.ContainsKey(strName) == true)
        {
            CultureInfo culture = _dicCulture[strName];
            ret = culture.Name.ToUpper();
        }
        else
        {
            ret = "EN";
        }

        return ret;
    }

    public static List<Defines.STPowerUp> _listPowerUpSheet = null;

    /// <summary>
    /// Resources.Load returns null when the asset is absent, and the as cast yields null when the
    /// asset is not a Font, so either field can end up null.
    /// </summary>
    static void		fontLoad()
    {
        NanumGothicBold = Resources.Load("Font/NANUMGOTHICBOLD") as Font;

        RahdhabniSeniBold = Resources.Load("Font/Rajdhani-SemiBold") as Font;
    }

    /// <summary>
    /// Ends the session state. Collections are cleared and set to null, and downloaded bundles are
    /// unloaded and disposed. Static state of the listed classes is then released through
    /// DeDestroy. Init must run again before anything reads these fields.
    /// </summary>
    public static void DestroySharedData()
    {
        stTeamInfo = null;

        listSchedule.Clear();
        listSchedule = null;

        listLeagueTable.Clear();
        listLeagueTable = null;

        listLeagueResult.Clear();
        listLeagueResult = null;

        listItems.Clear();
        listItems = null;

        listInven.Clear();
        listInven = null;

        dicUniformInfo.Clear();
        dicUniformInfo = null;

        listAdvice.Clear();
        listAdvice = null;

        listChatChannel.Clear();
        listChatChannel = null;

        if(_dicEventDisplay != null)
        {
            _dicEventDisplay.Clear();
        }
        _dicEventDisplay = null;

        _listBanner.Clear();
        _listBanner = null;

        _listFlatInfo.Clear();
        _listFlatInfo = null;

        abitAchievement = null;
        abitAchievementReward = null;
        abitMissionReserve = null;
        abitMission = null;
        abitMissionReward = null;
        abitTutorialReserve = null;
        abitTutorial = null;


        // Unload(true) also destroys objects already loaded from the bundle, so anything still
        // holding them loses its assets. Dispose then releases the WWW itself, and the field is
        // set to null so a second pass skips it.
        if (wwwAssetUniform != null)
        {
            wwwAssetUniform.assetBundle.Unload(true);
            wwwAssetUniform.Dispose();
            wwwAssetUniform = null;
        }

        if (wwwAssetData3D != null)
        {
            wwwAssetData3D.assetBundle.Unload(true);
            wwwAssetData3D.Dispose();
            wwwAssetData3D = null;
        }

        if (wwwAssetGirl != null)
        {
            wwwAssetGirl.assetBundle.Unload(true);
            wwwAssetGirl.Dispose();
            wwwAssetGirl = null;
        }

        if (wwwAssetEvent != null)
        {
            wwwAssetEvent.assetBundle.Unload(true);
            wwwAssetEvent.Dispose();
            wwwAssetEvent = null;
        }
        if (wwwAssetHelp != null)
        {
            wwwAssetHelp.assetBundle.Unload(true);
            wwwAssetHelp.Dispose();
            wwwAssetHelp = null;
        }        
        foreach(KeyValuePair<string, WWW> item in _dicwwwAtals)
        {
            if(item.Value != null)
            {
                item.Value.assetBundle.Unload(true);
                item.Value.Dispose();
            }
        }
        _dicwwwAtals.Clear();
        _dicwwwAtals = null;

        // Unlike the bundles above, these two are only disposed; their assetBundle is not unloaded
        // here.
        if (wwwAssetAtlas != null)
        {
            wwwAssetAtlas.Dispose();
            wwwAssetAtlas = null;
        }

        if (wwwTutorialImage != null)
        {
            wwwTutorialImage.Dispose();
            wwwTutorialImage = null;
        }

        dicScenes.Clear();
        dicScenes = null;

        listFusionRateCard.Clear();
        listFusionRateCard = null;

        dicFusionRatePotenPlus.Clear();
        dicFusionRatePotenPlus = null;

        // After this line, GetCulturebyLanguage, GetLocationbyLanguage and GetMSDNLanguage need
        // Init to run again.
        _dicCulture.Clear();
        _dicCulture = null;

        NanumGothicBold = null;
        RahdhabniSeniBold = null;

        _dicEvaluationAbilityString.Clear();
        _dicEvaluationAbilityString = null;

        _listPowerUpSheet.Clear();
        _listPowerUpSheet = null;

        // Calls DeDestroy on each listed class in order, with SRoot last.
        SCard.DeDestroy();
        CardMenuEvaluation.DeDestroy();
        CardMenuFusion.DeDestroy();
        CardMenuFusionItem.DeDestroy();
        CardMenuItem.DeDestroy();
        CardMenuSelect.DeDestroy();
        ChangeBuffs.DeDestroy();
        ChangeBuffsPopup.DeDestroy();
        ChangeEmblems.DeDestroy();
        ChangeTeamNamePopup.DeDestroy();
        ChangeUniforms.DeDestroy();
        ClubInfoInfo1.DeDestroy();
        ClubInfoInfo2.DeDestroy();
        SClubInfo.DeDestroy();
        SGlobalLeague.DeDestroy();
        SBest11.DeDestroy();
        SChallenge.DeDestroy();
        SChallengeNation.DeDestroy();
        SRound.DeDestroy();
        SFACup.DeDestroy();
        SCup.DeDestroy();
        SDailyRank.DeDestroy();
        DailyRankPopup.DeDestroy();
        SFame.DeDestroy();
        SPlayerRank.DeDestroy();
        SRank.DeDestroy();
        RankPopup.DeDestroy();
        SRegular.DeDestroy();
        PopStatisticsRecord.DeDestroy();
        SGlobalTour.DeDestroy();
        SeasonResults.DeDestroy();
        HomeTopTicket.DeDestroy();
        HomeSystemBar.DeDestroy();
        HomeMessages.DeDestroy();
        HomeFriends.DeDestroy();
        HomeAchievements.DeDestroy();
        FlatInfoPop.DeDestroy();
        FlatEvent.DeDestroy();
        FlatBuyPop.DeDestroy();
        DormantReward.DeDestroy();
        SMainMenu.DeDestroy();
        MatchSetting.DeDestroy();
        MatchDirection.DeDestroy();
        CompPlayer.DeDestroy();
        PlayLoading.DeDestroy();
        MP2R.DeDestroy();
        MP2L.DeDestroy();
        MP2.DeDestroy();
        MP1.DeDestroy();
        MatchSquad.DeDestroy();
        GOPlayer.DeDestroy();
        ChangePlayer.DeDestroy();
        GlobalHome.DeDestroy();
        SResultInfo.DeDestroy();
        SScheduleBase.DeDestroy();
        ScheduleResult.DeDestroy();
        Mom.DeDestroy();
        SSetting.DeDestroy();
        PopupCoupon.DeDestroy();
        LanguagePopup.DeDestroy();
        SShop.DeDestroy();
        ShopUseItemRoulette.DeDestroy();
        ShopUseItemPlayerCard.DeDestroy();
        ShopPopupBuy.DeDestroy();
        ShopPopup.DeDestroy();
        ShopListPopup.DeDestroy();
        ShopList.DeDestroy();
        SSquad.DeDestroy();
        SquadMenuSub.DeDestroy();
        SquadField.DeDestroy();
        PopupGirl.DeDestroy();
        STour.DeDestroy();
        TourPopup.DeDestroy();
        TradeList.DeDestroy();
        TradeItem.DeDestroy();
        STrade.DeDestroy();
        InTrade.DeDestroy();
        GlobalTutorial.DeDestroy();

        SRoot.DeDestroy();
    }

    /// <summary>
    /// Builds a fresh session state; must run before DestroySharedData and before any culture
    /// lookup.
    /// </summary>
    public static void Init()
    {
        // Each collection starts empty. Running Init again replaces the existing instances instead
        // of clearing them.
        stTeamInfo = new Defines.STTeamInfo();
        listSchedule = new List<Defines.STSchedule>();
        listLeagueTable = new List<Defines.STLeagueTable>();
        listLeagueResult = new List<Defines.STLeagueResult>();
        listItems = new List<Defines.STItems>();
        listInven = new List<Defines.STInven>();
        dicUniformInfo = new Dictionary<int, Defines.STUniformInfo>();
        
        _scrCardNickname = new CardNickname();

        dicScenes = new Dictionary<string, int>();

        listAdvice = new List<Defines.STAdvice>();

        listChatChannel = new List<Defines.STChat_Channel>();

        stTradeData = new Defines.STTradeData();

        stVersusRecordInfo = new Defines.STVersusRecordInfo();

        stNationOrder = new Defines.STChallengeNation();

        stLoginData = new Defines.STLOGIN_DATA();

        // Fonts are loaded here, so they stay null until Init runs.
        fontLoad();

        iSquadScore = 5;
        fStrengthMax = 1400.0f;

        // Fills _dicCulture, which the three culture lookups read.
        GetLanguageInit();      //Get Langauge Info

        WorldChallengeMap = null;

        // Source of the string that GetClientVersion and GetClientVersion2Int return.
        _strClientVersion = T3Lua.GetString("APP_VERSION_A");
    }
}
