using System;
using UnityEngine;

namespace Defines
{
	/// <summary>
	/// Starts at 1, so 0 is not a valid response type; later members count up, e.g. BUYITEMFUND is
	/// 7.
	/// </summary>
	public enum E_ITEM_RESPONSE_TYPE
	{
		BUYITEMLUCKY = 1,		// 1장 구매
		BUYITEMPLAYERCARD,		// 1장 구매
		BUYITEMPLAYERITEM,		// 1장 구매
		BUYITEMEMBLEMUNIFORM,	// 1장 구매
		BUYITEMCHANGENAME,
		BUYITEMPLAYERCARDSLOT,
		BUYITEMFUND,
		BUYITEMTICKET,
		BUYITEMDPOINT,
		BUYITEMGPOINT,
		BUYITEMFREEROULETTE,
		BUYITEMPLAYERCARDGIANT,
		BUYITEMFLATITEM,
		BUYITEM,
		BUYITEMLOG,
		BUYITEMROULETTE,
	}

	/// <summary>
	/// Byte-backed; NONE is 3, after the three lineup slots, so real slots are 0 to 2.
	/// </summary>
	public enum E_LINEUP : byte
	{
		FIRST = 0,
		SECOND,
		THIRD,
		NONE,
		MAX = 3,		// count of lineup slots
		SELECT_CARD,
	}

	public enum E_MATCH_SETTING
	{
		QUALITY_3D = 0,
		PALYERNAME,
		HEALTH,
		CAMERA_3D,
		MINIMAP,
	}

	public enum E_ITEM_STATUS : byte
	{
		NONE = 0,
		HOT,
		NEW,
		SALE,
	}

	public enum E_ITEM_TYPE : byte
	{
		ALL = 0,
		CARD,
		PLAYER,
		TEAM,
		PACKAGE,
		MONEY,
	}

	public enum E_MENU_TYPE
	{
		NONE = 0,
		MAIN_MENU,
		BOTTOM_MENU,
		SIDE_MENU,
	}

	public enum E_MISSION_STATE
	{
		NONE = 0,
		ACCEPT,				// Not accept lately
		ONGOING,			// On going mission
		REWARD,				// mission reward state
	}

	public enum E_MATCH_RESULT
	{
		NONE = 0,		// default
		LOSE,
		DRAW,
		WIN,
		UNDECIDED = NONE,
	}

	public enum E_RESULT : byte
	{
		NONE = 0,
		RESULT,
		PLAY,
		READY,
		UNEARNEDWIN,	// 부전승
		RESULT_EXTRA,	// 90분 경기 종료 시간 초과
	}

	// NOTE : 테이블상으로는 까기가 accel + quick + shot_power / 2 이다.  아직 사용하지 않는 값들은 제외해야한다.
	public enum E_PLAYER_AB_TYPE
	{
		/// <summary>
		/// Four abilities per category, in the same order as E_PLAYER_AB_TYPE_CATEGORY, so value /
		/// 4 gives the category, e.g. TEC_HEADING 13 / 4 = 3 = TEC. END (24) is the total count,
		/// and inserting a member breaks this layout.
		/// </summary>
		OFF_SHOOT = 0,
		OFF_PASS,
		OFF_OFFTHEBALL,
		OFF_FINISH,		// 마무리
		DEF_TACKLE,
		DEF_POSITIONING,
		DEF_MARKING,
		DEF_CONCENTRATION,
		PHY_VELOCITY,	// 속도
		PHY_AGILITY,	// 민첩
		PHY_STAMINA,
		PHY_STRENGTH,
		TEC_DRIBBLE,
		TEC_HEADING,
		TEC_TECHNIQUE,	// 기술
		TEC_CROSS,
		MEN_DECISION,	// 판단력
		MEN_ANTICIPATION,
		MEN_DETERMINATION,
		MEN_LEADERSHIP,	// 리더쉽
		GK_HANDLING,	// 핸들링
		GK_COMMUNICATION,
		GK_REFLEX,
		GK_GOALKICK,
		END,
		COUNT = END,
	}

	/// <summary>
	/// MAX (6) is the number of categories.
	/// </summary>
	public enum E_PLAYER_AB_TYPE_CATEGORY
	{
		OFF = 0,
		DEF,
		PHY,
		TEC,
		MEN,
		GK,
		MAX,
		COUNT = MAX,
	}

	/// <summary>
	/// MAX (4) is the number of simple positions.
	/// </summary>
	public enum E_PLAYER_POS_SIMPLE : byte
	{
		FW = 0,
		MF,
		DF,
		GK,
		MAX,
	}

	/// <summary>
	/// MAX (16) counts the detailed positions. GK is 15 here but 3 in E_PLAYER_POS_SIMPLE, so a
	/// value cannot be cast from one enum to the other.
	/// </summary>
	public enum E_PLAYER_POS_AB : byte
	{
		ST = 0,		// 센터 포워드
		LWF,		// 왼쪽 윙포워드
		RWF,		// 오른쪽 윙포워드
		CAM,		// 공격형 미드필더
		LWM,		// 왼쪽 윙어
		RWM,		// 오른쪽 윙어
		CM,			// 중앙 미드필더
		LM,			// 왼쪽 미드필더
		RM,			// 오른쪽 미드필더
		CDM,		// 수비형 미드필더
		LWB,		// 왼쪽 윙백
		RWB,		// 오른쪽 윙백
		CB,			// 중앙 수비수
		LB,			// 왼쪽 측면 수비수
		RB,			// 오른쪽 측면 수비수
		GK,			// 골키퍼 
		MAX,
		COUNT = MAX,
	}

	public enum E_RESULT_REWARD_KIND_TYPE
	{
		OPEN = 0,
		CLOSE,
		MAX,
	}

	/// <summary>
	/// MAX equals the number of languages, 7.
	/// </summary>
	public enum LanguageType
	{
		ENG = 0,
		KOR = 1,
		DEU = 2,
		FRA = 3,
		ITA = 4,
		TUR = 5,
		RUS = 6,
		MAX = 7,
	}

	// NOTE : DB에 저장되는 값이므로 순서를 바꾸면 안됨. 
	// 나라 테이블 INT TNation 참조
	public enum E_NATION
	{
		/// <summary>
		/// Countries start at 1 and regions at 1001, which keeps the two ranges apart; 0 is not a
		/// member.
		/// </summary>
		KOREA = 1,
		ENGLAND = 2,
		ITALY = 3,
		SPAIN = 4,
		NETHERLAND = 5,
		FRANCE = 6,
		BRAZIL = 7,
		ARGENTINA = 8,
		WALES = 9,
		BELGIUM = 10,
		URUGUAY = 11,
		GERMANY = 12,

		EURO = 1001,
		SOUTH_AMERICA = 1002,
		NORTH_AMERICA = 1003,
		ASIA = 1004,
		AFRICA = 1005,
		OCEANIA = 1006,
	}

	public enum E_LOGIN_RESULT_T
	{
		/// <summary>
		/// Only the first two values are explicit and the rest count up by one, e.g.
		/// _LOGIN_RESULT_CHK_IP is 10. Inserting a member shifts every later code.
		/// </summary>
		_LOGIN_RESULT_NOERROR = (0),	// 에러 없음.
		_LOGIN_RESULT_MEMORY = (1),	// 메모리
		_LOGIN_RESULT_POST_MOBILEPLATFORM,	// 메세지 구조중에 MobilePlatform 을 체크
		_LOGIN_RESULT_MOBILEPLATFORM_FAIL,	// MobilePlatform 이 게스트 계정 혹은 Google Play, Apple Store 의 조건조차 맞지 않음
		_LOGIN_RESULT_MOBILEPLATFORM_LOGIN_FAIL,	// MobilePlatform Google Play, Apple Store 로그인 인증시에 실패
		_LOGIN_RESULT_MOBILEPLATFORM_REGISTER_FAIL,	// MobilePlatform Google Play, Apple Store 최초 접속(계정생성) 실패
		_LOGIN_RESULT_NO_DBSESSION,	// 시간내에 DB 세션을 얻지 못함.
		_LOGIN_RESULT_PREPARE_DBSESSION,	// SQL문장 준비 실패.
		_LOGIN_RESULT_BIND_DBSESSION,		// DB 세션에 파라메터 바인드 실패.
		_LOGIN_RESULT_QUERY_EXECUTION,		// 쿼리 실행 실패(DB 장비 문제임. 혹은 로직에서 정확한 타입을 아닌것을 Bind 하면 발생 가능성 있음)
		_LOGIN_RESULT_CHK_IP,	// 접속 IP가 블록된 상태임.
		_LOGIN_RESULT_ALREADY_REGKEY,	// 이미 계정이 생성된 상태로 로그인을 시도함.
		_LOGIN_RESULT_ALREADY_ANOTHER_REGKEY,	// ANOTHER 로그인이 시도됨.
		_LOGIN_RESULT_REGKEY,	// 신규 계정 생성에 실패.
		_LOGIN_RESULT_REGLOGINID,	// 신규 로그인 키 생성에 실패
		_LOGIN_RESULT_NOSERVERSHARDING,	// 샤딩 서버 정보를 찾을 수 없는 상황.
		_LOGIN_RESULT_SETEXTINFO,	// 확장 필드 획득에 실패.
		_LOGIN_RESULT_NO_USER,	// 사용자가 존재하지 않음.
		_LOGIN_RESULT_DB_ERROR,	// 로그인 DB 연결 에러
		_LOGIN_RESULT_BLOCK_USER,	// 블럭 된 사용자
		_LOGIN_RESULT_MOBILEPLATFORM_LOGIN2_FAIL,	// 사용자 인증(PlatformID, PlatformUID, AccessToken)
		_LOGIN_RESULT_BLOCK_OSTYPE,	// 블록 된 OS
		_LOGIN_RESULT_INVALID_AUTHTOKEN,	// Invalid Authentication Token.
		_LOGIN_RESULT_INVALID_PASSWORD,
		_LOGIN_RESULT_INVALID_AUTHTOKEN2,	// Invalid Authentication Token2.
		_LOGIN_RESULT_FACEBOOK_INVALID_EMAIL,	// Invalid email address.
		_LOGIN_RESULT_DUPLICATE_EMAIL,			// duplicate email address.
		_LOGIN_RESULT_EMAIL_DOMAIN_FAIL,//Email domain is not allowed.
	}

	// NOTE : DB에 저장되는 값이므로 순서를 바꾸면 안됨. 
	public enum E_PLAYER_QUALITY
	{
		LOW = 0,
		MID,
		HIGH,
	}

	// NOTE : DB에 저장되는 값이므로 순서를 바꾸면 안됨. 
	// CMatchInfo::SendToSatellite() 메서드를 검색해보면 이 순서대로 보냄
	// UI에 정보를 갱신할 때도 이 순서로 받으면 됨
	public enum E_MP_RES : byte
	{
		MATCH_INFO = 0,
		OTHER_TEAMINFO,
	}

	public enum E_REWARD_ICON
	{
		SHOW = 0,
		HIDE,
	}

	public enum E_MATCHTYPE
	{
		RESULT = 0,
		READY,
		PLAY,
		INFO,		// 다른유저 정보보기
		REPLAY,
		PLAY_TIMESPENT,
	}

	/// <summary>
	/// 선수의 상태를 포함하고 있는 유저 인터페이스를 활성화 시킬 것인지에 대한 enumerator.
	/// </summary>
	public enum E_PLAYER_UI_VISIBLE
	{
		ALL = 0,	// 모두 활성화.
		HAVEBALL,	// 공 소유 시 활성화.
		MINE,		// 내 선수일 경우 활성화.
		SHOW,
	}

	public enum E_QUEST_REWARD : byte
	{
		FUND = 0,
		POINT = 1,
		LETTER_BOX_GROUP_ID = 2,
		COIN = FUND,
	}

	/// <summary>
	/// Arguments arrive untyped in an object array, so the handler must know their order and types.
	/// </summary>
	internal delegate void TweenRender(object[] obj);
}
