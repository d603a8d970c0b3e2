/*
 * Drives a single match screen: it builds both squads of player objects, runs a state machine from
 * the introduction through both halves to the walk-out, and turns notifications from the match
 * simulation (kicks, play modes, substitutions, scores, health) into animation, sound, score board
 * and popup updates. Awake picks the weather and creates the 3D ground, Start parks the HUD off
 * screen and calls State_Init, and Update then advances the state each frame while Update3D runs
 * the intro timers, delayed weather setup and the emblem fade. The static _this, the static field
 * constants, SMatch and SharedData carry state to other classes. Switching between 2D and 3D goes
 * through Setup2D3D. The result screen opens once the game-over play mode has started result
 * polling and result data arrives, and OnDestroy restores global time scale, background and sounds
 * and unloads the match asset bundles.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;

public class MPGame : PopupScene
{
	/// <summary>
	/// Kinds of referee event worked out in Noti_Kick; only YELLOW, RED and FOUL reach the foul
	/// popup there, and the other values are computed without being shown by this class.
	/// </summary>
	public enum E_FOUL_TYPE
	{
		NONE = -1,
		YELLOW,
		RED,
		FOUL,
		OFFSIDE,
		THROWIN, CORNER_KICK, FREE_KICK, GOAL_KICK, PENALTY_KICK
	}

	/// <summary>
	/// Screen states in the order they occur; the order matters because Setup2D3D tests _eState
	/// &lt; FIRST_BEFORE to detect a replay that is still in its introduction.
	/// </summary>
	public enum eSTATE
	{
		INIT,
		INTRODUCTION1,
		INTRODUCTION2,
		INTRODUCTION3,
		FIRST_BEFORE,
		FIRST_HALF,
		HALF_BEFORE, SECOND_HALF,
		WALK_OUT,
		GAMEOVER
	}

	/// <summary>
	/// Live instance, set in Awake and cleared at the end of OnDestroy; static helpers such as
	/// GetPlayerList read the lists through it, so they only work while the scene exists.
	/// </summary>
	public static MPGame _this;

	/// <summary>
	/// Time.timeScale factors that are multiplied by fPlaySpeed: play runs at 1.3 and intro and
	/// ceremonies at 1.0, so with fPlaySpeed 1 a 13 second stretch of play passes in 10 real
	/// seconds.
	/// </summary>
	public const float TIME_SCALE_INTRO = 1.0f;
	public const float TIME_SCALE_PLAY = 1.3f;
	public const float TIME_SCALE_CEREMONEY = 1.0f;
	public const float TIME_SCALE_NORMAL = 1.0f;

	/// <summary>
	/// Field dimensions in world units; the half values are the widths divided by two (105 / 2 =
	/// 52.5 and 68 / 2 = 34).
	/// </summary>
	public static float STADIUM_FIELD_WIDTH_X = 105.0f;
	public static float STADIUM_FIELD_WIDTH_Z = 68.0f;
	public static float STADIUM_FIELD_HALF_WIDTH_X = 52.5f;
	public static float STADIUM_FIELD_HALF_WIDTH_Z = 34.0f;
	public static float STADIUM_FIELD_MAX_X = STADIUM_FIELD_WIDTH_X;
	public static float STADIUM_FIELD_MIN_X = -STADIUM_FIELD_WIDTH_X;
	public static float STADIUM_FIELD_MAX_Z = STADIUM_FIELD_WIDTH_Z;
	public static float STADIUM_FIELD_MIN_Z = -STADIUM_FIELD_WIDTH_Z;
	public static float GOAL_POST_WIDTH = 7.3f;
	public static float GOAL_POST_HEIGHT = 2.44f;

	public static float MOTION_SCALE = 7.85f;
	public static float DEFAULT_GAME_SPEED = 1.1777f;
	public static float fPlaySpeed = 1.0f;
	public static int PLAYER_COUNT = 11;
	/// <summary>
	/// List slots of each side's current goalkeeper; State_Init sets both to 0, and
	/// Noti_ChangePlayer moves one to the substitute when a keeper is replaced.
	/// </summary>
	public static int _iLeftListGK = -1;
	public static int _iRightListGK = -1;

	/// <summary>
	/// Four points at the corners of a 200 by 200 square centred on the origin.
	/// </summary>
	public static Vector3[] vecLightPos = {
		new Vector3(100.0f, 0.0f, 100.0f),
		new Vector3(-100.0f, 0.0f, 100.0f),
		new Vector3(100.0f, 0.0f, -100.0f),
		new Vector3(-100.0f, 0.0f, -100.0f)
	};

	//낮 밤
	public static int nWeather = 4;
	public const float SHADOW_RADIUS = 1200.0f;
	public Vector3 vecDayRoofShadowCenter = new Vector3(155, 0, -1265.0f);

	/// <summary>
	/// Ground extents in the scale used by the penalty rectangles, ten times the field half widths
	/// (52.5 becomes 525 and 34 becomes 340).
	/// </summary>
	public const float GROUND_HALF_WIDTH = 525.0f;
	public const float GROUND_HALF_HEIGHT = 340.0f;
	public const float PENALTY_AREA_WIDTH = 165;
	public const float PENALTY_AREA_HEIGHT = 403.2f;

	/// <summary>
	/// Penalty area rectangles, left then right: the left one spans x from -525 to -360, the right
	/// one from 360 to 525, and both span y from -201.6 to 201.6.
	/// </summary>
	public Rect[] rtPenaltyArea = {
		new Rect(-GROUND_HALF_WIDTH, -PENALTY_AREA_HEIGHT / 2f, PENALTY_AREA_WIDTH, PENALTY_AREA_HEIGHT),
		new Rect(GROUND_HALF_WIDTH - PENALTY_AREA_WIDTH, -PENALTY_AREA_HEIGHT / 2f, PENALTY_AREA_WIDTH, PENALTY_AREA_HEIGHT)
	};


	/// <summary>
	/// Slots that FindSignBoard fills with three sign boards found by name; a name that
	/// GameObject.Find does not find leaves null in its slot.
	/// </summary>
	const int NUM_HIDE_SIGN_BOARD = 3;
	protected GameObject[] SignBoard = new GameObject[NUM_HIDE_SIGN_BOARD];
	/// <summary>
	/// Weather indexes chosen in Awake and dispatched by InitWeather; NUM_WEATHER is the modulus of
	/// the team id formula, so a non-negative sum yields 0 to 5.
	/// </summary>
	public const int WEATHER_DUSK = 0;
	public const int WEATHER_CLOUDY = 1;
	public const int WEATHER_RAIN = 2;
	public const int WEATHER_SNOW = 3;
	public const int WEATHER_DAY = 4;
	public const int WEATHER_NIGHT = 5;
	public const int NUM_WEATHER = 6;

	/// <summary>
	/// Simulation speed handed to the AI manager in Awake, starting at DEFAULT_GAME_SPEED.
	/// </summary>
	public float _iGameSpeed;
	public GameObject _goControlSpeed;

	/// <summary>
	/// Both sides' 18 player slots, built in State_Init and indexed by formation position with slot
	/// 0 as goalkeeper; FindPlayer maps TReferee.HOME to the left list and the other team to the
	/// right list.
	/// </summary>
	[HideInInspector]
	public List<PlayerManager> _listLeft;
	[HideInInspector]
	public List<PlayerManager> _listRight;

	public GoBall _scrBall;
	public AiManager _aiManager;

	public Camera _cameraField;
	public ScoreBoard _scoreBoard;
	public GameObject _goField;

	/// <summary>
	/// True while the 3D view is active; State_Init loads it from the 3DPLAY preference, and
	/// OnDestroy sets it back to true.
	/// </summary>
	[HideInInspector]
	public bool _b3DPlay = false;
	[HideInInspector]
	public FieldCamera _cameraLook;
	public SmoothFollow ceremoneyCam;
	/// <summary>
	/// Time.time sampled at the start of each Update3D; the intro timers and the emblem fade
	/// measure from it.
	/// </summary>
	[HideInInspector]
	public float tickNow;

	/// <summary>
	/// Set once InitWeather has applied the weather; Setup2D3D clears it so the weather is applied
	/// again when the view switches to 3D.
	/// </summary>
	private bool bInitWeather = false;

	[HideInInspector]
	public bool _bCheckShoot;

	public GameObject fieldCamParents;

	public ObjectBG[] prefabGround;

	public GameObject objSnow;
	public GameObject objRain;

	protected ParticleContainer partFireWork;
	public ParticleContainer prefabFireWork;

	public GameObject crowdRoot;

	/// <summary>
	/// Lets WeatherNight start the fireworks only on its first run, even though Setup2D3D can apply
	/// the weather again later.
	/// </summary>
	private bool bFireWorkPlayOnce = false;

	/// <summary>
	/// Seconds of scaled game time: StartIntro runs TERM_INTRO after State_Init and StartGame runs
	/// TERM_START_AI after it, and the emblem fade also lasts TERM_START_AI.
	/// </summary>
	private const float TERM_INTRO = 2.5f;
	private const float TERM_START_AI = 8f;
	/// <summary>
	/// Indexes into _goBG3D.objChild of the two objects that show the team emblems during the intro
	/// fade.
	/// </summary>
	private const int EMBLEM_LEFT = 19;
	private const int EMBLEM_RIGHT = 20;

	private const float TICK_INTRO = 5.0f;

	/// <summary>
	/// Intro timestamps where zero means idle; Update3D only fires a timer while its value is above
	/// zero, and each handler resets its own value, so each timer fires once.
	/// </summary>
	private float tickIntro;
	private float tickStartIntro;

	/// <summary>
	/// Latest score from Noti_Score, compared in GameOver3D to choose the end-of-match animations.
	/// </summary>
	private int nScoreL;
	private int nScoreR;

	/// <summary>
	/// Start time of the emblem fade; zero means the emblems are not fading.
	/// </summary>
	private float fStartEmblem;

	public ObjectBG _goBG3D;

	private GameObject _goGoal2DL;
	private GameObject _goGoal2DR;

	public T3Button _btn2D3D;
	public T3Button _btnCompPlayer;
	public T3Button _btnPredict;
	public T3SpriteButton _btnSetting;
	public T3Button _btnChange;
	public GameObject _btnTactics;
	public T3DynamicFont _fontTactics;
	public MatchDirection _direction;
	public T3Button _btnSkip;


	/// <summary>
	/// Current screen state, advanced both by Update's state handlers and by play-mode
	/// notifications.
	/// </summary>
	public eSTATE _eState = eSTATE.INIT;

	/// <summary>
	/// Goal popups for each end, found by name in Awake; Mode_Goal picks one from the half and the
	/// scoring side.
	/// </summary>
	private EvtGoal _evtGoalL;
	private EvtGoal _evtGoalR;
	public EvtFoul _evtFoul;
	public EvtPossession _evtPossession;
	public EvtShootLog _evtShootLog;
	public EvtKickoff _evtKickoff;

	private GameObject _goGoal;
	public BroadCast _broadcast;

	[HideInInspector]
	public GameObject _goPlayerName;

	/// <summary>
	/// Player named by the latest kick notification; Noti_ChangePlayer clears it if that player is
	/// substituted off.
	/// </summary>
	private PlayerManager _stHaveGoal;

	/// <summary>
	/// Player credited when a Goal play mode arrives; Noti_Kick sets it together with _stHaveGoal.
	/// </summary>
	private PlayerManager _stMPlayerGoal;

	/// <summary>
	/// Ball and base cameras found by name in Awake; in 2D the player name label takes the ball
	/// camera's orientation.
	/// </summary>
	public static Camera _cameraBall;
	public static Camera _cameraPlay;

	/// <summary>
	/// True between a half's setup and its first PlayOn; the PlayOn handlers use it to move
	/// FIRST_BEFORE to FIRST_HALF, or HALF_BEFORE to SECOND_HALF, exactly once.
	/// </summary>
	private bool _bBeforeHalf;

	/// <summary>
	/// Last play mode received; Noti_PlayMode stores it only after calling PlayModeChange3D, so
	/// that method still sees the previous mode.
	/// </summary>
	[HideInInspector]
	public Defines.EFmtPlayMode _ePlayMode;

	/// <summary>
	/// Uniform textures loaded in State_Init from the uniform bundle: H and A are the home and away
	/// outfield kits, GK the goalkeeper kits, each as a 2D texture and a _3d variant.
	/// </summary>
	[HideInInspector]
	public Texture2D _tex2DUniformH;
	[HideInInspector]
	public Texture2D _tex2DUniformA;
	[HideInInspector]
	public Texture2D _tex2DUniformGKH;
	[HideInInspector]
	public Texture2D _tex2DUniformGKA;
	[HideInInspector]
	public Texture2D _tex3DUniformH;
	[HideInInspector]
	public Texture2D _tex3DUniformA;
	[HideInInspector]
	public Texture2D _tex3DUniformGKH;
	[HideInInspector]
	public Texture2D _tex3DUniformGKA;

	/// <summary>
	/// Emblem ids of the home and away teams, set in State_Init according to whether the user plays
	/// at home.
	/// </summary>
	private int _iEmblemHome;
	private int _iEmblemAway;

	/// <summary>
	/// Lineups used to map players to formation indexes; State_Init copies eLineUp1 to the left and
	/// eLineUp2 to the right whichever side the user is on.
	/// </summary>
	private Defines.E_LINEUP _eLineUpLeft;
	private Defines.E_LINEUP _eLineUpRight;

	/// <summary>
	/// Result polling state: while _bResultCheck is set, Update checks once per real second for
	/// arrived result data and counts the checks up to 60.
	/// </summary>
	private int _iResultCnt = 0;
	private float _fResultCheckTime = 0f;
	public bool _bResultCheck = false;

	/// <summary>
	/// Set from outside through SetApplyFailedRealTimeTactics; Update restarts the match while it
	/// is true and then clears it.
	/// </summary>
	private bool _bApplyFailRealTimeTactics;

	/// <summary>
	/// Seconds accumulated during the INTRODUCTION2 and INTRODUCTION3 states.
	/// </summary>
	private float _fTimeIntroduction = 0f;

	/// <summary>
	/// While the app is quitting the teardown is skipped entirely; otherwise global state goes back
	/// to menu values: background, play speed and time scale, all ambient sounds and the menu BGM,
	/// then player textures and match bundles are released. The 3D data bundle is unloaded with
	/// false, which keeps objects already loaded from it alive, while the uniform bundle is
	/// unloaded with true, which also destroys the uniform textures taken from it. Garbage
	/// collection runs before AfterMatchInstallAssetBundle, and _this is cleared only after
	/// base.OnDestroy.
	/// </summary>
	public override void OnDestroy ()
	{
		if (BaseScene._bAppQuit)
		{
			//앱을 종료하는 중이라면?
			return;
		}

		_aiManager.Destroy();

		SRoot._this.SetBG("bg_main_small");
		fPlaySpeed = 1;
		Time.timeScale = TIME_SCALE_NORMAL;
		SRoot._this.SetVisibleBG(true, true);
		_b3DPlay = true;

		ASound.StopCheer(null);
		ASound.StopJeer( null );
		ASound.StopShout(null);
		ASound.StopRain(null);
		ASound.StopWind(null);
		ASound.PlayBGM(null);

		GOPlayer.DestroyTexture();

		Debug.Log("******* 메모리 부족하면 아래 주석 지울것 ****");

		if (null != SharedData.wwwAssetData3D)
		{
			///플레이어 메모리 공유하는 내려온 개인의 기술 같은 에셋 정보는 지우면 안된다.
			SharedData.wwwAssetData3D.assetBundle.Unload(false);

			SharedData.wwwAssetData3D.Dispose();
			SharedData.wwwAssetData3D = null;
		}

		if (null != SharedData.wwwAssetUniform)
		{
			SharedData.wwwAssetUniform.assetBundle.Unload(true);
			SharedData.wwwAssetUniform.Dispose();
			SharedData.wwwAssetUniform = null;
		}

		AMiscGame._iAssetBundleType2 = 0;

		MemoryUtil.GC();

		AMiscGame.AfterMatchInstallAssetBundle();

		base.OnDestroy();

		_this = null;
	}

	public override void Awake()
	{
		// The instance is published before base.Awake so it is reachable from the very start of
		// setup.
		_this = this;
		
		base.Awake();

		AMiscGame.ReadHighPolygonPlayerTable();
		AMiscGame.ReadOriginIDTable();

		// Frees the help and event bundles, including objects loaded from them, and clears their
		// references before the match loads its own assets.
		if (null != SharedData.wwwAssetHelp)
		{
			SharedData.wwwAssetHelp.assetBundle.Unload(true);
			SharedData.wwwAssetHelp.Dispose();
			SharedData.wwwAssetHelp = null;
		}

		if (null != SharedData.wwwAssetEvent)
		{
			SharedData.wwwAssetEvent.assetBundle.Unload(true);
			SharedData.wwwAssetEvent.Dispose();
			SharedData.wwwAssetEvent = null;
		}

		AMiscGame._iAssetBundleType = 0;

		_listLeft = new List<PlayerManager>();
		_listRight = new List<PlayerManager>();
		// The AI manager is created here, so its speed can only be set after this line.
		_aiManager = new AiManager();

		_iGameSpeed = DEFAULT_GAME_SPEED;

		_aiManager.ChangeSpeed(_iGameSpeed);

		// Cameras are found by object name, so the scene must contain objects with exactly these
		// names.
		_cameraField = GameObject.Find("Main Camera").GetComponent<Camera>();
		_cameraBall = GameObject.Find("Ball Camera").GetComponent<Camera>();
		_cameraPlay = GameObject.Find("Base Camera").GetComponent<Camera>();

		// Viewport scaling is optional on each camera and is initialised with the current screen
		// size when the component is present.
		var playViewportScale = _cameraField.GetComponent<ViewportScale>();
		if (playViewportScale != null)
		{
			playViewportScale.Init(Screen.width, Screen.height);
		}

		var ballViewportScale = _cameraBall.GetComponent<ViewportScale>();
		if (ballViewportScale != null)
		{
			ballViewportScale.Init(Screen.width, Screen.height);
		}

		_evtGoalL = GameObject.Find("Goal_Left").GetComponent<EvtGoal>();
		_evtGoalR = GameObject.Find("Goal_Right").GetComponent<EvtGoal>();

		_bResultCheck = false;
		_bApplyFailRealTimeTactics = false;

		// World tour matches take the weather from a table of weather indexes by games level:
		// level 1 reads index 0, level 0 or below is clamped to index 0, and levels above 15 use
		// the last entry.
		if (SMatch._stMatchInfo.eGamesType == Defines.E_GAMESTYPE.WORLDTOUR)
		{
			int[] anWorldTourWeather =
			{ 4,0,2,3,4
				,2,0,1,4,5
				,4,3,1,2,5
			};
			Debug2.Log("SMatch._stMatchInfo.iGamesLevel : " + SMatch._stMatchInfo.iGamesLevel);
			// For example level 7 gives index 6, whose entry is 0, WEATHER_DUSK.
			int iChecker = SMatch._stMatchInfo.iGamesLevel - 1;
			if (iChecker < 0)
			{
				iChecker = 0;
			}
			else if (iChecker >= anWorldTourWeather.Length)
			{
				iChecker = anWorldTourWeather.Length - 1;
			}

			nWeather = anWorldTourWeather[iChecker];
			Debug2.Log("nWeather : " + nWeather);
		}
		else
		{
			// Other matches derive the weather from both team ids: ids 7 and 10 sum to 17, and 17
			// % 6 gives 5, WEATHER_NIGHT.
			nWeather = (SMatch._stMatchInfo.iTeamID + SharedData.stTeamInfo.iTeamID) % NUM_WEATHER;

			Debug2.Log("SMatch._stMatchInfo.iTeamID : " + SMatch._stMatchInfo.iTeamID);
			Debug2.Log("nWeather : " + nWeather);
		}

		// The ground must exist before Start and Setup2D3D use _goBG3D.
		InitGround();
	}

	/// <summary>
	/// Day weather uses prefabGround[1] and every other weather prefabGround[0]; the ground starts
	/// inactive under the field and Setup2D3D activates it for the 3D view. The crowd and sign
	/// board lookups run while the new ground is still active; GameObject.Find does not return
	/// inactive objects, so doing them after SetActive(false) would miss anything inside the
	/// ground.
	/// </summary>
	void InitGround()
	{
		if (nWeather == WEATHER_DAY)
		{		//낮
			_goBG3D = (ObjectBG)Instantiate(prefabGround[1]);
		}
		else
		{			//밤
			_goBG3D = (ObjectBG)Instantiate(prefabGround[0]);
		}
		_goBG3D.name = "ground3D";
		crowdRoot = GameObject.Find("Crowd_ALL");
		FindSignBoard();
		_goBG3D.gameObject.SetActive(false);
		_goBG3D.transform.parent = _goField.transform;
	}

	/// <summary>
	/// Turns off fog and the precipitation renderers and makes the field camera clear depth only,
	/// so whatever earlier cameras drew stays behind the field.
	/// </summary>
	public void ResetWeather()
	{
		RenderSettings.fog = false;
		if (null != _cameraField)
		{
			if (null != _cameraField)
			{
				_cameraField.clearFlags = CameraClearFlags.Depth;
			}
		}
		if (objSnow != null) objSnow.renderer.enabled = false;
		if (objRain != null) objRain.renderer.enabled = false;
	}

	/// <summary>
	/// Each weather method first sets the snow and rain renderers, which also applies in 2D, and
	/// returns before touching fog, skybox or sound unless the 3D view is active.
	/// </summary>
	public void WeatherDusk()
	{
		if (objSnow != null) objSnow.renderer.enabled = false;
		if (objRain != null) objRain.renderer.enabled = false;

		if (!_b3DPlay) return;

		RenderSettings.fog = false;
		if (null != _cameraField)
		{
			_cameraField.clearFlags = CameraClearFlags.Skybox;
		}

		// The skybox material comes from the 3D data bundle, which InitWeather waits for before
		// calling any weather method; its shader is then replaced with FCM/Skybox.
		RenderSettings.skybox = (Material)SharedData.wwwAssetData3D.assetBundle.Load("sky_Sunset", typeof(Material));
		RenderSettings.skybox.shader = Shader.Find("FCM/Skybox");
		if (RenderSettings.skybox == null)
		{
			Debug2.Log("Can't read Skybox Material");
		}
	}

	/// <summary>
	/// Like dusk but with the night skybox, and on its first run it also starts the fireworks.
	/// </summary>
	public void WeatherNight()
	{
		if (objSnow != null) objSnow.renderer.enabled = false;
		if (objRain != null) objRain.renderer.enabled = false;

		if (!_b3DPlay) return;

		RenderSettings.fog = false;
		if (null != _cameraField)
		{
			_cameraField.clearFlags = CameraClearFlags.Skybox;
		}
		RenderSettings.skybox = (Material)SharedData.wwwAssetData3D.assetBundle.Load("sky_Night", typeof(Material));
		RenderSettings.skybox.shader = Shader.Find("FCM/Skybox");

		if (!bFireWorkPlayOnce)
		{
			SetVisibleFireWork(true);
			bFireWorkPlayOnce = true;
		}
	}

	/// <summary>
	/// Day sky without fog, precipitation or fireworks.
	/// </summary>
	void WeatherDay()
	{
		if (objSnow != null) objSnow.renderer.enabled = false;
		if (objRain != null) objRain.renderer.enabled = false;

		if (!_b3DPlay) return;

		RenderSettings.fog = false;
		if (null != _cameraField)
		{
			_cameraField.clearFlags = CameraClearFlags.Skybox;
		}
		RenderSettings.skybox = (Material)SharedData.wwwAssetData3D.assetBundle.Load("sky_Day", typeof(Material));
		RenderSettings.skybox.shader = Shader.Find("FCM/Skybox");
	}

	/// <summary>
	/// Snow, rain and cloudy share exponential fog of density 0.001, and the camera clears to the
	/// fog colour instead of a skybox so distant geometry fades into a matching background; snow
	/// also starts the wind loop.
	/// </summary>
	void WeatherSnow()
	{
		if (objSnow != null) objSnow.renderer.enabled = true;
		if (objRain != null) objRain.renderer.enabled = false;

		if (!_b3DPlay) return;

		ASound.PlayWind(null);

		RenderSettings.fog = true;
		RenderSettings.fogDensity = 0.001f;
		RenderSettings.fogColor = new Color(0.47f, 0.521f, 0.592f, 1f);
		RenderSettings.fogMode = FogMode.Exponential;

		if (null != _cameraField)
		{
			_cameraField.backgroundColor = RenderSettings.fogColor;
			_cameraField.clearFlags = CameraClearFlags.Color;
		}
	}

	/// <summary>
	/// Rain shows the rain renderer and starts the rain loop; OnDestroy stops both the rain and the
	/// wind loops.
	/// </summary>
	void WeatherRain()
	{
		if (objSnow != null) objSnow.renderer.enabled = false;
		if (objRain != null) objRain.renderer.enabled = true;

		if (!_b3DPlay) return;

		ASound.PlayRain(null);

		RenderSettings.fog = true;
		RenderSettings.fogDensity = 0.001f;
		RenderSettings.fogColor = new Color(0.47f, 0.521f, 0.592f, 1f);
		RenderSettings.fogMode = FogMode.Exponential;
		if (null != _cameraField)
		{
			_cameraField.backgroundColor = RenderSettings.fogColor;
			_cameraField.clearFlags = CameraClearFlags.Color;
		}
	}

	/// <summary>
	/// Fog and a flat background only, with no precipitation or sound.
	/// </summary>
	void WeatherClowdy()
	{
		if (objSnow != null) objSnow.renderer.enabled = false;
		if (objRain != null) objRain.renderer.enabled = false;

		if (!_b3DPlay) return;

		RenderSettings.fog = true;
		RenderSettings.fogDensity = 0.001f;
		RenderSettings.fogColor = new Color(0.47f, 0.521f, 0.592f, 1f);
		RenderSettings.fogMode = FogMode.Exponential;
		if (null != _cameraField)
		{
			_cameraField.backgroundColor = RenderSettings.fogColor;
			_cameraField.clearFlags = CameraClearFlags.Color;
		}
	}

	/// <summary>
	/// Firework sounds play as a chain: SetVisibleFireWork starts sound 1, its completion starts
	/// sound 2, and that completion starts sound 3.
	/// </summary>
	void Firework2Sound()
	{
		ASound.PlayFireWork2(new SoundSystem.AudioCallback(Firework3Sound));
	}

	void Firework3Sound()
	{
		ASound.PlayFireWork3(null);
	}


	/// <summary>
	/// The particle object is created lazily on the first request to show it and parented to the
	/// field, so hiding it before it exists does nothing; each request to show restarts the sound
	/// chain.
	/// </summary>
	void SetVisibleFireWork(bool bVisible)
	{
		if (partFireWork == null && bVisible)
		{
			partFireWork = (ParticleContainer)Instantiate(prefabFireWork);
			partFireWork.transform.parent = _goField.transform;
		}

		if (null != partFireWork)
		{
			partFireWork.SetVisible(bVisible);
		}
		if (bVisible)
		{
			ASound.PlayFireWork1(new SoundSystem.AudioCallback(Firework2Sound));
		}
	}

	/// <summary>
	/// Runs every frame from Update3D but works only once per reset: it waits until the 3D data
	/// bundle exists and has finished downloading, because the weather methods load skyboxes from
	/// it, then dispatches on nWeather and sets bInitWeather. An nWeather outside 0 to 5 still sets
	/// the flag without applying any weather.
	/// </summary>
	private void InitWeather()
	{
		if (bInitWeather)
		{
			return;
		}

		if (SharedData.wwwAssetData3D == null || !SharedData.wwwAssetData3D.isDone)
		{
			return;
		}

		Debug2.Log("InitWeather()");

		if (nWeather == WEATHER_DUSK)
		{
			WeatherDusk();
		}
		else if (nWeather == WEATHER_CLOUDY)
		{
			WeatherClowdy();
		}
		else if (nWeather == WEATHER_RAIN)
		{
			WeatherRain();
		}
		else if (nWeather == WEATHER_SNOW)
		{
			WeatherSnow();
		}
		else if (nWeather == WEATHER_DAY)
		{
			WeatherDay();
		}
		else if (nWeather == WEATHER_NIGHT)
		{
			WeatherNight();
		}

		bInitWeather = true;
	}

	void FindSignBoard()
	{
		SignBoard[0] = GameObject.Find("Signboard_C_003");
		SignBoard[1] = GameObject.Find("Signboard_C_004");
		SignBoard[2] = GameObject.Find("Signboard_A_001");
	}

	/// <summary>
	/// Stops every Animation under the crowd root; does nothing if InitGround found no crowd.
	/// </summary>
	void StopCrowd()
	{
		if (crowdRoot == null) return;
		Animation[] animations = crowdRoot.gameObject.GetComponentsInChildren<Animation>();
		for (int i = 0; i < animations.Length; i++)
		{
			animations[i].Stop();
		}
	}

	/// <summary>
	/// Shows or hides every renderer under the crowd root.
	/// </summary>
	public void SetVisibleCrowd(bool bV)
	{
		if (crowdRoot == null) return;
		Renderer[] renders = crowdRoot.gameObject.GetComponentsInChildren<Renderer>();
		for (int i = 0; i < renders.Length; i++)
		{
			renders[i].enabled = bV;
		}
	}

	/// <summary>
	/// Plays the Crowd@single clip on every crowd animation, so each one must contain that clip.
	/// With fEnd above 1 the crowd is split by child order: even indexes run at fSpeed and odd ones
	/// at fEnd, so Mode_Goal's call with 4 and 6 alternates the two speeds; otherwise every
	/// animation runs at fSpeed.
	/// </summary>
	void PlayCrowd(float fSpeed, float fEnd = 1.0f)
	{
		if (crowdRoot == null) return;
		Animation[] animations = crowdRoot.gameObject.GetComponentsInChildren<Animation>();
		for (int i = 0; i < animations.Length; i++)
		{
			AnimationState animationState = animations[i].gameObject.animation["Crowd@single"];
			if (fEnd > 1.0f)
			{
				if (i % 2 == 0)
				{
					animationState.speed = fSpeed;
				}
				else
				{
					animationState.speed = fEnd;
				}
			}
			else
			{
				animationState.speed = fSpeed;
			}

			animations[i].Play();
		}
	}

	/// <summary>
	/// HUD elements are parked off screen first (score board above at y 400, side buttons at x 880)
	/// so UiIn can tween them into view when play begins; State_Init then builds the match at once
	/// instead of waiting for Update.
	/// </summary>
	public override void Start()
	{
		base.Start();

		SRoot._this.SetBG("bg_2D_field");

		_scoreBoard.transform.localPosition = new Vector3(0.0f, 400.0f, _scoreBoard.transform.localPosition.z);
		_btn2D3D.transform.localPosition = new Vector3(880f, 230.0f, _scoreBoard.transform.localPosition.z);
		_btnCompPlayer.transform.localPosition = new Vector3(880f, 150f, _scoreBoard.transform.localPosition.z);

		_btnPredict.transform.localPosition = new Vector3(880f, 60f, _scoreBoard.transform.localPosition.z);
		_btnSetting.transform.localPosition = new Vector3(490f, -360.0f, _scoreBoard.transform.localPosition.z);
		_btnChange.transform.localPosition = new Vector3(880f, -30f, _btnChange.transform.localPosition.z);
		_btnTactics.transform.localPosition = new Vector3(-670f, 75f, _btnTactics.transform.localPosition.z);
		_direction.transform.localPosition = new Vector3(-435.0f, 400.0f, _direction.transform.localPosition.z);

		_btnSkip.transform.localPosition = new Vector3(880f, -160.0f, _scoreBoard.transform.localPosition.z);

		State_Init();
	}

	/// <summary>
	/// Dispatches on the button's iTag: 300 toggles 2D and 3D, 301 opens the player comparison and
	/// closes settings, 302 does nothing, 303 opens the result prediction, 304 opens settings and
	/// closes the comparison, 305 asks to skip a world tour match, 306 opens the squad screen, 400
	/// moves the tactics panel, and the listed 4xx tags request a tactic change.
	/// </summary>
	public override void OnTouchUp(T3BaseButton button, int iTouchIdx, Vector2 vec2Hit)
	{
		switch (button.iTag)
		{
			case 300:
				{
					_b3DPlay = !_b3DPlay;
					Setup2D3D(_b3DPlay);
				}
				break;

			case 301:
				CompPlayer.InstantiatePrefab(gameObject, _listLeft, _listRight);
				if (null != MatchSetting._this)
				{
					MatchSetting._this.TweenOut(null, true);
				}
				break;

			case 302:
				break;

			case 303:
				PopupGamePredict.InstantiatePrefab(gameObject, SMatch._stMatchInfo.iGameID, SMatch._stMatchInfo.iScheduleID,
					(int)SMatch._stMatchInfo.eGamesType, (int)SMatch._stMatchInfo.ePredictedResult);
				break;

			case 304:
				ButtonSettingOut();
				MatchSetting.InstantiatePrefab(gameObject);
				if (null != CompPlayer._this)
				{
					CompPlayer._this.TweenOut(null, true);
				}
				break;

			case 305:
				// The skip request is dropped silently when the login socket is not connected.
				if (!BaseScene._loginNet._socket.IsConnected()) { return; }
				BaseScene._loginNet._kProxyMatch.RequestSkipWtMatch(Defines.E_SERVICE.MATCH, SMatch._stMatchInfo.iServerID, SMatch._stMatchInfo.iGameID, SMatch._stMatchInfo.iScheduleID);
				break;

			case 306:
				AMisc.Progress(true, true);
				// The squad screen opens on the user's own side: left formation and players at
				// home, right ones away.
				if (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
				{
					MatchSquad.InstantiatePrefab(SMatch._this.gameObject, SMatch._this._stFmtL, SMatch._this._aPlayerL.ToList(), _eLineUpLeft);
				}
				else
				{
					MatchSquad.InstantiatePrefab(SMatch._this.gameObject, SMatch._this._stFmtR, SMatch._this._aPlayerR.ToList(), _eLineUpRight);
				}
				_this.ButtonSettingOut();
				break;

			case 400:
				RealTimeTactics._this.Move();
				break;

			case 401:
			case 402:
			case 403:
			case 404:
			case 405:
			case 406:
			case 411:
			case 412:
			case 413:
			case 414:
			case 415:
			case 416:
				// The tag value doubles as the tactic number; a tactic button that is already
				// checked sends nothing, and the request goes out only if the tactics component
				// accepts the change.
				if (!button._bChecked)
				{
					if (RealTimeTactics._this.CheckChangeRealTimeTactics((RealTimeTactics.E_TACTICS_NUM)button.iTag))
					{
						RealTimeTactics._this.RequestChangeTactics((RealTimeTactics.E_TACTICS_NUM)button.iTag);
					}
				}
				break;
		}
	}

	/// <summary>
	/// Raises the settings button to y -290 only while a half or its build-up is running; in other
	/// states it stays where it is.
	/// </summary>
	public void ButtonSettingIn()
	{
		if (null != _btnSetting)
		{
			switch (_eState)
			{
				case eSTATE.FIRST_BEFORE:
				case eSTATE.FIRST_HALF:
				case eSTATE.HALF_BEFORE:
				case eSTATE.SECOND_HALF:
					_btnSetting.transform.localPosition = new Vector3(_btnSetting.transform.localPosition.x, -290.0f, _btnSetting.transform.localPosition.z);
					break;
			}
		}
	}

	/// <summary>
	/// Puts the settings button back at its lowered y of -360 in any state.
	/// </summary>
	public void ButtonSettingOut()
	{
		if (null != _btnSetting)
		{
			_btnSetting.transform.localPosition = new Vector3(_btnSetting.transform.localPosition.x, -360.0f, _btnSetting.transform.localPosition.z);
		}
	}

	/// <summary>
	/// Tweens the HUD from the off-screen positions set in Start or UiOut into view over 0.6
	/// seconds. The change, tactics and prediction controls are shown only for live matches, and
	/// prediction only in the three league game types; other live types deactivate it.
	/// </summary>
	public void UiIn()
	{
		iTween.MoveTo(_scoreBoard.gameObject, iTween.Hash("y", 285.0f, "islocal", true, "easeType", iTween.EaseType.linear,
		                                                  "delay", 0.0f, "time", 0.6f));

		iTween.MoveTo(_btn2D3D.gameObject, iTween.Hash("x", 490, "islocal", true, "easeType", iTween.EaseType.linear,
		                                               "delay", 0.0f, "time", 0.6f));
		iTween.MoveTo(_btnCompPlayer.gameObject, iTween.Hash("x", 490, "islocal", true, "easeType", iTween.EaseType.linear,
		                                                     "delay", 0.0f, "time", 0.6f));

		iTween.MoveTo(_btnChange.gameObject, iTween.Hash("x", 490, "islocal", true, "easeType", iTween.EaseType.linear,
		                                                 "delay", 0.0f, "time", 0.6f));

		iTween.MoveTo(_btnSkip.gameObject, iTween.Hash("x", 490, "islocal", true, "easeType", iTween.EaseType.linear,
		                                               "delay", 0.0f, "time", 0.6f));

		if (SMatch._stMatchInfo.eMatchType == Defines.E_MATCHTYPE.PLAY)
		{
			switch (SMatch._stMatchInfo.eGamesType)
			{
				case Defines.E_GAMESTYPE.ROOKIELG:
				case Defines.E_GAMESTYPE.AMALG:
				case Defines.E_GAMESTYPE.PROLG:
					_btnPredict.gameObject.SetActive(true);
					iTween.MoveTo(_btnPredict.gameObject, iTween.Hash("x", 490, "islocal", true, "easeType", iTween.EaseType.linear,
															  "delay", 0.0f, "time", 0.6f));
					break;
				default:
					_btnPredict.gameObject.SetActive(false);
					break;
			}

			_btnChange.gameObject.SetActive(true);
			_btnTactics.gameObject.SetActive(true);

			iTween.MoveTo(_btnChange.gameObject, iTween.Hash("x", 490, "islocal", true, "easeType", iTween.EaseType.linear,
			                                                 "delay", 0.0f, "time", 0.6f));

			iTween.MoveTo(_btnTactics.gameObject, iTween.Hash("x", -604, "islocal", true, "easeType", iTween.EaseType.linear,
															  "delay", 0.0f, "time", 0.6f));
		}

		iTween.MoveTo(_btnSetting.gameObject, iTween.Hash("y", -290, "islocal", true, "easeType", iTween.EaseType.linear,
		                                                  "delay", 0.0f, "time", 0.6f));
	}

	/// <summary>
	/// Snaps the HUD off screen without tweening and closes match popups; if the squad screen is
	/// open, the main menu goes back one scene to leave it.
	/// </summary>
	public void UiOut()
	{
		_btn2D3D.transform.localPosition = new Vector3(600.0f, _btn2D3D.transform.localPosition.y, _btn2D3D.transform.localPosition.z);
		_btnCompPlayer.transform.localPosition = new Vector3(600.0f, _btnCompPlayer.transform.localPosition.y, _btnCompPlayer.transform.localPosition.z);
		_btnPredict.transform.localPosition = new Vector3(600.0f, _btnCompPlayer.transform.localPosition.y, _btnCompPlayer.transform.localPosition.z);
		_scoreBoard.transform.localPosition = new Vector3(_scoreBoard.transform.localPosition.x, 400.0f, _scoreBoard.transform.localPosition.z);
		_btnChange.transform.localPosition = new Vector3(580.0f, _btnChange.transform.localPosition.y, _btnChange.transform.localPosition.z);
		_btnTactics.transform.localPosition = new Vector3(-670.0f, _btnTactics.transform.localPosition.y, _btnTactics.transform.localPosition.z);
		_direction.transform.localPosition = new Vector3(-435.0f, 400.0f, _direction.transform.localPosition.z);
		_btnSkip.transform.localPosition = new Vector3(600.0f, _btnSkip.transform.localPosition.y, _btnSkip.transform.localPosition.z);
		SMainMenu._this.ClearPopup();

		if (null != MP2L._this)
		{
			MP2L._this.TweenOut(gameObject, true);
		}

		if (null != MP2R._this)
		{
			MP2R._this.TweenOut(gameObject, true);
		}

		if (null != MatchSquad._this)
		{
			SMainMenu._this.BackScene(false, false);
		}
	}

	/// <summary>
	/// Maps the user's view to a list: at home the user's team is _listLeft, away it is _listRight.
	/// It reads through _this, so it needs a live instance.
	/// </summary>
	public static List<PlayerManager> GetPlayerList(bool bMy)
	{
		if (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
		{
			if (bMy)
			{
				return _this._listLeft;
			}

			return _this._listRight;
		}
		else
		{
			if (bMy)
			{
				return _this._listRight;
			}

			return _this._listLeft;
		}
	}

	/// <summary>
	/// Switches every view-dependent piece between 2D and 3D. The 3D branch forces the weather to
	/// be applied again and, except for a replay still in its introduction, stops the camera rig
	/// animation and the crowd and points the follow camera at the ball; the 2D branch hides
	/// fireworks and uses a fixed raised camera. The choice is saved in the 3DPLAY preference that
	/// State_Init reads, and player slots without a game object are skipped.
	/// </summary>
	void Setup2D3D(bool b3DPlay)
	{
		_goBG3D.gameObject.SetActive(b3DPlay);
		if (b3DPlay)
		{
			bInitWeather = false;
			InitWeather();

			// During a replay introduction the follow camera stays off and has no target.
			if (SMatch._stMatchInfo.eMatchType == Defines.E_MATCHTYPE.REPLAY && _eState < eSTATE.FIRST_BEFORE)
			{
				_cameraLook.enabled = false;
				_cameraLook.target = null;
			}
			else
			{
				fieldCamParents.animation.Stop();
				StopCrowd();
				_cameraField.transform.localPosition = new Vector3(0.0f, 150.0f, -300.0f);
				_cameraLook.enabled = true;
				_cameraLook.target = _scrBall.transform;
			}

			_goPlayerName.transform.localPosition = new Vector3(0, 30f, 0);

			_scrBall.renderer.material.shader = Shader.Find("AM_Shader/VertexLit");

			AMisc.SetImage(this._btn2D3D.sprite, "3d", false);
			PlayerPrefs.SetInt("3DPLAY", 1);
			MiniMap.SetActive(true);
		}
		else
		{
			StopCrowd();
			fieldCamParents.animation.Stop();
			SetVisibleFireWork(false);
			if (null != _cameraField)
			{
				_cameraField.clearFlags = CameraClearFlags.Depth;
			}
			// Fixed 2D framing: the camera sits 540 up and 495 behind the centre, pitched down 48
			// degrees with a 55 degree field of view.
			_cameraField.transform.position = new Vector3(0, 540.0f, -495.0f);
			_cameraField.transform.rotation = Quaternion.Euler(new Vector3(48.0f, 0, 0));
			_cameraField.camera.fieldOfView = 55.0f;
			_cameraLook.enabled = false;

			_goPlayerName.transform.LookAt(_goPlayerName.transform.position + _cameraBall.transform.rotation * Vector3.forward,
				_cameraBall.transform.rotation * Vector3.up);

			_scrBall.renderer.material.shader = Shader.Find("Mobile/VertexLit");

			// In 2D the ball is detached from any player.
			_scrBall.Detach();

			AMisc.SetImage(this._btn2D3D.sprite, "Images/Match/2D", false);
			PlayerPrefs.SetInt("3DPLAY", 0);
			MiniMap.SetActive(false);
		}

		SRoot._this.SetVisibleBG(!b3DPlay, false);
		_goGoal2DL.renderer.enabled = !b3DPlay;
		_goGoal2DR.renderer.enabled = !b3DPlay;

		_goBG3D.SetVisible(b3DPlay);
		_scrBall.Set3D(b3DPlay);

		List<PlayerManager> listLeft = GetPlayerList(true);
		List<PlayerManager> listRight = GetPlayerList(false);

		foreach (PlayerManager mp in listLeft)
		{
			if (mp.goPlayer != null)
			{
				mp.goPlayer.Set3D(b3DPlay);
			}
		}

		foreach (PlayerManager mp in listRight)
		{
			if (mp.goPlayer != null)
			{
				mp.goPlayer.Set3D(b3DPlay);
			}
		}

		// 3D quality is reapplied from the saved setting after the players have switched to 3D.
		if (b3DPlay)
		{
			MatchSetting.Setup3DQuality((Defines.E_PLAYER_QUALITY)MatchSetting.GetValue(Defines.E_MATCH_SETTING.QUALITY_3D));
		}
	}

	/// <summary>
	/// Sends the LOOK_BALL event with the given duration to every player on both sides that has a
	/// game object.
	/// </summary>
	void LookBall(float fTerm)
	{
		List<PlayerManager> listLeft = GetPlayerList(true);
		List<PlayerManager> listRight = GetPlayerList(false);
		foreach (PlayerManager mp in listLeft)
		{
			if (mp.goPlayer != null)
			{
				mp.goPlayer.SetEvent((int)GOPlayer.PLAYER_EVENT.LOOK_BALL, fTerm);
			}
		}

		foreach (PlayerManager mp in listRight)
		{
			if (mp.goPlayer != null)
			{
				mp.goPlayer.SetEvent((int)GOPlayer.PLAYER_EVENT.LOOK_BALL, fTerm);
			}
		}
	}

	/// <summary>
	/// Billboards the name label: looking at a point one unit along the active camera's forward,
	/// with the camera's up, gives the label the camera's orientation so it faces the screen; 3D
	/// uses the field camera and 2D the ball camera.
	/// </summary>
	void UpdatePlayerName()
	{
		if (_b3DPlay)
		{
			_goPlayerName.transform.LookAt(_goPlayerName.transform.position + _cameraField.transform.rotation * Vector3.forward,
				_cameraField.transform.rotation * Vector3.up);
		}
		else
		{
			_goPlayerName.transform.LookAt(_goPlayerName.transform.position + _cameraBall.transform.rotation * Vector3.forward,
				_cameraBall.transform.rotation * Vector3.up);
		}
	}

	/// <summary>
	/// Registers itself as the completion callback, so once started the cheer keeps looping until
	/// OnDestroy stops it.
	/// </summary>
	public void SoundEnd()
	{
		ASound.PlayCheer(new SoundSystem.AudioCallback(SoundEnd));
	}

	/// <summary>
	/// Runs TERM_START_AI seconds into a 3D introduction: starts the AI thread on MP1's match info
	/// buffers, moves straight to INTRODUCTION3 and points the follow camera at the ball. Resetting
	/// tickStartIntro keeps Update3D from calling it again, and name and health visibility are
	/// applied from the saved settings.
	/// </summary>
	void StartGame()
	{
		_aiManager.TreadStart(MP1._lSizeMatchInfo, MP1._pcMatchInfoBuffers);
		_eState = eSTATE.INTRODUCTION3;
		_cameraField.transform.localPosition = new Vector3(0.0f, 150.0f, -300.0f);
		_cameraLook.enabled = true;
		_cameraLook.target = _scrBall.transform;
		tickStartIntro = 0.0f;

		Defines.E_PLAYER_UI_VISIBLE ePlayerName = (Defines.E_PLAYER_UI_VISIBLE)MatchSetting.GetValue(Defines.E_MATCH_SETTING.PALYERNAME);
		MatchSetting.SetupPlayerNameVisible(ePlayerName);

		Defines.E_PLAYER_UI_VISIBLE eHealth = (Defines.E_PLAYER_UI_VISIBLE)MatchSetting.GetValue(Defines.E_MATCH_SETTING.HEALTH);
		MatchSetting.SetupPlayerHPVisible(eHealth);
	}

	void Update3D()
	{
		tickNow = Time.time;

		// State_Init sets the time scale to TIME_SCALE_NORMAL when it starts these timers, so at
		// fPlaySpeed 1 their 2.5 and 8 seconds of Time.time match real seconds.
		if (tickNow > tickIntro + TERM_INTRO && tickIntro > 0.0f)
		{
			StartIntro();
		}

		if (tickNow > tickStartIntro + TERM_START_AI && tickStartIntro > 0.0f)
		{
			float fCurrTime = Time.realtimeSinceStartup;
			Debug2.Log(string.Format("[MPGame.Update3D][StartGame][CurrTime:{0}][StartTime:{1}]", fCurrTime, SMatch._this._fMatchStartTime));
			StartGame();
		}

		// Called every frame so the weather is applied as soon as the 3D data bundle finishes
		// loading.
		InitWeather();

		if (fStartEmblem > 0.0f)
		{
			// fTerm runs from 0 to 1 over TERM_START_AI seconds, and sin(fTerm * PI) makes the
			// emblem alpha rise and fall: 0 at the start, peak at 4 seconds, 0 again at 8. Past 1
			// the fade ends, both emblems are hidden and fStartEmblem returns to 0.
			float fTerm = (tickNow - fStartEmblem) / TERM_START_AI;

			if (fTerm > 1.0f)
			{
				fStartEmblem = 0.0f;
				fTerm = 0.0f;
				_goBG3D.objChild[EMBLEM_LEFT].renderer.enabled = false;
				_goBG3D.objChild[EMBLEM_RIGHT].renderer.enabled = false;
			}

			float fTermSin = Mathf.Sin(fTerm * Mathf.PI);

			Color color = new Color(0.5f, 0.5f, 0.5f, fTermSin * TWEEN_DELAY);
			_goBG3D.objChild[EMBLEM_LEFT].renderer.material.SetColor("_TintColor", color);
			_goBG3D.objChild[EMBLEM_RIGHT].renderer.material.SetColor("_TintColor", color);
		}
	}

	/// <summary>
	/// Each frame: the 3D timers first, then the current state's handler, the possession and shot
	/// overlays until game over, the name label, result polling, and the restart after a failed
	/// tactics change.
	/// </summary>
	public override void Update()
	{
		Update3D();

		switch (_eState)
		{
			case eSTATE.INIT:
				State_Init();
				break;
			case eSTATE.INTRODUCTION1:
			case eSTATE.INTRODUCTION2:
			case eSTATE.INTRODUCTION3:
				State_Introduction(_eState);
				break;
			case eSTATE.FIRST_BEFORE:
			case eSTATE.FIRST_HALF:
			case eSTATE.HALF_BEFORE:
			case eSTATE.SECOND_HALF:
				State_Playing(_eState);
				break;
			case eSTATE.WALK_OUT:
				State_WalkOut(_eState);
				break;
			case eSTATE.GAMEOVER:
				State_GameOver(_eState);
				break;
		}

		if (_eState != eSTATE.GAMEOVER)
		{
			// The possession and shot overlays only update while the AI manager reports that match
			// time is not spent.
			if (!_aiManager.IsSpentTime())
			{
				_evtPossession.SetVisible(FcmCallback.GetMin(), FcmCallback.GetSec(), _aiManager._fPossession);
				_evtShootLog.SetVisible(FcmCallback.GetMin(), FcmCallback.GetSec(), _aiManager._aiShootOnTarget[TReferee.HOME], _aiManager._aiShoot[TReferee.HOME], _aiManager._aiShootOnTarget[TReferee.AWAY], _aiManager._aiShoot[TReferee.AWAY]);
			}
		}

		UpdatePlayerName();

		if (_bResultCheck)
		{
			// Polls at most once per real second, whatever the time scale.
			if (Time.realtimeSinceStartup - _fResultCheckTime > 1f)
			{
				if (_iResultCnt < 60)
				{
					_iResultCnt++;
				}

				_fResultCheckTime = Time.realtimeSinceStartup;

				// Arrived result data opens the result screen, which clears _bResultCheck and so
				// ends the polling.
				if (SMatch._stMatchResult._bResultData)
				{
					OnRequestLeagueMatchResult();
				}
			}
		}

		if (IsApplyFailedRealTimeTactics())
		{
			// The flag is cleared after RestartMatch has started the scene change.
			RestartMatch();
			SetApplyFailedRealTimeTactics(false);
		}
	}

	/// <summary>
	/// Builds the match: HUD texts, button visibility and tactics for replays versus live matches,
	/// the score board and emblems, 18 player slots per side with uniforms, formation mapping and
	/// goalkeepers, AI init, then the starting state from the match type and the time left to
	/// kick-off, and finally the saved 2D or 3D choice.
	/// </summary>
	private void State_Init()
	{
		// Labels come from the game text table by id; a missing id leaves that button's text
		// unchanged.
		if (StringData.dicGameText.ContainsKey(1005))
		{
			_btnCompPlayer.SetText("font", StringData.dicGameText[1005].GetDesc());
		}
		
		if (StringData.dicGameText.ContainsKey(1023))
		{
			_btnSetting.SetText("font", StringData.dicGameText[1023].GetDesc());
		}
		
		if (StringData.dicGameText.ContainsKey(5061))
		{
			_btnChange.SetText("font", StringData.dicGameText[5061].GetDesc());
		}
		
		if (StringData.dicGameText.ContainsKey(5058))
		{
			AMiscGame.SetGameText(_fontTactics, 5058);
		}
		
		if (SMatch._stMatchInfo.eMatchType == Defines.E_MATCHTYPE.REPLAY)
		{
			_btnPredict.gameObject.SetActive(false);
			_btnTactics.gameObject.SetActive(false);
			_btnChange.gameObject.SetActive(false);
			_btnSkip.gameObject.SetActive(false);
		}
		else
		{
			// Skip is offered only in world tour and world challenge matches.
			if (!(SMatch._stMatchInfo.eGamesType == Defines.E_GAMESTYPE.WORLDTOUR || SMatch._stMatchInfo.eGamesType == Defines.E_GAMESTYPE.WORLDCHALLENGE))
			{
				_btnSkip.gameObject.SetActive(false);
			}

			ChangePredict();
			if (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
			{
				// Tactics start from the user's own formation options, left at home and right
				// away.
				RealTimeTactics._this.InitTactics(SMatch._this._stFmtL.iAtkSimpleStrategyOption, SMatch._this._stFmtL.iDefSimpleStrategyOption);
			}
			else
			{
				RealTimeTactics._this.InitTactics(SMatch._this._stFmtR.iAtkSimpleStrategyOption, SMatch._this._stFmtR.iDefSimpleStrategyOption);
			}
		}

		string strHomeTeam, strAwayTeam;
		if (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
		{
			strHomeTeam = SharedData.stTeamInfo.strTeamName;
			strAwayTeam = SMatch._stMatchInfo.strTeamName;
			_iEmblemHome = SharedData.stTeamInfo.iEmblem;
			_iEmblemAway = SMatch._stMatchInfo.iEmblem;

			_eLineUpLeft = SMatch._stMatchInfo.eLineUp1;
			_eLineUpRight = SMatch._stMatchInfo.eLineUp2;
		}
		else
		{
			strHomeTeam = SMatch._stMatchInfo.strTeamName;
			strAwayTeam = SharedData.stTeamInfo.strTeamName;
			_iEmblemHome = SMatch._stMatchInfo.iEmblem;
			_iEmblemAway = SharedData.stTeamInfo.iEmblem;

			_eLineUpLeft = SMatch._stMatchInfo.eLineUp1;
			_eLineUpRight = SMatch._stMatchInfo.eLineUp2;
		}

		_scoreBoard.SetDefault(SMatch._stMatchInfo, _iEmblemHome, _iEmblemAway, strHomeTeam, strAwayTeam);
		_scoreBoard.SetScore(0, 0);
		_scoreBoard.SetTime(0, 0);
		_goGoal2DL = GameObject.Find("goalpostL");
		_goGoal2DR = GameObject.Find("goalpostR");

		GameObject goPlayer = (GameObject)Resources.Load("Prefab/Match/3DPlayer");
		_cameraLook = _cameraField.GetComponent<FieldCamera>();
		_goPlayerName = GameObject.Find("Field/fontName");

		Defines.STUniformInfo stUniformInfoHome = null;
		Defines.STUniformInfo stUniformInfoAway = null;

		// A uniform id of 0 is replaced with 10999 for both teams, written back into the shared
		// team info, before the lookup.
		if (SharedData.stTeamInfo.iUniform == 0)
		{
			SharedData.stTeamInfo.iUniform = 10999;
		}

		if (SMatch._this._stOtherTeamInfo.iUniform == 0)
		{
			SMatch._this._stOtherTeamInfo.iUniform = 10999;
		}

		// Home uniforms come from the user's team when playing at home and from the opponent
		// otherwise; an id absent from dicUniformInfo leaves that info null.
		bool bHome = true;
		if (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
		{
			if (SharedData.dicUniformInfo.ContainsKey(SharedData.stTeamInfo.iUniform))
			{
				stUniformInfoHome = SharedData.dicUniformInfo[SharedData.stTeamInfo.iUniform];
			}
			if (SharedData.dicUniformInfo.ContainsKey(SMatch._this._stOtherTeamInfo.iUniform))
			{
				stUniformInfoAway = SharedData.dicUniformInfo[SMatch._this._stOtherTeamInfo.iUniform];
			}
		}
		else
		{
			bHome = false;
			if (SharedData.dicUniformInfo.ContainsKey(SMatch._this._stOtherTeamInfo.iUniform))
			{
				stUniformInfoHome = SharedData.dicUniformInfo[SMatch._this._stOtherTeamInfo.iUniform];
			}
			if (SharedData.dicUniformInfo.ContainsKey(SharedData.stTeamInfo.iUniform))
			{
				stUniformInfoAway = SharedData.dicUniformInfo[SharedData.stTeamInfo.iUniform];
			}
		}
		Debug2.Log(string.Format(">>>> MPGame.State_Init >> {0}, {1}, {2}, {3}", stUniformInfoHome.iUniformHP, stUniformInfoAway.iUniformAP, stUniformInfoHome.iUniformHG, stUniformInfoAway.iUniformAG));

		// Each side gets 18 slots: slots 0 to 10 are on the field and get a game object in a
		// column at x -6 or 6 with z = -200 + 15 * slot (slot 10 at z -50), while slots 11 to 17
		// are the bench and have no game object. Slot 0 is the goalkeeper.
		for (int iL = 0; iL < 18; iL++)
		{
			PlayerManager plManagerL = new PlayerManager(bHome, iL);
			PlayerManager plManagerR = new PlayerManager(!bHome, iL);
			if (iL < PLAYER_COUNT)
			{
				plManagerL.bInField = true;
				plManagerR.bInField = true;

				StringBuilder sbName = new StringBuilder();
				StringBuilder sbNameR = new StringBuilder();
				StringBuilder sbNameUniformPrefabL = new StringBuilder();
				StringBuilder sbNameUniformPrefabR = new StringBuilder();

				sbName.AppendFormat("Left{0}", iL);
				sbNameR.AppendFormat("Right{0}", iL);

				// Outfield players wear the HP and AP kits. Textures load only while
				// _tex2DUniformH is null, and slot 0 loads only the goalkeeper kits, so the
				// goalkeeper kits load at slot 0 and the outfield kits at slot 1.
				if (iL != 0)
				{
					sbNameUniformPrefabL.AppendFormat("unis{0}", stUniformInfoHome.iUniformHP);
					sbNameUniformPrefabR.AppendFormat("unis{0}", stUniformInfoAway.iUniformAP);

					if (null == _tex2DUniformH)
					{
						_tex2DUniformH = (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbNameUniformPrefabL.ToString());
						_tex3DUniformH = (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbNameUniformPrefabL + "_3d");

						_tex2DUniformA = (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbNameUniformPrefabR.ToString());
						_tex3DUniformA = (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbNameUniformPrefabR + "_3d");
					}

					plManagerL.goPlayer = InstantiatePlayer(goPlayer, _goField, sbName.ToString(), _tex2DUniformH, _tex3DUniformH);
					plManagerR.goPlayer = InstantiatePlayer(goPlayer, _goField, sbNameR.ToString(), _tex2DUniformA, _tex3DUniformA);
				}
				else
				{
					//----------------------------------골 키퍼다
					sbNameUniformPrefabL.AppendFormat("unis{0}", stUniformInfoHome.iUniformHG);
					sbNameUniformPrefabR.AppendFormat("unis{0}", stUniformInfoAway.iUniformAG);

					if (null == _tex2DUniformH)
					{
						_tex2DUniformGKH = (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbNameUniformPrefabL.ToString());
						_tex3DUniformGKH = (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbNameUniformPrefabL + "_3d");

						_tex2DUniformGKA = (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbNameUniformPrefabR.ToString());
						_tex3DUniformGKA = (Texture2D)SharedData.wwwAssetUniform.assetBundle.Load(sbNameUniformPrefabR + "_3d");
					}

					plManagerL.goPlayer = InstantiatePlayer(goPlayer, _goField, sbName.ToString(), _tex2DUniformGKH, _tex3DUniformGKH);
					plManagerR.goPlayer = InstantiatePlayer(goPlayer, _goField, sbNameR.ToString(), _tex2DUniformGKA, _tex3DUniformGKA);

					// The two goalkeepers get different glove textures by name.
					plManagerL.goPlayer.SetGKGloves("gloves_gk_03");
					plManagerR.goPlayer.SetGKGloves("gloves_gk_02");
				}
				plManagerL.UpdateIDX();
				plManagerR.UpdateIDX();

				plManagerL.goPlayer.transform.position = new Vector3(-6.0f, 0.0f, -200 + (iL * 15));
				plManagerR.goPlayer.transform.position = new Vector3(6.0f, 0.0f, -200 + (iL * 15));

				GOPlayer goPlayerL = plManagerL.goPlayer.GetComponent<GOPlayer>();
				AMisc.SetImage(goPlayerL._sprMinimapIcon, "Images/Match/minimap_b");

				GOPlayer goPlayerR = plManagerR.goPlayer.GetComponent<GOPlayer>();
				AMisc.SetImage(goPlayerR._sprMinimapIcon, "Images/Match/minimap_r");

				// The icon reset receives true unless the saved 3DPLAY preference is 0.
				int nPlay3d = PlayerPrefs.GetInt("3DPLAY", 1);
				bool bActive = true;
				if (nPlay3d == 0)
				{
					bActive = false;
				}
				goPlayerL.Resetting2DIcon(bActive);
				goPlayerR.Resetting2DIcon(bActive);
			}


			// Bench slots are added too, so each list grows by 18 entries.
			_listLeft.Add(plManagerL);
			_listRight.Add(plManagerR);
		}

		// Players go to slots by their formation index for the lineup, not by roster order: a
		// roster entry whose index is 3 fills slot 3, and only slots 0 to 10 have an object to
		// name. Each index must be a valid slot from 0 to 17.
		for (int iL = 0; iL < 18; iL++)
		{
			Defines.STPlayer stPlayerL = SMatch._this._aPlayerL[iL];
			int iIdxL = stPlayerL.GetTeamFormationIdx(_eLineUpLeft);
			_listLeft[iIdxL].SetPlayer(stPlayerL);
			if (null != _listLeft[iIdxL].goPlayer)
			{
				_listLeft[iIdxL].goPlayer.SetName(stPlayerL.GetPlayerName());
			}
		}

		for (int iR = 0; iR < 18; iR++)
		{
			Defines.STPlayer stPlayerR = SMatch._this._aPlayerR[iR];
			int iIdxR = stPlayerR.GetTeamFormationIdx(_eLineUpRight);
			_listRight[iIdxR].SetPlayer(stPlayerR);
			if (null != _listRight[iIdxR].goPlayer)
			{
				_listRight[iIdxR].goPlayer.SetName(stPlayerR.GetPlayerName());
			}
		}

		// Slot 0 is the goalkeeper on both sides, and the static keeper ids in GOPlayer take that
		// slot's iIdx.
		_iLeftListGK = 0;
		_iRightListGK = 0;
		GOPlayer.LEFT_GOAL_KEEPER = _listLeft[0].iIdx;
		GOPlayer.RIGHT_GOAL_KEEPER = _listRight[0].iIdx;

		if (null != MP2L._this)
		{
			MP2L._this.TweenOut(gameObject, true);
		}

		if (null != MP2R._this)
		{
			MP2R._this.TweenOut(gameObject, true);
		}

		// The AI manager receives this instance only after both lists are complete.
		_aiManager.Init(this);

		ASound.PlayShout(null);
		ASound.PlayCheer(new SoundSystem.AudioCallback(SoundEnd));

		_goControlSpeed.SetActive(false);

		int n3dPlay = PlayerPrefs.GetInt("3DPLAY", 1);

		// Play time scale by default; the intro branches below lower it to TIME_SCALE_NORMAL.
		Time.timeScale = fPlaySpeed * TIME_SCALE_PLAY;
		// Starting state by match type. Replays always open with the introduction. A live match
		// shows it only while kick-off is ahead: with 10 seconds left (at least TERM_START_AI)
		// GameStart gets false, with 5 seconds left it gets true, and at or past kick-off the
		// intro is skipped to FIRST_BEFORE with the HUD tweened in. Without 3D the AI thread
		// starts at once; with 3D it starts later in StartGame. PLAY_TIMESPENT skips the intro.
		switch (SMatch._stMatchInfo.eMatchType)
		{
			case Defines.E_MATCHTYPE.REPLAY:
				_eState = eSTATE.INTRODUCTION1;
				_aiManager.GameStart(true);

				if (n3dPlay != 0)
				{
					tickIntro = Time.time;
					tickStartIntro = Time.time;
					Time.timeScale = fPlaySpeed * TIME_SCALE_NORMAL;
				}
				else
				{
					_aiManager.TreadStart(MP1._lSizeMatchInfo, MP1._pcMatchInfoBuffers);
				}
				break;

			case Defines.E_MATCHTYPE.PLAY:
				float fCurr = Time.realtimeSinceStartup;
				float fTerm = SMatch._this._fMatchStartTime - fCurr;

				if (fTerm >= TERM_START_AI)
				{
					_eState = eSTATE.INTRODUCTION1;
					_aiManager.GameStart(false);

					if (n3dPlay != 0)
					{
						tickIntro = Time.time;
						tickStartIntro = Time.time;
						Time.timeScale = fPlaySpeed * TIME_SCALE_NORMAL;
					}
					else
					{
						_aiManager.TreadStart(MP1._lSizeMatchInfo, MP1._pcMatchInfoBuffers);
					}
				}
				else if (fTerm <= TERM_START_AI && fTerm > 0.0f)
				{
					_eState = eSTATE.INTRODUCTION1;
					_aiManager.GameStart(true);

					if (n3dPlay != 0)
					{
						tickIntro = Time.time;
						tickStartIntro = Time.time;
						Time.timeScale = fPlaySpeed * TIME_SCALE_NORMAL;
					}
					else
					{
						_aiManager.TreadStart(MP1._lSizeMatchInfo, MP1._pcMatchInfoBuffers);
					}
				}
				else
				{
					_aiManager.TreadStart(MP1._lSizeMatchInfo, MP1._pcMatchInfoBuffers);

					_bBeforeHalf = true;
					UiIn();
					_eState = eSTATE.FIRST_BEFORE;
					_aiManager.GameStart(true);
				}
				break;

			case Defines.E_MATCHTYPE.PLAY_TIMESPENT:
				_aiManager.TreadStart(MP1._lSizeMatchInfo, MP1._pcMatchInfoBuffers);

				_bBeforeHalf = true;
				UiIn();
				_eState = eSTATE.FIRST_BEFORE;
				_aiManager.GameStart(true);
				break;
		}



		// Settings are initialised before the view is applied, and the saved choice defaults to 3D
		// when the preference is absent.
		MatchSetting.Init();

		_b3DPlay = true;

		if (n3dPlay == 0)
		{
			_b3DPlay = false;
		}

		Setup2D3D(_b3DPlay);

		// Clears the restart flag set by RestartMatch now that the match has been rebuilt.
		SMatch._bRestart = false;
	}

	/// <summary>
	/// Runs once, TERM_INTRO seconds after State_Init, and only in 3D: stops the crowd and the
	/// camera rig animation, resets the rig, and sets the field camera to a fixed low angle near
	/// the centre. Clearing tickIntro stops Update3D from calling it again.
	/// </summary>
	void StartIntro()
	{
		if (!_b3DPlay)
		{
			return;
		}
		StopCrowd();
		fieldCamParents.animation.Stop();
		fieldCamParents.transform.localPosition = Vector3.zero;
		fieldCamParents.transform.localRotation = Quaternion.identity;
		_cameraField.transform.localPosition = new Vector3(20.0f, 10.0f, 50.0f);
		_cameraField.transform.localRotation = Quaternion.Euler(new Vector3(-25f, 210, 0));
		tickIntro = 0.0f;
	}

	/// <summary>
	/// Reads a buffer with Unicode string encoding, skipping seven ints and then filling a home and
	/// an away formation in that order; everything read stays local to the method.
	/// </summary>
	void TestCode(byte[] abyData)
	{
		CIn cIn = new CIn(abyData);
		cIn.SetEncoder(Encoding.Unicode);
		cIn.ReadInt();
		cIn.ReadInt();
		cIn.ReadInt();
		cIn.ReadInt();
		cIn.ReadInt();
		cIn.ReadInt();
		cIn.ReadInt();

		vsmMatchFormation.FmtFormation formationHome = new vsmMatchFormation.FmtFormation();
		vsmMatchFormation.FmtFormation formationAway = new vsmMatchFormation.FmtFormation();
		MP1.FillTeamInfo(ref formationHome, ref cIn);
		MP1.FillTeamInfo(ref formationAway, ref cIn);
	}

	/// <summary>
	/// Shows the prediction button. While undecided, or for any unlisted value, it stays touchable
	/// with the first label at y -35 and the second at -16; once a win, draw or lose prediction
	/// exists it stops taking touches and shows that result as its second label. ResponseSimpleToTo
	/// calls this again when a prediction is confirmed.
	/// </summary>
	void ChangePredict()
	{
		_btnPredict.gameObject.SetActive(true);

		string strText = string.Empty;
		if (StringData.dicGameText.ContainsKey(1024))
			strText = StringData.dicGameText[1024].GetDesc();

		string strText2 = string.Empty;
		switch (SMatch._stMatchInfo.ePredictedResult)
		{
			case Defines.E_MATCH_RESULT.UNDECIDED:
			default:
				_btnPredict.SetCollide(true);
				break;

			case Defines.E_MATCH_RESULT.WIN:
				_btnPredict.SetCollide(false);
			
				if (StringData.dicGameText.ContainsKey(1028))
					strText2 = StringData.dicGameText[1028].GetDesc();
				break;

			case Defines.E_MATCH_RESULT.DRAW:
				_btnPredict.SetCollide(false);

				if (StringData.dicGameText.ContainsKey(1029))
					strText2 = StringData.dicGameText[1029].GetDesc();
				break;

			case Defines.E_MATCH_RESULT.LOSE:
				_btnPredict.SetCollide(false);
				if (StringData.dicGameText.ContainsKey(1030))
					strText2 = StringData.dicGameText[1030].GetDesc();
				break;
		}

		T3DynamicFont txtPredict = _btnPredict.SetText("font", strText);
		T3DynamicFont txtPredict2 = _btnPredict.SetText("font2", strText2);

		switch (SMatch._stMatchInfo.ePredictedResult)
		{
			case Defines.E_MATCH_RESULT.UNDECIDED:
				txtPredict.transform.localPosition = new Vector3(txtPredict.transform.localPosition.x, -35, txtPredict.transform.localPosition.z);
				txtPredict2.transform.localPosition = new Vector3(txtPredict2.transform.localPosition.x, -16, txtPredict2.transform.localPosition.z);
				break;
		}
	}

	/// <summary>
	/// INTRODUCTION1 lasts a single frame: it sends on-field players to their walk-in positions and
	/// moves on. INTRODUCTION2 waits; in 2D it moves on after 3.5 accumulated seconds, while in 3D
	/// only StartGame moves it on. INTRODUCTION3 waits for the real-time kick-off moment in SMatch.
	/// </summary>
	private void State_Introduction(eSTATE eState)
	{
		switch (eState)
		{
			case eSTATE.INTRODUCTION1:
				for (int iL = 0; iL < _listLeft.Count; iL++)
				{
					PlayerManager plManager = _listLeft[iL];
					if (!plManager.bInField)
					{
						continue;
					}

					if (_b3DPlay)
					{
						// 3D walk-in: each player heads for a column at x -6 (6 on the right side)
						// with z = -50 + 10 * slot, with a third argument that grows by 0.2 per
						// slot from 1.0.
						plManager.goPlayer.MoveTo(new Vector3(-6.0f, 0.0f, -50 + (iL * 10)), 4, 1.0f + 0.2f * iL);
					}
					else
					{
						// 2D walk-in: each player starts just below the field at z -410 - slot and
						// tweens over 2 seconds to a random x from 28 to 47 on its side and z =
						// 200 - 43 * slot, each starting 0.2 seconds after the previous one; slot
						// 10 ends at z -230.
						_vec3Temp.Set(-28f, 0.0f, -410 - iL);
						plManager.goPlayer.transform.localPosition = _vec3Temp;

						int x = 200 - (iL * 43);
						int nRandom = UnityEngine.Random.Range(0, 20);
						iTween.MoveTo(plManager.goPlayer.gameObject, iTween.Hash("x", -(28 + nRandom), "z", x, "islocal", true, "time", 2, "delay", (iL + 1) * 0.2));
					}
				}

				for (int iR = 0; iR < _listRight.Count; iR++)
				{
					PlayerManager plManager = _listRight[iR];

					if (!plManager.bInField)
					{
						continue;
					}

					if (_b3DPlay)
					{
						plManager.goPlayer.MoveTo(new Vector3(6.0f, 0.0f, -50 + (iR * 10)), 4, 1.0f + 0.2f * iR);
					}
					else
					{
						_vec3Temp.Set(28f, 0.0f, -410 - iR);
						plManager.goPlayer.transform.localPosition = _vec3Temp;
						int x = 200 - (iR * 43);
						int nRandom = UnityEngine.Random.Range(0, 20);
						iTween.MoveTo(plManager.goPlayer.gameObject, iTween.Hash("x", 28 + nRandom, "z", x, "islocal", true, "time", 2, "delay", (iR + 1) * 0.2));
					}
				}

				// The ball is placed on the centre spot, 1.5 units up.
				_vec3Temp.Set(0f, 1.5f, 0f);
				_scrBall.gameObject.transform.localPosition = _vec3Temp;

				// The 3D emblem objects take the score board's emblem textures and the fade
				// starts; the 0.001 offset keeps fStartEmblem above zero even when tickNow is 0.
				if (_b3DPlay)
				{
					_goBG3D.objChild[EMBLEM_LEFT].renderer.material.mainTexture = _scoreBoard._btnEmblemL.sprite.renderer.material.mainTexture;
					_goBG3D.objChild[EMBLEM_RIGHT].renderer.material.mainTexture = _scoreBoard._btnEmblemR.sprite.renderer.material.mainTexture;
					fStartEmblem = tickNow + 0.001f;
				}

				_eState = eSTATE.INTRODUCTION2;
				break;

			case eSTATE.INTRODUCTION2:
				_fTimeIntroduction += Time.deltaTime;

				if (_fTimeIntroduction > 3.5f)
				{
					if (!_b3DPlay)
					{
						_fTimeIntroduction = 0;
						_eState = eSTATE.INTRODUCTION3;
					}
				}

				break;

			case eSTATE.INTRODUCTION3:
				_fTimeIntroduction += Time.deltaTime;

				float fCurr = Time.realtimeSinceStartup;
				// Real time, not scaled time, decides kick-off, so the first half waits for
				// SMatch's start time whatever the time scale.
				if (fCurr < SMatch._this._fMatchStartTime)
				{
					return;
				}

				_eState = eSTATE.FIRST_BEFORE;
				_bBeforeHalf = true;

				// Replays get the speed control and end the fireworks.
				if (SMatch._stMatchInfo.eMatchType == Defines.E_MATCHTYPE.REPLAY)
				{
					_goControlSpeed.SetActive(true);
					SetVisibleFireWork(false);
				}

				Time.timeScale = fPlaySpeed * TIME_SCALE_PLAY;
				ASound.PlayWhistleLong(null);
				UiIn();
		
				break;
		}
	}

	/// <summary>
	/// Advances the AI manager, every player slot and the ball each frame, then keeps the clock. In
	/// a half the clock shows the AI time; added time is announced during the first 10 seconds of
	/// minute 43 in the first half or minute 88 in the second, and the shown time holds at 45:00 or
	/// 90:00 once reached. iAddTime is the AI's disp value divided by 6 with integer division, so
	/// 185 gives 30.
	/// </summary>
	void State_Playing(eSTATE eState)
	{
		if (!_btn2D3D.gameObject.activeSelf)
		{
			_btn2D3D.gameObject.SetActive(true);
		}

		_aiManager.Update();

		for (int iL = 0; iL < _listLeft.Count; iL++)
		{
			_listLeft[iL].UpdateTime();
		}

		for (int iR = 0; iR < _listRight.Count; iR++)
		{
			_listRight[iR].UpdateTime();
		}

		_scrBall.UpdateTime();

		switch (eState)
		{
			case eSTATE.HALF_BEFORE:
				_scoreBoard.SetAddTime(false, 0);
				break;

			case eSTATE.FIRST_HALF:
			case eSTATE.SECOND_HALF:
				int iMin = FcmCallback.GetMin();
				int iSec = FcmCallback.GetSec();
				int iAddTime = 0;
				bool bAdd = false;
				switch (_eState)
				{
					case eSTATE.FIRST_HALF:
						if (43 <= iMin)
						{
							bAdd = true;
							iAddTime = _aiManager._iDisp1 / 6;
							if (iMin == 43 && iSec < 10)
							{
								_scoreBoard.SetAddTime(true, iAddTime);
							}
							if (45 <= iMin)
							{
								iMin = 45;
								iSec = 0;
							}
						}
						break;

					case eSTATE.SECOND_HALF:
						if (88 <= iMin)
						{
							bAdd = true;
							iAddTime = _aiManager._iDisp2 / 6;
							if (iMin == 88 && iSec < 10)
							{
								_scoreBoard.SetAddTime(true, iAddTime);
							}
							if (90 <= iMin)
							{
								iMin = 90;
								iSec = 0;
							}
						}
						break;
				}

				if (bAdd)
				{
					_scoreBoard.SetTime(iMin, iSec);
				}
				else
				{
					_scoreBoard.SetTime(iMin, iSec);
				}

				// When the AI reports game over, its flag is consumed, the state moves to
				// WALK_OUT, and a 3 second iTween on this object serves as a timer whose
				// completion sends RequestLeagueMatchResult.
				if (_aiManager._bGameOver)
				{
					_aiManager._bGameOver = false;
					_eState = eSTATE.WALK_OUT;
					ButtonSettingOut();

					iTween.MoveTo(gameObject, iTween.Hash("x", 0.0f, "time", 3.0f, "onupdatetarget", gameObject, "oncomplete"
					                                      , "RequestLeagueMatchResult"));
				}

				break;
		}
	}

	/// <summary>
	/// In 3D the state stays WALK_OUT, since GameOver3D animates the players. In 2D each on-field
	/// player tweens to (0, -280) over its distance divided by 10 seconds, so a player 150 units
	/// away takes 15 seconds, and the state moves to GAMEOVER after one frame.
	/// </summary>
	private void State_WalkOut(eSTATE eState)
	{
		if (_b3DPlay)
		{
			return;
		}

		_vec3Temp.Set(0f, 0.0f, -280);
		for (int iL = 0; iL < _listLeft.Count; iL++)
		{
			PlayerManager plManager = _listLeft[iL];
			if (!plManager.bInField)
			{
				continue;
			}
			float fDelay = Mathf.Abs(Vector3.Distance(plManager.goPlayer.gameObject.transform.localPosition, _vec3Temp)) / 10f;
			iTween.MoveTo(plManager.goPlayer.gameObject, iTween.Hash("x", 0, "z", -280, "islocal", true, "time", fDelay));
		}

		for (int iR = 0; iR < _listRight.Count; iR++)
		{
			PlayerManager plManager = _listRight[iR];
			if (!plManager.bInField)
			{
				continue;
			}
			float fDelay = Mathf.Abs(Vector3.Distance(plManager.goPlayer.gameObject.transform.localPosition, _vec3Temp)) / 10f;
			iTween.MoveTo(plManager.goPlayer.gameObject, iTween.Hash("x", 0, "z", -280, "islocal", true, "time", fDelay));
		}

		_eState = eSTATE.GAMEOVER;
	}

	/// <summary>
	/// Nothing happens per frame after the walk-out; the result screen comes from Update's result
	/// polling.
	/// </summary>
	private void State_GameOver(eSTATE eState)
	{
	}

	/// <summary>
	/// Clones the player prefab, names it, parents it under the field at (0, 1000, -340) and sets
	/// both uniform textures; State_Init moves it to its line-up spot afterwards.
	/// </summary>
	private GOPlayer InstantiatePlayer(GameObject proto, GameObject goParent, string strName, Texture2D tex2D, Texture2D tex3D)
	{
		GameObject goNew = (GameObject)Instantiate(proto);
		goNew.name = strName;

		T3BaseObject.SetParent(goNew, goParent, new Vector3(0.0f, 1000.0f, -340));
		GOPlayer goPlayer = goNew.GetComponent<GOPlayer>();
		goPlayer.SetUniformImage(tex2D, tex3D);

		return goPlayer;
	}


	/// <summary>
	/// Substitutions waiting to be announced, each as { team, outgoing slot, incoming slot, bHome
	/// }.
	/// </summary>
	List<object[]> _listChangePlayer;

	/// <summary>
	/// Applies a substitution; iOut and iIn are slots in the team's list. The incoming slot takes
	/// over the outgoing slot's game object and the outgoing slot leaves the field without one. The
	/// two players swap formation indexes for the team's lineup, a keeper substitution moves the
	/// keeper slot and static keeper id to the newcomer, the object is refreshed for the new
	/// player, and the change is queued for an announcement 3 seconds later.
	/// </summary>
	public void Noti_ChangePlayer(int iTeam, int iOut, int iIn)
	{
		if (_listChangePlayer == null)
		{
			_listChangePlayer = new List<object[]>();
		}

		List<PlayerManager> listPlayer;
		bool bHome;
		Defines.E_LINEUP eLine = iTeam == TReferee.HOME ? _eLineUpLeft : _eLineUpRight;

		int nChangeIdx = -1;
		if (iTeam == TReferee.HOME)
		{
			bHome = true;
			listPlayer = _listLeft;
		}
		else
		{
			bHome = false;
			listPlayer = _listRight;
		}

		PlayerManager plOut = listPlayer[iOut];
		PlayerManager plIn = listPlayer[iIn];

		plIn.bInField = true;
		plIn.eChangeIn = PlayerManager.INOUT.IN;
		plIn.goPlayer = plOut.goPlayer;
		plOut.bInField = false;
		plOut.eChangeIn = PlayerManager.INOUT.OUT;
		plOut.goPlayer = null;

		// Drops references to the outgoing player so later kick or goal notifications do not use a
		// bench slot.
		if (_stHaveGoal == plOut)
		{
			_stHaveGoal = null;
		}

		if (_stMPlayerGoal == plOut)
		{
			_stMPlayerGoal = null;
		}

		// Swap example: with the outgoing player at index 4 and the incoming one at 14, the
		// outgoing player becomes 14 and the incoming one 4.
		nChangeIdx = plOut.stPlayer.GetTeamFormationIdx(eLine);
		plOut.stPlayer.SetTeamFormation(eLine, plIn.stPlayer.GetTeamFormationIdx(eLine));
		plIn.stPlayer.SetTeamFormation(eLine, nChangeIdx);

		plIn.iChangeIdx = plOut.iChangeIdx;
		plIn.iChangeIdx = plOut.iChangeIdx + 1;
		plIn.strChangeTime = string.Format("{0} {1}", FcmCallback.GetMin(), FcmCallback.GetSec());

		if (iTeam == TReferee.HOME)
		{
			if (iOut == _iLeftListGK)
			{
				_iLeftListGK = iIn;
				GOPlayer.LEFT_GOAL_KEEPER = plIn.iIdx;
			}
		}
		else
		{
			if (iOut == _iRightListGK)
			{
				_iRightListGK = iIn;
				GOPlayer.RIGHT_GOAL_KEEPER = plIn.iIdx;
			}
		}

		// A ball attached to a player is released before the object takes on a new identity.
		if (_this._scrBall.bAttached)
		{
			_this._scrBall.Detach();
		}

		plIn.goPlayer.ClearHighPolygonMesh();
		plIn.SetPlayer(plIn.stPlayer);
		plIn.goPlayer.SetTexture();

		plIn.goPlayer.SetName(plIn.stPlayer.GetPlayerName());

		Defines.E_PLAYER_QUALITY nQuality = (Defines.E_PLAYER_QUALITY)MatchSetting.GetValue(Defines.E_MATCH_SETTING.QUALITY_3D);

		plIn.goPlayer.Set3DQuality(nQuality);
		plIn.goPlayer.Set3D(_this._b3DPlay);

		_listChangePlayer.Add(new object[] { iTeam, plOut, plIn, bHome });

		// Every substitution schedules its own call; the first call to run announces everything
		// queued so far and empties the list.
		if (_listChangePlayer.Count != 0)
		{
			Invoke("EvtChangePlayer", 3.0f);
		}
	}

	/// <summary>
	/// Sorts queued substitutions by team number so popups for the same side are created together,
	/// creates one popup per change, then starts the home and away slide-ins and empties the queue.
	/// </summary>
	private void EvtChangePlayer()
	{
		_listChangePlayer.Sort(delegate(object[] a, object[] b)
		{
			return ((int)a.GetValue(0)).CompareTo((int)b.GetValue(0));
		});

		for (int i = 0; i < _listChangePlayer.Count; i++)
		{
			object[] ao = _listChangePlayer[i];
			PlayerManager plOut = (PlayerManager)ao[1];
			PlayerManager plIn = (PlayerManager)ao[2];
			bool bHome = (bool)ao[3];
			ChangePlayer.InstantiatePrefab(gameObject, plIn.stPlayer, plOut.stPlayer, bHome);
		}

		ChangePlayer.MoveInHome();
		ChangePlayer.MoveInAway();
		_listChangePlayer.Clear();
	}

	/// <summary>
	/// The score is also kept locally for GameOver3D.
	/// </summary>
	public void Noti_Score(int iScoreL, int iScoreR)
	{
		_scoreBoard.SetScore(iScoreL, iScoreR);
		nScoreL = iScoreL;
		nScoreR = iScoreR;
	}

	/// <summary>
	/// Health is stored only for slots with a game object, that is players on the field.
	/// </summary>
	public void Noti_Health(int iTeam, int iPlayer, int iHealth)
	{
		PlayerManager plManager = FindPlayer(iTeam, iPlayer);
		if (null != plManager.goPlayer)
		{
			plManager.iHealth = iHealth;
			plManager.goPlayer.SetHealth(iHealth);
		}
	}

	/// <summary>
	/// Counts an assist only for a slot that has a game object.
	/// </summary>
	public void Noti_Assist(int iTeam, int iPlayer, int iHealth)
	{
		PlayerManager plManager = FindPlayer(iTeam, iPlayer);
		if (null != plManager.goPlayer)
		{
			plManager.iAssist++;
		}
	}

	/// <summary>
	/// Credits the goal, plays the crowd at alternating speeds and shows a goal popup chosen by
	/// half and scoring team. Home team goals use the right popup in the first half and the left
	/// one in the second, away goals the opposite; home goals pass the home emblem with a true
	/// flag, away goals the away emblem. Outside the two halves no popup appears.
	/// </summary>
	public void Mode_Goal(PlayerManager stMPlayerGoal)
	{
		if (stMPlayerGoal == null)
		{
			return;
		}
		stMPlayerGoal.iGoal++;

		PlayCrowd(4.0f, 6.0f);
		int iMin = FcmCallback.GetMin();
		if (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
		{
			if (stMPlayerGoal.bMy)
			{
				if (_eState == eSTATE.FIRST_HALF)
				{
					_evtGoalR.SetVisible(stMPlayerGoal.stPlayer, iMin, _iEmblemHome, true);
				}
				else if (_eState == eSTATE.SECOND_HALF)
				{
					_evtGoalL.SetVisible(stMPlayerGoal.stPlayer, iMin, _iEmblemHome, true);
				}
			}
			else
			{
				if (_eState == eSTATE.FIRST_HALF)
				{
					_evtGoalL.SetVisible(stMPlayerGoal.stPlayer, iMin, _iEmblemAway);
				}
				else if (_eState == eSTATE.SECOND_HALF)
				{
					_evtGoalR.SetVisible(stMPlayerGoal.stPlayer, iMin, _iEmblemAway);
				}
			}
		}
		else
		{
			if (stMPlayerGoal.bMy)
			{
				if (_eState == eSTATE.FIRST_HALF)
				{
					_evtGoalL.SetVisible(stMPlayerGoal.stPlayer, iMin, _iEmblemAway);
				}
				else if (_eState == eSTATE.SECOND_HALF)
				{
					_evtGoalR.SetVisible(stMPlayerGoal.stPlayer, iMin, _iEmblemAway);
				}
			}
			else
			{
				if (_eState == eSTATE.FIRST_HALF)
				{
					_evtGoalR.SetVisible(stMPlayerGoal.stPlayer, iMin, _iEmblemHome, true);
				}
				else if (_eState == eSTATE.SECOND_HALF)
				{
					_evtGoalL.SetVisible(stMPlayerGoal.stPlayer, iMin, _iEmblemHome, true);
				}
			}
		}
	}

	/// <summary>
	/// Only in 2D: kick and header intentions play their shot sounds.
	/// </summary>
	public void Mode_Shoot(int iUserId1, int iUserId2, Defines.eGSIM_NOTI eNotiType)
	{
		if (_b3DPlay)
		{
			return;
		}

		switch (eNotiType)
		{
			case Defines.eGSIM_NOTI.KICK_INTENTION:
				ASound.PlayShootKick(null);
				break;
			case Defines.eGSIM_NOTI.HEADER_INTENTION:
				ASound.PlayShootHead(null);
				break;
		}
	}

	/// <summary>
	/// TReferee.HOME selects the left list and any other team value the right; iPos indexes the
	/// list directly, so it must lie in 0 to 17.
	/// </summary>
	public PlayerManager FindPlayer(int iTeam, int iPos)
	{
		if (iTeam == TReferee.HOME)
		{
			return _listLeft[iPos];
		}

		return _listRight[iPos];
	}

	/// <summary>
	/// Handles a kick-type notification in three steps: per-type bookkeeping for the ball holder's
	/// label and health bar, a 3D kick animation using the angle in fVal1, and a foul popup when
	/// the first step produced a yellow, red or plain foul. Throughout, iUserId1 is the team and
	/// iUserId2 the list slot.
	/// </summary>
	public void Noti_Kick(float fTime, int iNotiType, int iUserId1, int iUserId2, int iVal1, int iVal2, float fVal1, float fVal2, float fVal3, int iVal3, int iVal4, int iCheckTime)
	{
		E_FOUL_TYPE etFoulType = E_FOUL_TYPE.NONE;

		switch ((Defines.eGSIM_NOTI)iNotiType)
		{
			// A successful pass clears the holder's name label.
			case Defines.eGSIM_NOTI.PASS_TRY_SUC:
				AMisc.SetTextDynamic(_goPlayerName, string.Empty);
				break;

			case Defines.eGSIM_NOTI.KICK_INTENTION:
			case Defines.eGSIM_NOTI.HEADER_INTENTION:
			case Defines.eGSIM_NOTI.DEADBALL_KICKER:

				// With health shown only for the ball holder, the previous holder's bar is hidden
				// before the new holder is recorded, and the new holder's bar is shown below.
				Defines.E_PLAYER_UI_VISIBLE eHealth = (Defines.E_PLAYER_UI_VISIBLE)MatchSetting.GetValue(Defines.E_MATCH_SETTING.HEALTH);
				switch (eHealth)
				{
					case Defines.E_PLAYER_UI_VISIBLE.HAVEBALL:
						{
							if (_stHaveGoal != null)
							{
								if (null != _stHaveGoal.goPlayer)
								{
									_stHaveGoal.goPlayer.SetHPVisible(false);
								}
							}
						}
						break;
				}

				PlayerManager stMPlayer = FindPlayer(iUserId1, iUserId2);
				_stHaveGoal = stMPlayer;
				_stMPlayerGoal = stMPlayer;

				if (_stHaveGoal == null || _stMPlayerGoal == null)
				{
					Debug2.Log("_stHaveGoal is null iUserId1 : " + iUserId1 + " iUserId2 : " + iUserId2);
					return;
				}

				switch (eHealth)
				{
					case Defines.E_PLAYER_UI_VISIBLE.HAVEBALL:
						{
							_stHaveGoal.goPlayer.SetHPVisible(true);
						}
						break;
				}

				// The label shows the new holder's name, is shown for any player or only for the
				// user's, and is reparented to the holder's icon at (0, 38, -10).
				AMisc.SetTextDynamic(_goPlayerName, _stHaveGoal.stPlayer.GetPlayerName());

				if (stMPlayer == null)
				{
					Debug2.Log("stMPlayer is null " + stMPlayer.stPlayer.strPlayerName + " iUserId1 : " + iUserId1 + " iUserId2 : " + iUserId2);
					return;
				}

				if (stMPlayer.goPlayer == null)
				{
					Debug2.Log("stMPlayer.goPlayer is null " + stMPlayer.stPlayer.strPlayerName + " iUserId1 : " + iUserId1 + " iUserId2 : " + iUserId2);
					return;
				}

				Defines.E_PLAYER_UI_VISIBLE eNameVisible = (Defines.E_PLAYER_UI_VISIBLE)MatchSetting.GetValue(Defines.E_MATCH_SETTING.PALYERNAME);
				switch (eNameVisible)
				{
					case Defines.E_PLAYER_UI_VISIBLE.MINE:
						{
							_goPlayerName.SetActive(_stHaveGoal.bMy);
						}
						break;

					case Defines.E_PLAYER_UI_VISIBLE.SHOW:
					default:
						{
							_goPlayerName.SetActive(true);
						}
						break;
				}

				_vec3Temp.Set(0, 38f, -10);
				T3BaseObject.SetParent(_goPlayerName, stMPlayer.goPlayer.objIcon, _vec3Temp);
				break;

			case Defines.eGSIM_NOTI.FOUL:
				ASound.PlayJeer(new SoundSystem.AudioCallback(SoundEnd));
				// Foul commentary is set in both views, while the collision or foul animation
				// needs the 3D view.
				_broadcast.SetExplainFoul(iUserId1, iUserId2, iVal1, iVal2);
				if (_b3DPlay)
				{
					Foul(iUserId1, iUserId2, iVal1, (Defines.eFOULKIND_TYPE)iVal2);
				}
				break;

			case Defines.eGSIM_NOTI.FOUL_PLAYER:
				etFoulType = E_FOUL_TYPE.FOUL;
				break;

			case Defines.eGSIM_NOTI.CARD:
				// Card values start at 0 for yellow, so they map directly onto E_FOUL_TYPE, where
				// YELLOW is 0 after NONE at -1. A value of 0 gives YELLOW and 1 gives RED.
				etFoulType = (E_FOUL_TYPE)iVal1;
				break;

			// A whistle clears the name label; offside is recognised from iVal2, any other whistle
			// maps the play mode in iVal1 to a foul type, and an unlisted mode leaves NONE.
			case Defines.eGSIM_NOTI.WHISTLEKIND:
				AMisc.SetTextDynamic(_goPlayerName, string.Empty);
				if (iVal2 == (int)Defines.eOFFWHISTLE_TYPE.OFFSIDE)
				{
					etFoulType = E_FOUL_TYPE.OFFSIDE;
				}
				else
				{
					switch ((Defines.EFmtPlayMode)(iVal1))
					{
						case Defines.EFmtPlayMode.FreeKick:
							etFoulType = E_FOUL_TYPE.FREE_KICK;
							break;
						case Defines.EFmtPlayMode.ThrowIn:
							etFoulType = E_FOUL_TYPE.THROWIN;
							break;
						case Defines.EFmtPlayMode.Corners:
							etFoulType = E_FOUL_TYPE.CORNER_KICK;
							break;
						case Defines.EFmtPlayMode.GoalKick:
							etFoulType = E_FOUL_TYPE.GOAL_KICK;
							break;
						case Defines.EFmtPlayMode.PenaltyKick:
							etFoulType = E_FOUL_TYPE.PENALTY_KICK;
							break;
					}
				}
				break;

			case Defines.eGSIM_NOTI.FREEKICK_PK:
				// When both values are set, PENALTY_KICK wins because it is assigned last.
				if (iVal1 != 0)
				{
					etFoulType = E_FOUL_TYPE.FREE_KICK;
				}
				if (iVal2 != 0)
				{
					etFoulType = E_FOUL_TYPE.PENALTY_KICK;
				}
				break;
		}


		PlayerManager plManager = FindPlayer(iUserId1, iUserId2);

		if (_b3DPlay)
		{
			// These notification codes trigger a 3D kick animation. The angle is fVal1, negated
			// when SharedData.iReserve is above 5, reduced into (-2PI, 2PI) and converted to
			// degrees.
			if (iNotiType == 35 || iNotiType == 36 || iNotiType == 38 || iNotiType == 41 || iNotiType == 8)
			{
				float fAngleDegree;
				if (SharedData.iReserve <= 5)
				{
					fAngleDegree = UnityEngine.Mathf.Rad2Deg * UT_BoundAngleRadian(fVal1);
				}
				else
				{
					fAngleDegree = UnityEngine.Mathf.Rad2Deg * UT_BoundAngleRadian(-fVal1);
				}

				if (plManager != null && plManager.goPlayer != null)
				{
					plManager.goPlayer.Kick(iNotiType, iVal1, iUserId1, iVal2, fAngleDegree);
				}

				if (plManager == null || plManager.goPlayer == null)
				{
					Debug2.Log("------------ mpgame error ---- ");
				}

				// For a dead-ball kick during a free kick, the list opposite iUserId1's team looks
				// at the ball for 0.5 seconds; during throw-ins and penalty kicks every player
				// does, for 0.2 seconds.
				if (iNotiType == 38 && _ePlayMode == Defines.EFmtPlayMode.FreeKick)
				{
					if (iUserId1 == TReferee.HOME)
					{
						Debug2.Log("eGSIM_NOTI.DEADBALL_KICKER right listing");
						foreach (PlayerManager p in this._listRight)
						{
							if (p.goPlayer != null)
							{
								p.goPlayer.SetEvent((int)GOPlayer.PLAYER_EVENT.LOOK_BALL, 0.5f);
							}
						}


					}
					else
					{
						Debug2.Log("eGSIM_NOTI.DEADBALL_KICKER left listing");
						foreach (PlayerManager p in this._listLeft)
						{
							if (p.goPlayer != null)
							{
								p.goPlayer.SetEvent((int)GOPlayer.PLAYER_EVENT.LOOK_BALL, 0.5f);
							}
						}
					}

				}
				else if (iNotiType == 38)
				{
					if (_ePlayMode == Defines.EFmtPlayMode.ShortThrowIn
						|| _ePlayMode == Defines.EFmtPlayMode.ThrowIn
						|| _ePlayMode == Defines.EFmtPlayMode.LongThrowIn
						|| _ePlayMode == Defines.EFmtPlayMode.PenaltyKick)
					{
						LookBall(0.2f);
					}
				}
			}
		}

		// bMy here marks the home team, not the user's team.
		switch (etFoulType)
		{
			case E_FOUL_TYPE.YELLOW:
			case E_FOUL_TYPE.RED:
			case E_FOUL_TYPE.FOUL:

				int iEmblem;
				bool bMy = false;
				if (iUserId1 == TReferee.HOME)
				{
					iEmblem = _iEmblemHome;
					bMy = true;
				}
				else
				{
					iEmblem = _iEmblemAway;
					bMy = false;
				}

				_evtFoul.SetVisible(etFoulType, plManager, iEmblem, bMy);
				break;
		}
	}

	/// <summary>
	/// Records the play mode and, on the first PlayOn after a half is set up, moves FIRST_BEFORE to
	/// FIRST_HALF or HALF_BEFORE to SECOND_HALF and shows the match direction; the home flag passed
	/// in the second half is the inverse of the first half's. Noti_PlayMode makes the same
	/// transition with added crowd and camera handling.
	/// </summary>
	public void Noti_PlayOn(int iPlayMode)
	{
		_ePlayMode = (Defines.EFmtPlayMode)iPlayMode;

		switch ((Defines.EFmtPlayMode)iPlayMode)
		{
			case Defines.EFmtPlayMode.PlayOn:
				if (_bBeforeHalf)
				{
					if (_eState == eSTATE.FIRST_BEFORE)
					{
						_eState = eSTATE.FIRST_HALF;
						bool bHome = SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ? true : false;

						if (null != MatchDirection._this)
						{
							MatchDirection._this.Show(bHome, SMatch._stMatchInfo.eMatchType);
						}
					}
					else if (_eState == eSTATE.HALF_BEFORE)
					{
						_eState = eSTATE.SECOND_HALF;
						bool bHome = SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ? false : true;

						if (null != MatchDirection._this)
						{
							MatchDirection._this.Show(bHome, SMatch._stMatchInfo.eMatchType);
						}
					}
					_bBeforeHalf = false;
				}
				break;
		}
	}

	/// <summary>
	/// Returns whichever current keeper is closer to the ball, the left one on a tie; both keeper
	/// slots need a game object.
	/// </summary>
	GOPlayer GetNearGoalKeeper()
	{
		GOPlayer goLeftListGK = FindPlayer(TReferee.HOME, _iLeftListGK).goPlayer;
		GOPlayer goRightListGK = FindPlayer(TReferee.AWAY, _iRightListGK).goPlayer;
		Vector3 vecL = _scrBall.transform.position - goLeftListGK.transform.position;
		Vector3 vecR = _scrBall.transform.position - goRightListGK.transform.position;
		float fDistL = vecL.magnitude;
		float fDistR = vecR.magnitude;
		if (fDistL <= fDistR)
		{
			return goLeftListGK;
		}
		else
		{
			return goRightListGK;
		}
	}

	/// <summary>
	/// Called by Noti_PlayMode before _ePlayMode is replaced, so _ePlayMode still holds the
	/// previous mode here. Leaving a ceremony for any other mode restores play time scale, hands
	/// the camera back from the ceremony camera in 3D, stops crowd and fireworks, makes players
	/// look at the ball and re-enables the 2D/3D button.
	/// </summary>
	void PlayModeChange3D(int iPlayMode, int iVal1, int iVal2)
	{
		int iIndex = -1;
		int iteam = -1;
		GOPlayer plKicker = null;

		switch ((Defines.EFmtPlayMode)iPlayMode)
		{
			case Defines.EFmtPlayMode.Celemony:
				break;

			default:
				if (_ePlayMode == Defines.EFmtPlayMode.Celemony)
				{
					if (_b3DPlay)
					{
						if (_ePlayMode == Defines.EFmtPlayMode.Celemony)
						{
							Time.timeScale = fPlaySpeed * TIME_SCALE_PLAY;
							ceremoneyCam.StopCeremoney();
							ceremoneyCam.enabled = false;
							_cameraLook.enabled = true;
							_cameraLook.InitPos();
							StopCrowd();
							SetVisibleFireWork(false);
						}
					}
					LookBall(0.0f);
					_btn2D3D.SetEnable(true);
				}
				break;
		}

		// GOPlayer.LastPlayer encodes team and slot: 1 to 18 are away slots 0 to 17 and 19 and
		// above are home slots from 0, so 5 gives away slot 4 and 20 gives home slot 1; 0 or less
		// means no kicker.
		if (GOPlayer.LastPlayer > 0)
		{
			if (GOPlayer.LastPlayer < 19)
			{
				iteam = TReferee.AWAY;
				iIndex = GOPlayer.LastPlayer - 1;
			}
			else
			{
				iteam = TReferee.HOME;
				iIndex = GOPlayer.LastPlayer - 19;
			}
			plKicker = FindPlayer(iteam, iIndex).goPlayer;
		}

		switch ((Defines.EFmtPlayMode)iPlayMode)
		{
			// A ceremony locks the 2D/3D button; the celebration animation plays only in 3D while
			// match time is not spent, at normal time scale.
			case Defines.EFmtPlayMode.Celemony:
				if (plKicker != null)
				{
					if (_b3DPlay)
					{
						if (!_aiManager.IsSpentTime())
						{
							Time.timeScale = fPlaySpeed * TIME_SCALE_NORMAL;
							plKicker.Ceremony();
						}
					}
					_btn2D3D.SetEnable(false);
				}
				break;

			case Defines.EFmtPlayMode.PlayOn:
				if (_b3DPlay && _ePlayMode == Defines.EFmtPlayMode.Celemony)
				{
					_cameraLook.target = _scrBall.transform;
					ceremoneyCam.StopCeremoney();
					ceremoneyCam.enabled = false;
					_cameraLook.enabled = true;
					_cameraLook.InitPos();
				}
				LookBall(0.0f);
				_btn2D3D.SetEnable(true);
				break;

			// On a keeper catch the keeper nearer the ball plays the catch, provided a last player
			// is known.
			case Defines.EFmtPlayMode.GK_Catch:
				if (plKicker != null)
				{
					GOPlayer.tickShoot = 0.0f;
					plKicker = GetNearGoalKeeper();
					if (plKicker != null)
					{
						plKicker.GKCatch();
					}
				}
				break;
		}
	}

	/// <summary>
	/// Plays a collision or foul animation pair: the player who commits it on iTeamNum's side and
	/// the fouled player on the opposite side; other foul kinds play nothing.
	/// </summary>
	void Foul(int iTeamNum, int playerNum, int oppPlayerNum, Defines.eFOULKIND_TYPE foulKind)
	{
		Debug2.Log(tickNow + " Foul  playerNum : " + playerNum + " oppPlayerNum :  foulKind : " + foulKind);

		GOPlayer plKicker = FindPlayer(iTeamNum, playerNum).goPlayer;
		GOPlayer plObject = FindPlayer(OppTeam(iTeamNum), oppPlayerNum).goPlayer;

		if (foulKind == Defines.eFOULKIND_TYPE.COLLISION)
		{
			plKicker.SetActionEvent((int)GOPlayer.PLAYER_ANIM_STATE.COLLIDE, 0);
			plObject.SetActionEvent((int)GOPlayer.PLAYER_ANIM_STATE.COLLIDED, 0);
		}
		else if (foulKind == Defines.eFOULKIND_TYPE.FOUL)
		{
			plKicker.SetActionEvent((int)GOPlayer.PLAYER_ANIM_STATE.FOUL, 0);
			plObject.SetActionEvent((int)GOPlayer.PLAYER_ANIM_STATE.FOULED, 0);
		}
	}

	/// <summary>
	/// listWin ends up as _listLeft and listLose as _listRight in both the home and the away case,
	/// so nScoreL &gt; nScoreR decides by home and away, not by the user's team. Winners alternate
	/// two victory animations, VICTORY_01 + 2 on odd counts and VICTORY_01 on even ones, starting
	/// 0.1 seconds apart, and the count also advances over bench slots. Losers play DEFEAT, and a
	/// draw plays DRAW for everyone.
	/// </summary>
	void GameOver3D()
	{
		Debug2.Log(">>>> GameOver3D : " + SMatch._stMatchInfo.eHomeAway);
		int iCnt = 0;

		List<PlayerManager> listWin;
		List<PlayerManager> listLose;

		if (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
		{
			listWin = GetPlayerList(true);
			listLose = GetPlayerList(false);
		}
		else
		{
			listWin = GetPlayerList(false);
			listLose = GetPlayerList(true);
		}

		if (nScoreL > nScoreR)
		{
			foreach (PlayerManager mp in listWin)
			{
				iCnt++;
				if (mp.goPlayer != null)
				{
					mp.goPlayer.SetActionEvent((int)GOPlayer.PLAYER_ANIM_STATE.VICTORY_01 + ((iCnt % 2) * 2), 0.1f * iCnt);
				}
			}

			foreach (PlayerManager mp in listLose)
			{
				if (mp.goPlayer != null)
				{
					mp.goPlayer.SetActionEvent((int)GOPlayer.PLAYER_ANIM_STATE.DEFEAT, 0);
				}
			}
		}
		else if (nScoreR > nScoreL)
		{
			foreach (PlayerManager mp in listWin)
			{
				if (mp.goPlayer != null)
				{
					mp.goPlayer.SetActionEvent((int)GOPlayer.PLAYER_ANIM_STATE.DEFEAT, 0);
				}
			}

			foreach (PlayerManager mp in listLose)
			{
				iCnt++;
				if (mp.goPlayer != null)
				{
					mp.goPlayer.SetActionEvent((int)GOPlayer.PLAYER_ANIM_STATE.VICTORY_01 + ((iCnt % 2) * 2), 0.1f * iCnt);
				}
			}
		}
		else
		{
			foreach (PlayerManager mp in listWin)
			{
				if (mp.goPlayer != null)
				{
					mp.goPlayer.SetActionEvent((int)GOPlayer.PLAYER_ANIM_STATE.DRAW, 0);
				}
			}

			foreach (PlayerManager mp in listLose)
			{
				if (mp.goPlayer != null)
				{
					mp.goPlayer.SetActionEvent((int)GOPlayer.PLAYER_ANIM_STATE.DRAW, 0);
				}
			}
		}
	}

	/// <summary>
	/// At the half-time display, detaches the ball and removes upper-body animations from every
	/// player with a game object on both sides.
	/// </summary>
	void ResetAttachBall()
	{
		_scrBall.Detach();

		List<PlayerManager> listWin;
		List<PlayerManager> listLose;

		if (SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME)
		{
			listWin = GetPlayerList(true);
			listLose = GetPlayerList(false);
		}
		else
		{
			listWin = GetPlayerList(false);
			listLose = GetPlayerList(true);
		}

		foreach (PlayerManager mp in listWin)
		{
			if (mp.goPlayer != null)
			{
				mp.goPlayer.RemoveUpperAni();
			}
		}

		foreach (PlayerManager mp in listLose)
		{
			if (mp.goPlayer != null)
			{
				mp.goPlayer.RemoveUpperAni();
			}
		}
	}

	/// <summary>
	/// Entry point for play-mode changes: 3D handling runs first against the previous mode, then
	/// the mode is stored, state changes and sounds are applied, and the broadcast explanation is
	/// updated last for every mode.
	/// </summary>
	public void Noti_PlayMode(float fTime, int iPlayMode, int iUserId1, int iUserId2, int iVal1, int iVal2, float fVal1, float fVal2, float fVal3, int iVal3, int iVal4, int iCheckTime)
	{
		PlayModeChange3D(iPlayMode, iVal1, iVal2);

		_ePlayMode = (Defines.EFmtPlayMode)iPlayMode;

		switch ((Defines.EFmtPlayMode)iPlayMode)
		{
			case Defines.EFmtPlayMode.PlayOn:
				if (_bBeforeHalf)
				{
					if (_eState == eSTATE.FIRST_BEFORE)
					{
						_eState = eSTATE.FIRST_HALF;
						StopCrowd();
						bool bHome = SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ? true : false;
						if (null != MatchDirection._this)
						{
							MatchDirection._this.Show(bHome, SMatch._stMatchInfo.eMatchType);
						}
					}
					else if (_eState == eSTATE.HALF_BEFORE)
					{
						_eState = eSTATE.SECOND_HALF;
						if (_b3DPlay)
						{
							// The follow camera is reset for the second half.
							_cameraLook.InitPos();
						}
						StopCrowd();
						bool bHome = SMatch._stMatchInfo.eHomeAway == Defines.E_HOMEAWAY.HOME ? false : true;
						if (null != MatchDirection._this)
						{
							MatchDirection._this.Show(bHome, SMatch._stMatchInfo.eMatchType);
						}
					}
					_bBeforeHalf = false;
				}
				break;

			// The kick-off effect plays only before the first half.
			case Defines.EFmtPlayMode.BeforeKickOff:
				if (_eState == eSTATE.FIRST_BEFORE)
				{
					_evtKickoff.Play();
				}
				break;

			case Defines.EFmtPlayMode.Whistle:
				ASound.PlayWhistleShort(null);
				break;

			// A goal credits _stMPlayerGoal, the player from the latest kick notification.
			case Defines.EFmtPlayMode.Goal:
				_bCheckShoot = false;
				Mode_Goal(_stMPlayerGoal);
				ASound.PlayWhistleTwice(null);
				ASound.PlayGoal(new SoundSystem.AudioCallback(SoundEnd));
				break;

			case Defines.EFmtPlayMode.GoalKick:
				break;

			case Defines.EFmtPlayMode.Celemony:
				break;

			case Defines.EFmtPlayMode.Corners:
				ASound.PlayWhistleShort(null);
				break;

			case Defines.EFmtPlayMode.GK_Catch:
				break;

			case Defines.EFmtPlayMode.HalfTime_Disp:
				ResetAttachBall();
				ASound.PlayWhistleTwice(null);
				break;

			// Half time sets up the second half; the next PlayOn starts it.
			case Defines.EFmtPlayMode.HalfTime:
				_eState = eSTATE.HALF_BEFORE;
				_bBeforeHalf = true;
				break;

			case Defines.EFmtPlayMode.IndirectFreeKick:
				break;

			case Defines.EFmtPlayMode.Card_Yellow:
			case Defines.EFmtPlayMode.Card_Red:
				ASound.PlayWhistleShort(null);
				break;

			case Defines.EFmtPlayMode.Card_Red_By_Yellow:
				ASound.PlayWhistleShort(null);
				break;
			case Defines.EFmtPlayMode.Injury:
				break;

			case Defines.EFmtPlayMode.Offside:
				ASound.PlayWhistleShort(null);
				break;

			case Defines.EFmtPlayMode.ChangePlayer:
				break;

			case Defines.EFmtPlayMode.GameOver:
				ASound.PlayWhistleThree(null);

				// Handled once: a second notification, or one arriving after State_Playing has
				// already switched to WALK_OUT, only plays the whistle. Otherwise it resets play
				// speed, stops the AI, plays end-of-match animations in 3D and starts result
				// polling, and stored result data for a different game or schedule is marked as
				// not received so the poll waits for this match.
				if (_eState != eSTATE.WALK_OUT)
				{
					fPlaySpeed = 1.0f;
					Time.timeScale = fPlaySpeed * TIME_SCALE_NORMAL;
					_eState = eSTATE.WALK_OUT;
					_aiManager.GameStop();
					if (_b3DPlay)
					{
						GameOver3D();
					}

					_bResultCheck = true;

					if (SMatch._stMatchResult._iGamesId != SMatch._stMatchInfo.iGameID ||
						SMatch._stMatchResult._iScheduleId != SMatch._stMatchInfo.iScheduleID)
					{
						SMatch._stMatchResult._bResultData = false;
					}
				}
				break;
		}

		_broadcast.SetExplainPlayModeChange(fTime, (Defines.EFmtPlayMode)iPlayMode);
	}

	/// <summary>
	/// Clears both result flags first so Update stops polling, closes popups and the HUD, then
	/// opens the result screen for the stored result with both lineups and hides the progress
	/// indicator.
	/// </summary>
	void OnRequestLeagueMatchResult()
	{
		_bResultCheck = false;
		SMatch._stMatchResult._bResultData = false;

		if (null != CompPlayer._this)
		{
			CompPlayer._this.TweenOut(null, true);
		}
		if (null != MatchSetting._this)
		{
			MatchSetting._this.TweenOut(null, true);
		}
		_this.ButtonSettingOut();
		_this.UiOut();

		ScheduleResult.InstantiatePrefab(SMatch._this.gameObject, ScheduleResult.E_TWEEN_TYPE.MATCH, SMatch._stMatchResult._stLeagueMatch, SMatch._stMatchInfo.eHomeAway, SMatch._stMatchInfo.eGamesType, SMatch._this.gameObject.name, false, false
			, SMatch._stMatchResult._iGamesId, SMatch._stMatchResult._iScheduleId
			, _eLineUpLeft, _eLineUpRight);

		AMiscGame.PlayProgress(false);
	}

	/// <summary>
	/// Any value other than HOME counts as away and gets HOME back.
	/// </summary>
	public static int OppTeam(int teamNum)
	{
		int iOppTeamNum;

		if (teamNum == TReferee.HOME)
		{
			iOppTeamNum = TReferee.AWAY;
		}
		else
		{
			iOppTeamNum = TReferee.HOME;
		}

		return iOppTeamNum;
	}

	/// <summary>
	/// Signed angle at org from the direction toward base to the direction toward target, in
	/// degrees within (-180, 180]. With org (0, 0) and base (1, 0), target (0, 1) gives the rotated
	/// point (0, 1) and 90 degrees, and target (0, -1) gives -90.
	/// </summary>
	public static float UT_GetAngle(float orgx, float orgy, float basex, float basey, float targetx, float targety)
	{
		float px = 0.0f;
		float py = 0.0f;

		UT_Rotation3(orgx, orgy, basex, basey, targetx, targety, out px, out py);

		float fAngle = Mathf.Atan2(py, px);

		return UT_BoundAngleDegree(Mathf.Rad2Deg * fAngle);
	}

	/// <summary>
	/// Component of (_x, _y) along the base direction: the dot product divided by the base length.
	/// </summary>
	private static float ROT_X(float _x, float _y, float _baseX, float _baseY, float _baseR)
	{
		return (_x * _baseX + _y * _baseY) / _baseR;
	}

	/// <summary>
	/// Component across the base direction, positive counter-clockwise: the 2D cross product
	/// divided by the base length.
	/// </summary>
	private static float ROT_Y(float _x, float _y, float _baseX, float _baseY, float _baseR)
	{
		return (_y * _baseX - _x * _baseY) / _baseR;
	}

	/// <summary>
	/// Expresses target in a frame centred at org whose x axis points at base; when base equals org
	/// the length is 0 and the float divisions give non-finite results.
	/// </summary>
	private static void UT_Rotation3(float orgx, float orgy, float basex, float basey, float targetx, float targety,
									 out float px, out float py)
	{
		float _x = targetx - orgx;
		float _y = targety - orgy;
		float _baseX = basex - orgx;
		float _baseY = basey - orgy;
		float _baseR = Mathf.Sqrt((_baseX * _baseX) + (_baseY * _baseY));

		px = ROT_X(_x, _y, _baseX, _baseY, _baseR);
		py = ROT_Y(_x, _y, _baseX, _baseY, _baseR);
	}

	/// <summary>
	/// Removes whole turns by truncating toward zero, then folds into (-180, 180]: 370 gives 10,
	/// 540 gives 180, and -540 first becomes -180 and then 180.
	/// </summary>
	public static float UT_BoundAngleDegree(float angleDegree)
	{
		angleDegree -= (int)(angleDegree / 360f) * 360f;
		if (angleDegree > 180f)
		{
			angleDegree -= 360f;
		}
		else if (angleDegree <= -180f)
		{
			angleDegree += 360f;
		}

		return angleDegree;
	}

	/// <summary>
	/// Removes whole turns only, truncating toward zero, so the sign is kept and the result lies
	/// strictly between -2PI and 2PI: 7 gives about 0.717 and -7 about -0.717.
	/// </summary>
	public static float UT_BoundAngleRadian(float _angleRadian)
	{
		return ((_angleRadian) - ((int)((_angleRadian) / (2.0f * Mathf.PI))) * (2.0f * Mathf.PI));
	}

	/// <summary>
	/// Applies a confirmed prediction to the match info and the prediction button, then mirrors it
	/// into the cached schedule entry that has the current match's schedule and game ids; the ids
	/// passed as arguments do not take part in that lookup.
	/// </summary>
	public void ResponseSimpleToTo(int nGamesId, int nScheduleId, int nGamesType, byte byPredictedResult)
	{
		SMatch._stMatchInfo.ePredictedResult = (Defines.E_MATCH_RESULT)byPredictedResult;
		ChangePredict();

		int iScheduleID = SMatch._stMatchInfo.iScheduleID;
		int iGameID = SMatch._stMatchInfo.iGameID;
		Defines.STSchedule schedule = SharedData.listSchedule.Find(element => (element.iScheduleID == iScheduleID && element.iGameID == iGameID));

		if (schedule != null)
		{
			schedule.ePredict = (Defines.E_MATCH_RESULT)byPredictedResult;
		}
		else
		{
			Debug.Log("ResponseSimpleToTo NULL " + byPredictedResult);
		}
	}

	/// <summary>
	/// Sets SMatch._bRestart and returns to the schedule scene with all scenes cleared; State_Init
	/// clears the flag when a match is built again.
	/// </summary>
	public void RestartMatch()
	{
		BaseScene.Toast("Connect...", 3f);
		SMatch._bRestart = true;
		SMainMenu._this.ClerAllScene();
		SMainMenu._this.ChangeScene("SSchedule", false, false, null);
	}

	public bool IsApplyFailedRealTimeTactics()
	{
		return _bApplyFailRealTimeTactics;
	}

	public void SetApplyFailedRealTimeTactics(bool bFaied)
	{
		_bApplyFailRealTimeTactics = bFaied;
	}

	/// <summary>
	/// Minimap object that Setup2D3D shows in the 3D view and hides in 2D.
	/// </summary>
	public GameObject MiniMap;
}
