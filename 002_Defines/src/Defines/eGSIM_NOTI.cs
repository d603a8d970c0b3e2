using UnityEngine;

namespace Defines
{
public enum eGSIM_NOTI
{
	/// <summary>
	/// NONE is -1 so that TEAM_2_SCORE, the first real notification, is 0.
	/// </summary>
	NONE = -1,

	/// <summary>
	/// Values are implicit, so inserting a member renumbers everything after it, e.g. FOUL is
	/// currently 37.
	/// </summary>
	TEAM_2_SCORE,			// 팀 2점 획득 (MatchInfo, MatchTeamInfo, MatchPlayerInfo)
	HP,						// Hp 변경 (MatchInfo => MatchTeamInfo)
							// 슛
	SHOOT_SHOOT_ON_TARGET,	// 공격, 유효슈팅, 슈팅 개수 증가 (MatchInfo => MatchTeamInfo, MatchInfo => MatchPlayerInfo )
	TACKLE,					// 태클 수 증가 (MatchInfo => MatchPlayerInfo)
	SCORE,                  // 실제 점수 (MatchInfo, MatchTeamInfo, MatchPlayerInfo) 
	SHOOT_ON_TARGET,		// 유효 슈팅 수 증가 (MatchPlayerInfo)
	ASSIST,					// 어시스트 수 증가 (MatchPlayerInfo)
							// 패스
	PASS_TRY_SUC,			// 패스 시도, 수신, 실패 개수 증가 (MatchTeamInfo => MatchPlayerInfo)
	INTERCEPT,				// 인터셉트 (MatchTeamInfo => MatchPlayerInfo)
	SUBIN_SUBOUT,			// 선수 교체 (MatchTeamInfo)
	POINT,					// 경기력 (MatchInfo)
							// 찬스, 슈팅
	PLAYMODE,				// 경기 모드 (MatchInfo)
							// 볼 포제션
	POSS_BALL,				// 볼 포제션 (MatchTeamInfo)
	POSS_ATT,				// 공격지역 포제션 (MatchTeamInfo)
	POSS_SEC_1,				// 1영역 포제션 (MatchTeamInfo)
	POSS_SEC_2,				// 2영역 포제션 (MatchTeamInfo)
	POSS_SEC_3,				// 3영역 포제션 (MatchTeamInfo)
						// 팀 기록
	TEAM_RECORD_SHOOT_ON_TARGET,			// 유효 슈팅 (MatchTeamInfo)
	TEAM_RECORD_SHOOT,						// 슈팅 (MatchTeamInfo)
	TEAM_RECORD_CORNER,						// 코너 킥 (MatchTeamInfo)
	TEAM_RECORD_FREE,						// 프리킥 (MatchTeamInfo)
	TEAM_RECORD_FOUL,						// 파울 (MatchTeamInfo)
	TEAM_RECORD_PASS,						// 패스 수신 (MatchTeamInfo)
	TEAM_RECORD_PASS_TRY,					// 패스 시도 (MatchTeamInfo)
	TEAM_RECORD_INTERCEPT,					// 인터셉트 (MatchTeamInfo)
	TEAM_RECORD_TACKLE_SUCCESS,				// 태클 성공 (MatchTeamInfo)
	TEAM_RECORD_TACKLE_YELLOWCARD,			// 태클 실패 후 옐로우 카드 (MatchTeamInfo)
	TEAM_RECORD_TACKLE_REDCARD,				// 태클 실패 후 레드 카드 (MatchTeamInfo)
	TEAM_PENALTY_SHOOT_OUT,					// 승부차기 결과 (MatchTeamInfo)
							// 선수 기록
	PLAYER_RECORD_LOSE_A_POINT,				// 팀 2점 획득시 상대팀 선수 득점 반영 (MatchPlayerInfo)
	SOUND_PLAY,								// 각종 사운드 플레이 요청 시
	TEAM_RECORD_INJURY_FIRST,				// 퇴장 선언
	TEAM_RECORD_INJURY_SECOND,				// 퇴장 선수 교체전에 다른 선수가 퇴장 하였을 경우 (동시 퇴장 선언)
							// 팀 정보가 바뀌어야 할때 Event
	CHANGE_POSITION,		// 선수, 팀의 위치 정보가 변경
	CHANGE_FRICTION,		// 선수의 속도 (마찰력) 변경
	KICK_INTENTION,			// 골을 먹인 팀의 선수가 킥 의사 보냄
	HEADER_INTENTION,		// 골을 먹인 팀의 선수가 헤더 의사 보냄

	FOUL,					// 반칙 발생
	DEADBALL_KICKER,		// 반칙후 양팀 선수들 데드볼 위치로 이동 후 킥커 설정 결과
	FREEKICK_PK,            // 동작후 상대편 선수 태우기
	WHISTLEKIND,			// 태클,헤딩 성공후 휘슬 결과
	KICKER,					// 슛 시도 (사운드 플레이 요청 후에 발생)
	FOUL_PLAYER,			// 태클, 충돌 후 카드 상태 즉시 연출 메시지

	INJURY,					// 선수 부상

	/// <summary>
	/// This is a separate value from SUBIN_SUBOUT (9), which carries the team-side substitution.
	/// </summary>
	SUBIN_SUBOUT_EVENT,		// 선수 교체
	CARD,					// 경고 씨뮬레이터 후 연출 메시지

	CHECK_INJURE,			// AI 선수 활성화 체크 이벤트

	SHOUT_TACTICS_ACTIVATED,	// 외침 전술 활성화
	SHOUT_TACTICS_DEACTIVATED,	// 외침 전술 비활성화

	TEAM_SUBWAIT,			// 서브 대기자교체전에 퇴장하면 대기 할 수 있는 메시지

}
}
