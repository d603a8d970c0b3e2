/*
 * Defines language-pack record types, each keyed by an integer index, with text held as raw byte
 * arrays that getters decode as UTF-8 on every call. Most types pair a public iIndex field with
 * GetIndex and one getter per byte property. STFcmmQuest stores only integers, STAdvice keeps
 * plain strings set through its constructor, and STAutoTactics holds a name and a formation. The
 * byte-backed types are marked Serializable, and their text lives in auto-properties while the
 * index is a field.
 */
namespace Defines
{
    /// <summary> 언어팩 구조체 : 에러 매시지 </summary>
    [System.Serializable]
    public class STErrorInfo
    {
        public int iIndex;
        /// <summary>
        /// Must be assigned before GetDesc is called, because Encoding.UTF8.GetString throws
        /// ArgumentNullException for a null array; the same holds for every byte property in this
        /// file.
        /// </summary>
        public byte[] abyDesc { get; set; }
        public byte[] abyName { get; set; }

        /// <summary>
        /// Returns the public iIndex field unchanged; the byte-backed types here pair it with this
        /// same getter.
        /// </summary>
        public int GetIndex()
        {
            return iIndex;
        }

        public string GetDesc()
        {
            // Decodes the whole array on each call: an empty array yields an empty string, and
            // invalid byte sequences become U+FFFD replacement characters instead of throwing.
            return System.Text.Encoding.UTF8.GetString(abyDesc);
        }

        /// <summary>
        /// Reads abyName only, so a null abyDesc does not stop the name from being decoded.
        /// </summary>
        public string GetName()
        {
            return System.Text.Encoding.UTF8.GetString(abyName);
        }
    }

    /// <summary> 언어팩 구조체 : 게임텍스트 </summary>
    [System.Serializable]
    public class STGameText
    {
        public int iIndex;
        public byte[] abyDesc { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }

        public string GetDesc()
        {
            // Builds a new string on every call; nothing is cached on the object, so repeated
            // reads decode again.
            return System.Text.Encoding.UTF8.GetString(abyDesc);
        }

    }

    /// <summary> 예전 퀘스트 정보 </summary>
    [System.Serializable]
    public class STFcmmQuest
    {
        public int iIndex;
        /// <summary>
        /// Holds an integer message id instead of encoded text, so this type has no decoding
        /// getter.
        /// </summary>
        public int iQuestMsgId { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }
        public int GetQuestMsgId()
        {
            return iQuestMsgId;
        }
    }

    /// <summary> 퀴스트 정보 </summary>
    [System.Serializable]
    public class STQuestString
    {
        public int iIndex;
        public byte[] abyQuestMsg { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }

        public string GetQuestMsg()
        {
            return System.Text.Encoding.UTF8.GetString(abyQuestMsg);
        }
    }

    /// <summary> 언어팩 구조체 : 미션 텍스트 </summary>
    [System.Serializable]
    public class STMissionMsg
    {
        public int iIndex;
        public byte[] abyMissionName { get; set; }
        /// <summary>
        /// Name and description are separate arrays, each decoded by its own getter.
        /// </summary>
        public byte[] abyMissionDescription { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }

        public string GetMissionName()
        {
            return System.Text.Encoding.UTF8.GetString(abyMissionName);
        }
        public string GetMissionDescription()
        {
            return System.Text.Encoding.UTF8.GetString(abyMissionDescription);
        }
    }

    /// <summary> 언어팩 구조체 : 스폐셜 라이센스 선수 정보 </summary>
    [System.Serializable]
    public class STLicensePlayer
    {
        public int iIndex;
        public byte[] abyName { get; set; }
        public byte[] abyFullName { get; set; }
        /// <summary>
        /// Three independent UTF-8 arrays; a getter touches only its own, so a missing team name
        /// still lets the name and full name decode.
        /// </summary>
        public byte[] abyTeamName { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }
        public string GetName()
        {
            return System.Text.Encoding.UTF8.GetString(abyName);
        }
        public string GetFullName()
        {
            return System.Text.Encoding.UTF8.GetString(abyFullName);
        }
        public string GetTeamName()
        {
            return System.Text.Encoding.UTF8.GetString(abyTeamName);
        }
    }

    /// <summary> 언어팩 구조체 : 월드컵 국가 정보 </summary>
    [System.Serializable]
    public class STPlayingNation
    {
        public int iIndex;
        /// <summary>
        /// One encoded nation name per index, read only through GetNation.
        /// </summary>
        public byte[] abyNation { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }

        public string GetNation()
        {
            return System.Text.Encoding.UTF8.GetString(abyNation);
        }
    }

    /// <summary> 언어팩 구조체 : 팀컬러 </summary>
    [System.Serializable]
    public class STTeamColor
    {
        public int iIndex;
        public byte[] abyName { get; set; }
        /// <summary>
        /// Three separate encoded texts per team color; GetName, GetEffect and GetDesc each decode
        /// only their own array.
        /// </summary>
        public byte[] abyEffect { get; set; }
        public byte[] abyDesc { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }

        public string GetName()
        {
            return System.Text.Encoding.UTF8.GetString(abyName);
        }
        public string GetEffect()
        {
            return System.Text.Encoding.UTF8.GetString(abyEffect);
        }
        public string GetDesc()
        {
            return System.Text.Encoding.UTF8.GetString(abyDesc);
        }
    }

    /// <summary> 언어팩 구조체 : 아이템 정보 </summary>
    [System.Serializable]
    public class STItemInfo
    {
        public int iIndex;
        public byte[] abyName { get; set; }
        public byte[] abyGroupName { get; set; }
        public byte[] abyDesc { get; set; }
        /// <summary>
        /// A second description slot, decoded separately by GetDesc1 with the same null and
        /// decoding rules as abyDesc.
        /// </summary>
        public byte[] abyDesc1 { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }
        public string GetName()
        {
            return System.Text.Encoding.UTF8.GetString(abyName);
        }
        public string GetGroupName()
        {
            return System.Text.Encoding.UTF8.GetString(abyGroupName);
        }
        public string GetDesc()
        {
            return System.Text.Encoding.UTF8.GetString(abyDesc);
        }
        public string GetDesc1()
        {
            return System.Text.Encoding.UTF8.GetString(abyDesc1);
        }
    }

    /// <summary> 언어팩 구조체 : 튜토리얼 텍스트 </summary>
    [System.Serializable]
    public class STTutorial
    {
        public int iIndex;
        /// <summary>
        /// Tutorial text bytes; GetDesc decodes them fully on each call.
        /// </summary>
        public byte[] abyDesc { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }
        public string GetDesc()
        {
            return System.Text.Encoding.UTF8.GetString(abyDesc);
        }
    }

    /// <summary> 팝업 메시지 </summary>
    [System.Serializable]
    public class STPopupMsg
    {
        public int iIndex;
        /// <summary>
        /// Popup name and description are separate arrays; a caller needing both calls two getters,
        /// each decoding afresh.
        /// </summary>
        public byte[] abyName { get; set; }
        public byte[] abyDesc { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }
        public string GetName()
        {
            return System.Text.Encoding.UTF8.GetString(abyName);
        }
        public string GetDesc()
        {
            return System.Text.Encoding.UTF8.GetString(abyDesc);
        }
    }

    /// <summary> UI Map </summary>
    [System.Serializable]
    public class STUIMap
    {
        public int iIndex;
        /// <summary>
        /// Eleven numbered text slots, each matched by one getter from GetMapStr1 to GetMapStr11;
        /// adding a slot needs both a new property and a new getter.
        /// </summary>
        public byte[] abyMapStr1 { get; set; }
        public byte[] abyMapStr2 { get; set; }
        public byte[] abyMapStr3 { get; set; }
        public byte[] abyMapStr4 { get; set; }
        public byte[] abyMapStr5 { get; set; }
        public byte[] abyMapStr6 { get; set; }
        public byte[] abyMapStr7 { get; set; }
        public byte[] abyMapStr8 { get; set; }
        public byte[] abyMapStr9 { get; set; }
        public byte[] abyMapStr10 { get; set; }
        public byte[] abyMapStr11 { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }
        /// <summary>
        /// Decodes only slot 1; an unassigned slot throws when its own getter is called, even if
        /// the other slots are set.
        /// </summary>
        public string GetMapStr1()
        {
            return System.Text.Encoding.UTF8.GetString(abyMapStr1);
        }
        public string GetMapStr2()
        {
            return System.Text.Encoding.UTF8.GetString(abyMapStr2);
        }
        public string GetMapStr3()
        {
            return System.Text.Encoding.UTF8.GetString(abyMapStr3);
        }
        public string GetMapStr4()
        {
            return System.Text.Encoding.UTF8.GetString(abyMapStr4);
        }
        public string GetMapStr5()
        {
            return System.Text.Encoding.UTF8.GetString(abyMapStr5);
        }
        public string GetMapStr6()
        {
            return System.Text.Encoding.UTF8.GetString(abyMapStr6);
        }
        public string GetMapStr7()
        {
            return System.Text.Encoding.UTF8.GetString(abyMapStr7);
        }
        public string GetMapStr8()
        {
            return System.Text.Encoding.UTF8.GetString(abyMapStr8);
        }
        public string GetMapStr9()
        {
            return System.Text.Encoding.UTF8.GetString(abyMapStr9);
        }
        public string GetMapStr10()
        {
            return System.Text.Encoding.UTF8.GetString(abyMapStr10);
        }
        public string GetMapStr11()
        {
            return System.Text.Encoding.UTF8.GetString(abyMapStr11);
        }
    }

    /// <summary> 편지함 메시지 </summary>
    [System.Serializable]
    public class STLetterBox
    {
        public int iIndex;
        /// <summary>
        /// One encoded letter box string per index, decoded on each GetLetterBoxStr call.
        /// </summary>
        public byte[] abyLetterBoxStr { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }
        public string GetLetterBoxStr()
        {
            return System.Text.Encoding.UTF8.GetString(abyLetterBoxStr);
        }
    }

    /// <summary> 초대장 </summary>
    [System.Serializable]
    public class STFriendInvite
    {
        public int iIndex;
        /// <summary>
        /// Invite text stored encoded, one entry per index, read through GetDesc.
        /// </summary>
        public byte[] abyDesc { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }
        public string GetDesc()
        {
            return System.Text.Encoding.UTF8.GetString(abyDesc);
        }
    }

    /// <summary> 씬 이름 </summary>
    [System.Serializable]
    public class STSceneInfo
    {
        public int iIndex;
        public byte[] abyName { get; set; }
        public byte[] abyLocalName { get; set; }
        /// <summary>
        /// The two numbers are stored beside the encoded names and returned unchanged by GetMainNo
        /// and GetSubNo, with no decoding.
        /// </summary>
        public int iMainNo;
        public int iSubNo;

        public int GetIndex()
        {
            return iIndex;
        }
        public int GetMainNo()
        {
            return iMainNo;
        }
        public int GetSubNo()
        {
            return iSubNo;
        }
        public string GetName()
        {
            return System.Text.Encoding.UTF8.GetString(abyName);
        }
        public string GetLocalName()
        {
            return System.Text.Encoding.UTF8.GetString(abyLocalName);
        }
    }

    /// <summary> 게임내 방송 </summary>
    [System.Serializable]
    public class STBroadcastMsg
    {
        public int iIndex;
        public byte[] abyMsg { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }
        /// <summary>
        /// Same decode-on-read pattern as the other message types: the bytes stay encoded until
        /// this is called.
        /// </summary>
        public string GetMsg()
        {
            return System.Text.Encoding.UTF8.GetString(abyMsg);
        }
    }

    /// <summary> 클라이언트 네트워크 메시지 </summary>
    [System.Serializable]
    public class STNetworkMsg
    {
        public int iIndex;
        /// <summary>
        /// Client network message text, decoded on each GetDesc call with the same null rule as the
        /// other byte properties.
        /// </summary>
        public byte[] abyDesc { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }
        public string GetDesc()
        {
            return System.Text.Encoding.UTF8.GetString(abyDesc);
        }
    }

    /// <summary> 조언 문구 </summary>
    public class STAdvice
    {
        /// <summary>
        /// Index and grade are public and writable, while shortcut, script and text are private and
        /// fixed by the constructor.
        /// </summary>
        public int _iIndex;
        public int _iGrade; // 등급.
        private int _iShotcut;
        private string _strScript;
        private string _strAdviceText;

        /// <summary>
        /// Stores all five arguments as given, with no checks; a null text is kept and later
        /// returned as null by GetAdviceText.
        /// </summary>
        public STAdvice(int index, int grade, int shotcut, string script, string text)
        {
            _iIndex = index;
            _iGrade = grade;
            _iShotcut = shotcut;
            _strScript = script;
            _strAdviceText = text;
        }

        /// <summary>
        /// Returns the stored string directly, with no UTF-8 step, since this type keeps plain
        /// strings rather than byte arrays.
        /// </summary>
        public string GetAdviceText()
        {
            return _strAdviceText;
        }
    }

    /// <summary> 언어팩 구조체 : 조언 문구 </summary>
    [System.Serializable]
    public class STAdviceText
    {
        public int iIndex;
        public byte[] abyAdviceDescription { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }

        public string GetAdviceDescription()
        {
            // Decodes the advice text bytes; unlike STAdvice, this type stores the text encoded
            // and decodes it on each call.
            return System.Text.Encoding.UTF8.GetString(abyAdviceDescription);
        }
    }

    /// <summary> 언어팩 구조체 : 자동 전술 이름 </summary>
    [System.Serializable]
    public class STAutoStrategyText
    {
        public int iIndex;
        public byte[] abyName { get; set; }
        /// <summary>
        /// Name and description are decoded independently, so one may be read while the other is
        /// unassigned.
        /// </summary>
        public byte[] abyDescription { get; set; }

        public int GetIndex()
        {
            return iIndex;
        }

        public string GetName()
        {
            return System.Text.Encoding.UTF8.GetString(abyName);
        }
        public string GetDescription()
        {
            return System.Text.Encoding.UTF8.GetString(abyDescription);
        }
    }

    /// <summary> 자동 전술 </summary>
    [System.Serializable]
    public class STAutoTactics
    {
        public int iIndex;      // 전술 ID.
        /// <summary>
        /// A plain string, so GetName returns it as is without decoding, unlike the byte-backed
        /// types above.
        /// </summary>
        public string strName;      // 전술 이름.
        public vsmMatchFormation.FmtFormation fmtFormation; // 기본 포지션 배치.

        public int GetIndex()
        {
            return iIndex;
        }

        public string GetName()
        {
            return strName;
        }
        /// <summary>
        /// Returns the fmtFormation field as stored, without building a new formation.
        /// </summary>
        public vsmMatchFormation.FmtFormation GetFormation()
        {
            return fmtFormation;
        }
    }
}
