/*
 * Shows a foul banner for one player and hides itself when done. The object deactivates in Start,
 * and SetVisible fills in the background for the player's side, the emblem, the player photo, the
 * name and the foul label. The banner then slides up and back down, and OnComplete deactivates it.
 * While it is active, further SetVisible calls are ignored.
 */
using UnityEngine;

public class EvtFoul : MonoBehaviour
{
	public exSprite _sprBg;
	public exSprite _sprEmblem;
	public exSprite _sprPlayer;
	
	public T3DynamicFont _fontPlayer;
	public T3DynamicFont _fontFoul;

	void Start( )
	{
		gameObject.SetActive( false );
	}

	public void SetVisible( MPGame.E_FOUL_TYPE eType, PlayerManager stMPlayer, int iEmblem, bool bHome )
	{
		// Calls that arrive while the banner is still showing are dropped, not queued.
		if( gameObject.activeSelf )
		{
			return;
		}

		gameObject.SetActive( true );

		string szPath = string.Empty;
		if( bHome )
		{
			szPath = "Images/Match/foul_blue";
		}
		else
		{
			szPath = "Images/Match/foul_red";
		}
		AMisc.SetImage( _sprBg, szPath, false );

		AMisc.SetImageByWeb( _sprEmblem.gameObject, "emb" + iEmblem, "emblem" );
		AMisc.SetPhotoByWeb( _sprPlayer.gameObject, MakeString( "rs", stMPlayer.stPlayer.iResID.ToString( ) ) );

		AMisc.SetTextDynamic( _fontPlayer, stMPlayer.stPlayer.GetPlayerName( ) );

		switch( eType )
		{
		case MPGame.E_FOUL_TYPE.YELLOW : AMisc.SetTextDynamic( _fontFoul, "YELLOW CARD", Color.yellow ); break;
		case MPGame.E_FOUL_TYPE.RED : AMisc.SetTextDynamic( _fontFoul, "RED CARD", Color.red ); break;
		case MPGame.E_FOUL_TYPE.FOUL :
		// FOUL and OFFSIDE share the green "FOUL" label. Any other type leaves _fontFoul with
		// whatever it showed last time.
		case MPGame.E_FOUL_TYPE.OFFSIDE : AMisc.SetTextDynamic( _fontFoul, "FOUL", Color.green ); break;
		}

		gameObject.transform.localPosition = new Vector3( gameObject.transform.localPosition.x, -400.0f, gameObject.transform.localPosition.z );
		iTween.MoveTo( gameObject, iTween.Hash( "y", -200 ,"time", 0.3f ) );
		// The 1.5 s delay counts from the call, so after the 0.3 s rise the banner rests about 1.2
		// s before sliding down. OnComplete then deactivates it, which reopens the guard above.
		iTween.MoveTo( gameObject, iTween.Hash( "y", -400, "time", 0.3f, "delay", 1.5f, "oncompletetarget", gameObject, "oncomplete", "OnComplete" ) );
	}

	void OnComplete( )
	{
		gameObject.SetActive( false );
	}

	/// <summary>
	/// The builder is static and shared by every instance. MakeString clears it and joins the parts
	/// in order, so ("rs", "12") gives "rs12".
	/// </summary>
	static System.Text.StringBuilder _sb = new System.Text.StringBuilder( );
	string MakeString( params string[] str )
	{
		_sb.Remove( 0, _sb.Length );
		for( int i = 0; i < str.Length; i++ )
		{
			_sb.Append( str[i] );
		}
		return _sb.ToString( );
	}

	void Awake( )
	{
	}
}
