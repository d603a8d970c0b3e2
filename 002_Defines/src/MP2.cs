/*
 * Shows one team's match lineup as a popup: a player list beside a pitch with the starting eleven
 * placed by formation, plus a player card that rotates and opens when a pitch player is tapped.
 * MP2 holds the shared state and helpers, and MP2L and MP2R are left and right variants that
 * mirror each other's layout. Each variant is created at most once through InstantiatePrefab, with
 * an argument array in the layout PreStart unpacks. PreStart filters and sorts the players, then
 * starts TweenIn. The slide-in's completion callback, OnTweenInComplete, builds the list cells and
 * pitch markers, and OnTouchUp drives the card.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class MP2 : PopupScene {
	/// <summary>
	/// Prefabs for list rows (plain and result layouts) and pitch markers. PreStart loads them when
	/// this instance has none yet.
	/// </summary>
	protected GameObject	_goPrefabCellLineup;
	protected GameObject	_goPrefabCellLineupResult;
	protected GameObject	_goPrefabFieldPlayer;

	public GameObject		_goLineup;		// _goLineup

	public GameObject		_goMom;

	public GameObject		_goField;
	public GameObject		_goList;

	public GameObject		_goCard;
	public GameObject		_goCardFrame;
	public CardPlayerRotation	_scrCardPlayerRotation;

	/// <summary>
	/// The lineup type passed to GetTeamFormationIdx and GetAbCategoryTeamColor, so the formation
	/// slot and colours come from this lineup.
	/// </summary>
	protected Defines.E_LINEUP		_eLineUp;
	public Defines.E_GAMESTYPE		_eGameType;
	protected Defines.E_RESULT		_eResult;
	protected Defines.E_MP_RES		_eMPRes;

	protected string				_strTeamName;
	protected string				_strEmblem;
	protected vsmMatchFormation.FmtFormation	_stFmt;
	protected List<Defines.STLeagueMatch.STMatchPlayer>	_listMatchPlayer;

	/// <summary>
	/// Arrow sprites indexed by the iIndex argument of OverlappingDraw. The list must hold at least
	/// iIndex+1 entries.
	/// </summary>
	public List<exSpriteBorder>		_listOverlappingArrow;

	public static  Texture2D		_texTrans;
	/// <summary>
	/// When true, ReverseX negates every pitch x offset, mirroring the formation left to right.
	/// </summary>
	private bool					_bReverseLineUp;

	//--------------------------------------------------------------

	public static MP2	_this = null;
	public static void DeDestroy(){ _this = null; }

	//--------------------------------------------------------------

	public override void Awake() {
		base.Awake();

		// Scales the card camera to the current screen size, if it carries a ViewportScale.
		Camera camera = GameObject.Find( "Card Camera" ).GetComponent<Camera>();
		ViewportScale comScale = camera.GetComponent<ViewportScale>();
		if( comScale != null ){
			comScale.Init( Screen.width, Screen.height );
		}

		//
		_this = this;
	}

	//	準備
	protected override void PreStart( params object[] aoParam )
	{
		base.PreStart( aoParam );

		//--------------------------------------------------------------

		// 引数を抜出し
		_eGameType = (Defines.E_GAMESTYPE)(int)aoParam[0];
		// Unboxing needs the exact boxed type: slot 0 must be a boxed int, and slots 1, 7 and 8
		// must be boxed bytes, or the cast throws.
		_eResult = (Defines.E_RESULT)(byte)aoParam[1];
		_strTeamName = (string)aoParam[2];
		_strEmblem = (string)aoParam[3];
		// formation
		_stFmt = (vsmMatchFormation.FmtFormation)aoParam[4];
		// select player
		var _listMatchPlayerSetByTeam = (List<Defines.STLeagueMatch.STMatchPlayer>)aoParam[5];
		// flip
		_bReverseLineUp = (bool)aoParam[6];
		// 結果
		_eMPRes = (Defines.E_MP_RES)(byte)aoParam[7];
		// line up type
		_eLineUp = (Defines.E_LINEUP)(byte)aoParam[8];

		//
		_goCardFrame.SetActive( false );
		_goMom.SetActive( false );

		//	
		_listMatchPlayer = new List<Defines.STLeagueMatch.STMatchPlayer>();
		// Keeps starters, whose formation index is below 11. It also keeps bench players (index 11
		// to 16) only when sSubInMin is non-zero. Other players are dropped.
		for( int i=0; i<_listMatchPlayerSetByTeam.Count; i++ ){
			Defines.STLeagueMatch.STMatchPlayer stMatchPlayer = _listMatchPlayerSetByTeam[i];
			// スタメン
			if( 11 > stMatchPlayer.stPlayer.GetTeamFormationIdx( _eLineUp ) ){
				_listMatchPlayer.Add( stMatchPlayer );
			}
			// 途中交代
			else if( 17 > stMatchPlayer.stPlayer.GetTeamFormationIdx( _eLineUp ) && 0 != stMatchPlayer.sSubInMin ){
				_listMatchPlayer.Add( stMatchPlayer );
			}
		}
		// See sortPosAndSub for the resulting order.
		_listMatchPlayer.Sort( new sortPosAndSub() );

		// テクスチャ読込
		if( null == _goPrefabCellLineup ){
			// _texTrans is static, so it is shared by the left and right panels.
			_texTrans = (Texture2D)Resources.Load( "Images/Common/transparence" );
			// オブジェクト読込
			_goPrefabCellLineup = (GameObject)Resources.Load( "Prefab/Match/CellLineup" );
			_goPrefabCellLineupResult = (GameObject)Resources.Load( "Prefab/Match/CellLineupResult" );
			_goPrefabFieldPlayer = (GameObject)Resources.Load( "Prefab/Squad/SquadPlayer" );
		}

		// チーム名
		AMisc.SetTextDynamic( gameObject.name + "/Lineup/Top/Info/dfontName", _strTeamName );
		// チーム顔写真
		AMisc.SetImageByWeb( GameObject.Find( gameObject.name + "/Lineup/Top/Info/Emblem" ), _strEmblem, "emblem" );

		//
		switch( _eGameType ){
		// リーグ
		case Defines.E_GAMESTYPE.ROOKIELG:
		// League game types get the green pitch image, and every other type gets the blue one.
		case Defines.E_GAMESTYPE.AMALG:
		case Defines.E_GAMESTYPE.PROLG:
			AMisc.SetImage( gameObject.name + "/Lineup/Filed", "Images/League/best11/field_green", false, Vector3.zero );
			break;
		// 交流戦
		default:
			AMisc.SetImage( gameObject.name + "/Lineup/Filed", "Images/League/best11/field_blue", false, Vector3.zero );
			break;
		}

		//
		TweenIn( gameObject.transform.parent.gameObject );
	}

	//--------------------------------------------------------------

	public override void OnTouchUp( T3BaseButton button, int iTouchIdx, Vector2 vec2Hit )
	{
		// 8706 and 8707 rotate the card one way or the other. 8002 closes the card by moving it
		// down 280, resetting the rotation and hiding the frame. 8702 opens the card for the
		// player stored on the tapped button.
		switch( button.iTag ){
		case 8706:
			_scrCardPlayerRotation.Rotation( false );
			break;

		case 8707:
			_scrCardPlayerRotation.Rotation( true );
			break;

		case 8002:
			_scrCardPlayerRotation.MoveY( -280.0f );
			_scrCardPlayerRotation.Init();
			_goCardFrame.SetActive( false );
			break;

		// カード表示
		case 8702:
			{
				_goCardFrame.SetActive( true );
				// The card is first pushed up 280, then MoveInCard tweens it back to y 0 after 0.2
				// seconds, so it slides into view.
				_scrCardPlayerRotation.MoveY( 280.0f );
	
				// button._obj must hold an STPlayer. OnTweenInComplete stores one on each pitch
				// player's button.
				Defines.STPlayer stPlayer = (Defines.STPlayer)button._obj;
				Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dAbCategory = null;
				// The ability array is read by fixed slots: 0 OFF, 1 DEF, 2 PHY, 3 TEC, 4 MEN, 5
				// GK. If it is null, SetPlayer receives a null dictionary.
				int[]	aiTemp = stPlayer.GetAbCategoryTeamColor( _eLineUp );
				if( null != aiTemp ){
					dAbCategory = new Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int>();
					dAbCategory[Defines.E_PLAYER_AB_TYPE_CATEGORY.OFF] = aiTemp[0];
					dAbCategory[Defines.E_PLAYER_AB_TYPE_CATEGORY.TEC] = aiTemp[3];
					dAbCategory[Defines.E_PLAYER_AB_TYPE_CATEGORY.MEN] = aiTemp[4];
					dAbCategory[Defines.E_PLAYER_AB_TYPE_CATEGORY.PHY] = aiTemp[2];
					dAbCategory[Defines.E_PLAYER_AB_TYPE_CATEGORY.DEF] = aiTemp[1];
					dAbCategory[Defines.E_PLAYER_AB_TYPE_CATEGORY.GK]  = aiTemp[5];
				}

				_scrCardPlayerRotation.SetPlayer( stPlayer, "Cards/Card", false, false, dAbCategory, _eLineUp );

				Invoke( "MoveInCard", 0.2f );
			}
			break;
		}
	}

	public void ColliderOnOff( bool act )
	{
		// GetComponentsInChildren without an argument returns colliders on this object and its
		// active children only.
		var aol = transform.GetComponentsInChildren<Collider>();
		foreach( var s in aol ) {
			s.enabled = act;
		}
	}

	public void ShowPopStatisticsRecord()
	{
		PopStatisticsRecord.InstantiatePrefab( gameObject );
		// Calls the same AMisc.Progress(false, true) that MP2L runs when its slide-in finishes.
		AMisc.Progress( false, true );
	}

	//--------------------------------------------------------------

	private void MoveInCard()
	{
		_scrCardPlayerRotation.TweenY( 0.0f, 0.1f );
	}

	//--------------------------------------------------------------

	//	重複矢印描画
	protected void OverlappingDraw( int iIndex, Vector3 vecPoint, Vector3 vecPoint2, float fFixX )
	{
		//	点の距離、角度
		float fDistance = 0;
		float fAngle = 0;

		// Both ends are shifted by fFixX in x and 70 down in y. Both use the first point's z.
		var vHit1 = new Vector3( vecPoint.x + fFixX,	vecPoint.y - 70, vecPoint.z );
		var vHit2 = new Vector3( vecPoint2.x + fFixX,	vecPoint2.y - 70, vecPoint.z );

		//	スプライト準備
		OverlappingDistanceAngle( vHit1, vHit2, ref fDistance, ref fAngle );

		//	距離が20以下になったら描画を消す
		if( 20.0f < fDistance ){
			//	矢印描画
			//	表示場所
			_listOverlappingArrow[iIndex].transform.localPosition = vHit1;

			//	スプライト高さ	(矢印スプライトの長さ)
			_listOverlappingArrow[iIndex].height = fDistance;
			//	スプライト回転なし
			_listOverlappingArrow[iIndex].transform.localRotation = Quaternion.Euler(0,0,0);
			//	矢印スプライト回転
			_listOverlappingArrow[iIndex].transform.Rotate(0,0,fAngle);
			// 矢印スプライト色
			_listOverlappingArrow[iIndex].color = new Color( Color.yellow.r,Color.yellow.g,Color.yellow.b, 0.5f );

		} else {
			//	非表示
			_listOverlappingArrow[iIndex].color = new Color( 1.0f,1.0f,1.0f, 0.0f );
		}

		//	スプライトとり込み
		_listOverlappingArrow[iIndex].Commit();
	}

	//	距離と角度
	protected void OverlappingDistanceAngle( Vector3 point1, Vector3 point2, ref float fHeight, ref float fAngle )
	{
		// Straight-line distance in x and y only. For example, points (0,0) and (30,40) give 50.
		float fx,fy;
		fx = point1.x - point2.x;
		fx = fx * fx;
		fy = point1.y - point2.y;
		fy = fy * fy;
		fHeight = (float)System.Math.Sqrt( fx + fy );

		// For distances of 0.1 or less, fAngle keeps the caller's value. Atan2(x1 - x2, y2 - y1)
		// gives the angle in degrees. For example, (0,0) to (0,-10) gives Atan2(0, -10) = 180.
		if( 0.1f < fHeight ){
			fx = point1.x - point2.x;
			fy = (-point1.y)-(-point2.y);
			double dAngle = System.Math.Atan2( fx, fy );
			fAngle = (float)(dAngle * 180.0 / System.Math.PI);
		}
	}

	//	reverse x
	protected int ReverseX( int iX )
	{
		if( _bReverseLineUp ){
			return -iX;
		}
		return iX;
	}

	//--------------------------------------------------------------

	//	交代と、ポジションソート
	public class sortPosAndSub : IComparer<Defines.STLeagueMatch.STMatchPlayer>
	{
		/// <summary>
		/// The sub-minute difference adds ±100 and the position difference adds ±10, so sub minute
		/// decides first. A smaller sSubInMin sorts earlier, and on a tie the higher eBestPosAbType
		/// sorts earlier. For example, with equal minutes and a's position lower, comp is +10, so b
		/// comes first.
		/// </summary>
		public int Compare( Defines.STLeagueMatch.STMatchPlayer a, Defines.STLeagueMatch.STMatchPlayer b )
		{
			int comp = 0;

			//	交代ならば交代選手を一番下にする
			if( a.sSubInMin < b.sSubInMin ){
				comp = -100;
			} else if( a.sSubInMin > b.sSubInMin ){
				comp = 100;
			}

			//	ポジション
			if( a.stPlayer.eBestPosAbType < b.stPlayer.eBestPosAbType ){
				comp += 10;
			} else if( a.stPlayer.eBestPosAbType > b.stPlayer.eBestPosAbType ){
				comp += -10;
			}
			return comp;
		}
	}
}

public class MP2L : MP2
{
	/// <summary>
	/// Hides MP2._this, so MP2L keeps its own single-instance reference, which DeDestroy clears.
	/// </summary>
	public static MP2L		_this;

	private static GameObject	_goPrefab;

	//--------------------------------------------------------------

	public static void DeDestroy(){ _this = null; _goPrefab = null; }

	//	作成
	public static void InstantiatePrefab( GameObject goParent, params object[] aParam )
	{
		// Only one MP2L exists at a time, and later calls are ignored until _this is cleared.
		if( null != _this ){
			return;
		}

		if( null == _goPrefab ){
			_goPrefab = (GameObject)Resources.Load( "Prefab/Match/MP2L" );
		}

		// 中心に作らないとぎこちないので作成直後は見えなくしておく
		_goPrefab.transform.localPosition = new Vector3( 0.0f, 0.0f, -400.0f );
		// The z offset of -400 is written onto the cached prefab before it is added as a
		// sub-scene.
		MP2L scrObj = (MP2L)SMainMenu._this.AddSubScene( goParent, _goPrefab, null );

		// 引数を渡して初期化
		scrObj.SetPreStartParams( aParam );
	}

	//--------------------------------------------------------------

	public override void Awake() {
		base.Awake();
		_this = this;
	}

	public override void TweenIn( GameObject goParent ){
		//-------------------

		T3Loading.SetRun( true );

		// For results, the list is moved up 20 per player beyond 12. For example, 14 players give
		// iTemp 2 and y -60, since rows sit at 170 - 32*i.
		if( _eResult == Defines.E_RESULT.RESULT ){
			//	リストが上になると切れるので調整
			int iTemp = Mathf.Max( 0, _listMatchPlayer.Count - 11 - 1 );
			_goList.transform.localPosition = new Vector3( -350.0f, -100 + iTemp * 20, _goList.transform.localPosition.z );
			_goField.transform.localPosition = new Vector3( 220.0f, _goField.transform.localPosition.y, _goField.transform.localPosition.z );
		}

		_goLineup.transform.localPosition = new Vector3( -1300, 50, _goLineup.transform.localPosition.z );

		// After 0.5 seconds the lineup slides from x -1300 to 0 over 0.2 seconds, and then
		// OnTweenInComplete builds the rows and pitch.
		iTween.MoveTo( _goLineup, iTween.Hash( "x", 0, "easeType", iTween.EaseType.linear, "delay", 0.5f, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true ) );

		gameObject.transform.localScale = Vector3.one;
	}

	//	TweenIn完了後関数
	public override void OnTweenInComplete( bool bChild ){
		//-------------------

		// ローディング解除
		AMisc.Progress( false, true );

		AMisc.SetImage( gameObject.name + "/Lineup/Filed/sprAttack", _texTrans, false, Vector3.zero );
		AMisc.SetImage( gameObject.name + "/Lineup/Filed/sprDefence", _texTrans, false, Vector3.zero );

		//	中央列のあるライン
		bool[] abDefence = new bool[6];
		// Marks each formation line (0 to 5) that has a player in the centre column, seq 2. Only
		// the first 11 formation slots are read.
		for( int i=0; i<11; i++ )
		{
			// 行
			int iLine = (int)_stFmt.loc_normal[i].line;
			// 列
			int iSeq = (int)_stFmt.loc_normal[i].seq;

			if( iSeq == 2 ){
				abDefence[iLine] = true;
			}
		}

		//-------------------

		//	Lineup名
		GameObject goLineupParent = GameObject.Find( name + "/Lineup/Player" );

		//	Lineupピンどめ
		GameObject goFieldParent = GameObject.Find( name + "/Lineup/Filed" );

		//-------------------

		for( int i=0; i<_listMatchPlayer.Count; i++ ){
			Defines.STLeagueMatch.STMatchPlayer stLMatchPlayer = _listMatchPlayer[i];
			Defines.STPlayer stPlayer = stLMatchPlayer.stPlayer;

			int iFrmPos = stPlayer.GetTeamFormationIdx( _eLineUp );

			StringBuilder sbName = new StringBuilder("pl");
			sbName.Append(i);

			StringBuilder sbFieldName = new StringBuilder("pf");
			sbFieldName.Append(i);

			GameObject goLp;

			// Result mode uses the result row prefab and fills every row with match data.
			// Otherwise only starters' rows get Set, and substitutes' rows are created but not
			// filled.
			if( _eResult == Defines.E_RESULT.RESULT ){
				goLp = (GameObject)Instantiate( _goPrefabCellLineupResult );
			} else {
				goLp = (GameObject)Instantiate( _goPrefabCellLineup );
			}
			goLp.name = sbName.ToString();

			// Rows stack down 32 units from y 170: row 0 at 170, row 1 at 138, and so on.
			T3BaseObject.SetParent( goLp, goLineupParent, new Vector3( 0.0f, 170.0f -32.0f*i, 0.0f) );

			if( _eResult == Defines.E_RESULT.RESULT ){
				//	MP結果ヒョウジ
				goLp.GetComponent<CellLineup>().Set( stPlayer, stLMatchPlayer );

				//	GMオブジェ初期化
				if( stLMatchPlayer.bMom ) {
					// _goMom is one shared object, so it ends up reparented under the last Man of
					// the Match row found, offset 20 to the left.
					_goMom.SetActive( true );
					_goMom.GetComponent<exSprite>().HFlip();
					T3BaseObject.SetParent( _goMom, goLp, new Vector3(-20,0,-0.01f) );
				}
			}
			else if( 11 > iFrmPos ) {
				goLp.GetComponent<CellLineup>().Set( stPlayer, null );
			}

			//	場に立つ11人
			if( 11 > iFrmPos ) {
				GameObject goFp = (GameObject)Instantiate( _goPrefabFieldPlayer );
				goFp.name = sbFieldName.ToString();

				int iLine = (int)_stFmt.loc_normal[iFrmPos].line;
				int iSeq = (int)_stFmt.loc_normal[iFrmPos].seq;

				if( !abDefence[iLine] ){
					if( 1 == iSeq ){
						_vec3Temp.Set( ReverseX(80), 191.0f -76*iLine, -0.2f);
					} else if( 3 == iSeq ){
						_vec3Temp.Set( ReverseX(-80), 191.0f -76*iLine, -0.2f);
					} else {
						_vec3Temp.Set( ReverseX(200 -100*iSeq), 191.0f -76*iLine, -0.2f);
					}
				} else {
					_vec3Temp.Set( ReverseX(200 -100*iSeq), 191.0f -76*iLine, -0.2f);
				}

				//	選手配置
				T3BaseObject.SetParent( goFp, goFieldParent, _vec3Temp, new Vector3( 0.85f, 0.85f, 1.0f ) );
				AMiscGame.SetFieldPlayer( goFp, stPlayer, true );

				// 連打できてしまう為、フィールド選手選択機能
				T3BaseButton btn = GameObject.Find( goFp.name + "/btn" ).GetComponent<T3BaseButton>();
				// Stores the player on the pitch button so OnTouchUp's card case can cast it back.
				btn._obj = stPlayer;

				//	GMマーク
				if( null != stLMatchPlayer && stLMatchPlayer.bMom ) {
					AMisc.SetVisible( goFp.name + "/Select", true );
				}
			}
		}
	}

	//
	private void	OverlappingDrawTween( params object[] obj )
	{
		// Unpacks a single object array into OverlappingDraw arguments: an int index, two Vector3
		// values and a float, each boxed as that exact type.
		OverlappingDraw( (int)obj[0], (Vector3)obj[1], (Vector3)obj[2], (float)obj[3] );
	}

	//--------------------------------------------------------------

	public override void TweenOut( GameObject goParent, bool bDestroy = true ){
		//-------------------

		T3Loading.SetRun( true );

		// Slides the lineup back to x -1300 over 0.2 seconds, then calls OnTweenOutComplete.
		iTween.MoveTo( _goLineup, iTween.Hash( "x", -1300, "easeType", iTween.EaseType.easeOutQuart, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true ) );

		//	ボタン状態変更
		if( null != MPGame._this ){
			MPGame._this.ButtonSettingIn();
		}
	}

	//	TweenOut完了後関数
	public override void OnTweenOutComplete( bool bDestroy ){
		//-------------------

		T3Loading.SetRun( false );

		//	ボトムメニューをFree状態とする
		if( null != MPGame._this ){
			// Lowers the bottom menu only while MPGame._this exists, then lets the base class
			// finish with bDestroy.
			SMainMenu._this.BottomMenuDown();
		}
		base.OnTweenOutComplete( bDestroy );
	}
}

public class MP2R : MP2
{
	/// <summary>
	/// Single-instance reference for the right panel, separate from MP2._this and MP2L._this.
	/// </summary>
	public static MP2R		_this;

	private static GameObject	_goPrefab;

	//--------------------------------------------------------------

	public static void DeDestroy(){ _this = null; _goPrefab = null; }

	//	作成
	public static void InstantiatePrefab( GameObject goParent, params object[] aParam )
	{
		if( null != _this ){
			return;
		}

		if( null == _goPrefab ){
			_goPrefab = (GameObject)Resources.Load( "Prefab/Match/MP2R" );
		}

		// 中心に作らないとぎこちないので作成直後は見えなくしておく
		_goPrefab.transform.localPosition = new Vector3( 0.0f, 0.0f, -400.0f );
		MP2R scrObj = (MP2R)SMainMenu._this.AddSubScene( goParent, _goPrefab, null );

		// 引数を渡して初期化
		scrObj.SetPreStartParams( aParam );
	}

	//--------------------------------------------------------------

	public override void Awake() {
		base.Awake();
		_this = this;
	}

	public override void TweenIn( GameObject goParent ){
		//------------

		T3Loading.SetRun( true );

		if( _eResult == Defines.E_RESULT.RESULT ){
			//	リストが上になると切れるので調整
			int iTemp = Mathf.Max( 0, _listMatchPlayer.Count - 11 - 1 );
			// This mirrors MP2L: the list is at x 270 and the pitch at -220, and the lineup enters
			// from x +1300.
			_goList.transform.localPosition = new Vector3( 270.0f, -100 + iTemp * 20, _goList.transform.localPosition.z );
			_goField.transform.localPosition = new Vector3( -220.0f, _goField.transform.localPosition.y, _goField.transform.localPosition.z );
		}

		_goLineup.transform.localPosition = new Vector3( 1300, 50, _goLineup.transform.localPosition.z );

		iTween.MoveTo( _goLineup, iTween.Hash( "x", 0, "easeType", iTween.EaseType.linear, "delay", 0.5f, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnTweenInComplete", "oncompleteparams", true ) );

		gameObject.transform.localScale = Vector3.one;
	}

	//	TweenIn完了後関数
	public override void OnTweenInComplete( bool bChild ){
		//-------------------

		T3Loading.SetRun( false );

		AMisc.SetImage( gameObject.name + "/Lineup/Filed/sprAttack", _texTrans, false, Vector3.zero );
		AMisc.SetImage( gameObject.name + "/Lineup/Filed/sprDefence", _texTrans, false, Vector3.zero );

		//	中央列のあるライン
		bool[] abDefence = new bool[6];
		for( int i=0; i<11; i++ )
		{
			// 行
			int iLine = (int)_stFmt.loc_normal[i].line;
			// 列
			int iSeq = (int)_stFmt.loc_normal[i].seq;

			if( iSeq == 2 ){
				abDefence[iLine] = true;
			}
		}

		//-------------------

		//	Lineup名
		GameObject goLineupParent = GameObject.Find( name + "/Lineup/Player" );

		//	Lineupピンどめ
		GameObject goFieldParent = GameObject.Find( name + "/Lineup/Filed" );

		//-------------------

		for( int i=0; i<_listMatchPlayer.Count; i++ ){
			Defines.STLeagueMatch.STMatchPlayer stLMatchPlayer = _listMatchPlayer[i];
			Defines.STPlayer stPlayer = stLMatchPlayer.stPlayer;

			int iFrmPos = stPlayer.GetTeamFormationIdx( _eLineUp );

			StringBuilder sbName = new StringBuilder("pl");
			sbName.Append(i);

			StringBuilder sbFieldName = new StringBuilder("pf");
			sbFieldName.Append(i);

			GameObject goLp;
			if( _eResult == Defines.E_RESULT.RESULT ){
				goLp = (GameObject)Instantiate( _goPrefabCellLineupResult );
			} else {
				goLp = (GameObject)Instantiate( _goPrefabCellLineup );
			}
			goLp.name = sbName.ToString();
			T3BaseObject.SetParent( goLp, goLineupParent, new Vector3( 0.0f, 170.0f -32.0f*i, 0.0f) );

			if( _eResult == Defines.E_RESULT.RESULT ){
				//	MP結果ヒョウジ
				goLp.GetComponent<CellLineup>().Set( stPlayer, stLMatchPlayer );

				//	GMオブジェ初期化
				if( stLMatchPlayer.bMom ) {
					_goMom.SetActive( true );
					_goMom.GetComponent<exSprite>().HFlip();
					T3BaseObject.SetParent( _goMom, goLp, new Vector3(-20,0,-0.01f) );
				}
			}
			else if( 11 > iFrmPos ) {
				goLp.GetComponent<CellLineup>().Set( stPlayer, null );
			}

			//	場に立つ11人
			if( 11 > iFrmPos ) {
				GameObject goFp = (GameObject)Instantiate( _goPrefabFieldPlayer );
				goFp.name = sbFieldName.ToString();

				int iLine = (int)_stFmt.loc_normal[iFrmPos].line;
				int iSeq = (int)_stFmt.loc_normal[iFrmPos].seq;

				// Placement matches MP2L except that pitch players sit at z -10 instead of -0.2.
				if( !abDefence[iLine] ){
					if( 1 == iSeq ){
						_vec3Temp.Set( ReverseX(80), 191.0f -76*iLine, -10.0f);
					} else if( 3 == iSeq ){
						_vec3Temp.Set( ReverseX(-80), 191.0f -76*iLine, -10.0f);
					} else {
						_vec3Temp.Set( ReverseX(200 -100*iSeq), 191.0f -76*iLine, -10.0f);
					}
				} else {
					_vec3Temp.Set( ReverseX(200 -100*iSeq), 191.0f -76*iLine, -10.0f);
				}

				//	選手配置
				T3BaseObject.SetParent( goFp, goFieldParent, _vec3Temp, new Vector3( 0.85f, 0.85f, 1.0f ) );
				AMiscGame.SetFieldPlayer( goFp, stPlayer, true );

				// 連打できてしまう為、フィールド選手選択機能
				T3BaseButton btn = GameObject.Find( goFp.name + "/btn" ).GetComponent<T3BaseButton>();
				btn._obj = stPlayer;

				//	GMマーク
				if( null != stLMatchPlayer && stLMatchPlayer.bMom ) {
					AMisc.SetVisible( goFp.name + "/Select", true );
				}
			}
		}

	}

	//
	private void	OverlappingDrawTween( params object[] obj )
	{
		OverlappingDraw( (int)obj[0], (Vector3)obj[1], (Vector3)obj[2], (float)obj[3] );
	}

	//--------------------------------------------------------------

	public override void TweenOut( GameObject goParent, bool bDestroy = true ){
		//-------------------

		T3Loading.SetRun( true );

		// Unlike MP2L, the exit tween targets SCENE_MOVE_POS_X rather than a fixed -1300.
		iTween.MoveTo( _goLineup, iTween.Hash( "x", SCENE_MOVE_POS_X, "easeType", iTween.EaseType.easeOutQuart, "time", 0.2f, "oncompletetarget", gameObject, "oncomplete", "OnTweenOutComplete", "oncompleteparams", true ) );

		//	ボタン状態変更
		if( null != MPGame._this ){
			MPGame._this.ButtonSettingIn();
		}
	}

	//	TweenOut完了後関数
	public override void OnTweenOutComplete( bool bDestroy ){
		//-------------------

		T3Loading.SetRun( false );

		//	ボトムメニューをFree状態とする
		if( null != MPGame._this ){
			SMainMenu._this.BottomMenuDown();
		}
		base.OnTweenOutComplete( bDestroy );
	}
}
