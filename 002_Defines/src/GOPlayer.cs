/*
 * Moves and animates one player figure of the match view. UpdateTime or MoveTo sets a target,
 * speed and motion animation, and Update steps the figure there each frame, snapping it on
 * arrival. Kick, GKCatch and Ceremony set one-shot animation states that motion cannot overwrite
 * for TERM_ACTION seconds. SetEvent and SetActionEvent queue a delayed look at the ball or
 * animation change. Static fields are shared by every figure and cleared by DeDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class GOPlayer : MonoBehaviour
{
	public enum PLAYER_ANIM_STATE
	{
		IDLE = 0,
		RUN,
		KICK,
		HEADER,
		WALK,
		CATCH,
		CEREMONY,
		COLLIDE,
		COLLIDED,
		FOUL,
		FOULED,
		VICTORY_01,
		VICTORY_02,
		VICTORY_03,
		DEFEAT,
		DRAW,
	}

	public enum PLAYER_EVENT
	{
		NONE = -1,
		LOOK_BALL,
	}

	// A one-shot action (kick, foul, ...) is not replaced by the running animation before this many seconds.
	public const float TERM_ACTION = 1.0f;
	// Closer than this to the target counts as standing on it.
	public const float ARRIVE = 0.1f;

	// Object indices of the match engine: 1-18 are the away side, 19 and up the home side, 0 is nobody.
	public static int LEFT_GOAL_KEEPER;
	public static int RIGHT_GOAL_KEEPER;
	public static int LastPlayer;
	/// <summary>
	/// Time.time of the last Kick with intention 0 and a kick or header intention notice.
	/// </summary>
	public static float tickShoot;

	/// <summary>
	/// Uniform textures shared by all figures, each held once; clearing the list does not destroy
	/// the textures themselves.
	/// </summary>
	private static List<Texture2D> _listTexture = new List<Texture2D>();

	public exSprite _sprMinimapIcon;
	public GameObject objIcon;
	public exSprite _spr2D;
	public GameObject _go3D;
	public T3DynamicFont _fontName;
	public T3DynamicFont _fontNumber;
	public GameObject _goHP;

	public int _iIdx;
	public int _iHealth;
	public bool _b3D = true;
	public bool _bHighPolygon;
	public bool _bUpperAni;
	public string _strGloves;
	public Defines.E_PLAYER_QUALITY _eQuality;
	public Defines.STPlayer _stPlayer;
	public PLAYER_ANIM_STATE _eAniState = PLAYER_ANIM_STATE.IDLE;

	private Texture2D _tex2D;
	private Texture2D _tex3D;

	/// <summary>
	/// _fMoveDelay counts down before motion starts, _eMoveAni is shown while moving, and _fAniTime
	/// is when the last animation state was set.
	/// </summary>
	private bool _bMove;
	private Vector3 _vecTarget;
	private float _fSpeed;
	private float _fMoveDelay;
	private PLAYER_ANIM_STATE _eMoveAni;
	private float _fAniTime;

	private int _iEvent = (int)PLAYER_EVENT.NONE;
	private float _fEventTime;
	private int _iActionEvent = -1;
	private float _fActionEventTime;

	public static void DeDestroy()
	{
		LEFT_GOAL_KEEPER = 0;
		RIGHT_GOAL_KEEPER = 0;
		LastPlayer = 0;
		tickShoot = 0.0f;
		DestroyTexture();
	}

	public static void DestroyTexture()
	{
		_listTexture.Clear();
	}

	public void SetInfo(Defines.STPlayer stPlayer)
	{
		_stPlayer = stPlayer;
		SetHealth(stPlayer.iHealth);
	}

	public void UpdateIDX(int iIdx)
	{
		_iIdx = iIdx;
		// Shirt number from the engine index: 1 to 18 show as they are, higher indexes drop 18, so
		// 20 shows 2.
		_fontNumber.text = (iIdx < 19 ? iIdx : iIdx - 18).ToString();
	}

	public void SetName(string strName)
	{
		_fontName.text = strName;
	}

	public void SetNameVisible(bool bVisible)
	{
		_fontName.gameObject.SetActive(bVisible);
	}

	public void SetHealth(int iHealth)
	{
		_iHealth = iHealth;
		// The bar's x scale is health clamped to 0-100 over 100: 135 gives 1.0, 40 gives 0.4,
		// while _iHealth keeps the raw value.
		_goHP.transform.localScale = new Vector3(Mathf.Clamp(iHealth, 0, 100) / 100.0f, 1.0f, 1.0f);
	}

	public void SetHPVisible(bool bVisible)
	{
		_goHP.SetActive(bVisible);
	}

	public void SetUniformImage(Texture2D tex2D, Texture2D tex3D)
	{
		_tex2D = tex2D;
		_tex3D = tex3D;
		if (null != tex2D && !_listTexture.Contains(tex2D))
		{
			_listTexture.Add(tex2D);
		}
		if (null != tex3D && !_listTexture.Contains(tex3D))
		{
			_listTexture.Add(tex3D);
		}
		SetTexture();
	}

	// The 3D model and its uniform texture are missing art; the 2D icon wears the 2D uniform.
	public void SetTexture()
	{
		AMisc.SetImage(_spr2D, _tex2D);
	}

	public void SetGKGloves(string strGloves)
	{
		_strGloves = strGloves;
	}

	public void Set3DQuality(Defines.E_PLAYER_QUALITY eQuality)
	{
		_eQuality = eQuality;
		_bHighPolygon = eQuality == Defines.E_PLAYER_QUALITY.HIGH;
	}

	public void ClearHighPolygonMesh()
	{
		_bHighPolygon = false;
	}

	public void Set3D(bool b3D)
	{
		_b3D = b3D;
		_go3D.SetActive(b3D);
		_spr2D.gameObject.SetActive(!b3D);
		if (!b3D)
		{
			// Kick and LookAtFlat turn only 3D figures, so leaving 3D clears any facing they set.
			transform.rotation = Quaternion.identity;
		}
	}

	public void Resetting2DIcon(bool bActive)
	{
		_sprMinimapIcon.gameObject.SetActive(bActive);
	}

	// Walks to vTarget at iSpeed engine units a second, starting after fDelay seconds.
	public void MoveTo(Vector3 vTarget, int iSpeed, float fDelay)
	{
		_vecTarget = vTarget;
		// FIELD_SCALE turns engine units into field units; iSpeed 10 moves 10 × FIELD_SCALE field
		// units a second.
		_fSpeed = iSpeed * GoBall.FIELD_SCALE;
		_fMoveDelay = fDelay;
		_eMoveAni = PLAYER_ANIM_STATE.WALK;
		_bMove = true;
	}

	// Called each frame of play after the engine has stepped: the player heads for its engine position and
	// reaches it within one engine step. Before the engine's first frame there is no position to read.
	public void UpdateTime(int iIdx)
	{
		_iIdx = iIdx;
		if (0 == FcmCallback.GetCurrentFrameCount())
		{
			return;
		}

		_vecTarget = new Vector3(FcmCallback.GetObjectX(iIdx) * GoBall.FIELD_SCALE, 0.0f, FcmCallback.GetObjectZ(SharedData.iReserve, iIdx) * GoBall.FIELD_SCALE);
		// Distance over AI_TIME makes the figure arrive as the next engine step starts; 3 units
		// with an AI_TIME of 0.1 gives 30 units a second.
		_fSpeed = Vector3.Distance(transform.localPosition, _vecTarget) / AiManager.AI_TIME;
		_fMoveDelay = 0.0f;
		_eMoveAni = PLAYER_ANIM_STATE.RUN;
		_bMove = true;
	}

	public void SetEvent(int iEvent, float fDelay)
	{
		_iEvent = iEvent;
		_fEventTime = Time.time + fDelay;
	}

	public void SetActionEvent(int iAniState, float fDelay)
	{
		_iActionEvent = iAniState;
		_fActionEventTime = Time.time + fDelay;
	}

	public void Kick(int iNotiType, int iIntention, int iTeam, int iTarget, float fAngleDegree)
	{
		LastPlayer = _iIdx;

		GoBall scrBall = MPGame._this._scrBall;
		// Only the holder releases the ball; LastPlayer still records the kicker when another
		// figure holds it.
		if (scrBall.IsHeldBy(this))
		{
			scrBall.Detach();
			_bUpperAni = false;
		}

		Defines.eGSIM_NOTI eNoti = (Defines.eGSIM_NOTI)iNotiType;
		if (0 == iIntention && (eNoti == Defines.eGSIM_NOTI.KICK_INTENTION || eNoti == Defines.eGSIM_NOTI.HEADER_INTENTION))
		{
			tickShoot = Time.time;
		}

		if (_b3D)
		{
			// The engine angle becomes a Y rotation of 90 minus it: 0° faces 90°, 90° faces 0°.
			transform.rotation = Quaternion.Euler(0.0f, 90.0f - fAngleDegree, 0.0f);
		}

		SetAni(eNoti == Defines.eGSIM_NOTI.HEADER_INTENTION ? PLAYER_ANIM_STATE.HEADER : PLAYER_ANIM_STATE.KICK);
	}

	public void GKCatch()
	{
		LastPlayer = _iIdx;
		MPGame._this._scrBall.Attach(this);
		_bUpperAni = true;
		SetAni(PLAYER_ANIM_STATE.CATCH);
	}

	public void RemoveUpperAni()
	{
		_bUpperAni = false;
	}

	public void Ceremony()
	{
		SetAni(PLAYER_ANIM_STATE.CEREMONY);
	}

	private void SetAni(PLAYER_ANIM_STATE eAniState)
	{
		_eAniState = eAniState;
		_fAniTime = Time.time;
	}

	private bool IsMoveAni()
	{
		return _eAniState == PLAYER_ANIM_STATE.IDLE || _eAniState == PLAYER_ANIM_STATE.RUN || _eAniState == PLAYER_ANIM_STATE.WALK;
	}

	private void LookAtFlat(Vector3 vPos)
	{
		Vector3 vDir = vPos - transform.position;
		vDir.y = 0.0f;
		if (!_b3D || vDir.magnitude < 0.01f)
		{
			return;
		}
		transform.LookAt(transform.position + vDir, Vector3.up);
	}

	void Update()
	{
		float fNow = Time.time;

		// Each event fires once when its time comes, then clears; a look event with no running
		// MPGame is dropped.
		if (_iEvent != (int)PLAYER_EVENT.NONE && fNow >= _fEventTime)
		{
			if (_iEvent == (int)PLAYER_EVENT.LOOK_BALL && null != MPGame._this)
			{
				LookAtFlat(MPGame._this._scrBall.transform.position);
			}
			_iEvent = (int)PLAYER_EVENT.NONE;
		}

		if (_iActionEvent >= 0 && fNow >= _fActionEventTime)
		{
			SetAni((PLAYER_ANIM_STATE)_iActionEvent);
			_iActionEvent = -1;
		}

		if (!_bMove)
		{
			return;
		}

		// While delayed the figure stays still; motion starts the frame after the countdown
		// reaches 0 or below.
		if (_fMoveDelay > 0.0f)
		{
			_fMoveDelay -= Time.deltaTime;
			return;
		}

		// Idle, run and walk states can be replaced at once, a one-shot state only after
		// TERM_ACTION seconds: a kick set at 5.0 holds until past 6.0.
		bool bAniFree = IsMoveAni() || fNow - _fAniTime > TERM_ACTION;
		Vector3 vPos = transform.localPosition;
		Vector3 vDir = _vecTarget - vPos;
		float fDist = vDir.magnitude;
		float fStep = _fSpeed * Time.deltaTime;
		// Snapping when this frame's step reaches or passes the target, or within ARRIVE, keeps
		// the figure from overshooting.
		if (fDist <= fStep || fDist < ARRIVE)
		{
			transform.localPosition = _vecTarget;
			_bMove = false;
			if (bAniFree)
			{
				_eAniState = PLAYER_ANIM_STATE.IDLE;
			}
			return;
		}

		// fStep / fDist scales the whole offset down to this frame's step along the same
		// direction.
		transform.localPosition = vPos + vDir * (fStep / fDist);
		LookAtFlat(transform.position + vDir);
		if (bAniFree)
		{
			_eAniState = _eMoveAni;
		}
	}
}
