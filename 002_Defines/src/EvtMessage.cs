/*
 * Shows a two-line side message: the event text on top and the player's name below. SetVisible
 * picks padding, icon and tween delays from the foul type, and sizes each border to its text width
 * plus padding. It then places the message off the left edge, slides it in, and slides it back
 * out. OnComplete deactivates the object, and calls made while it is active are ignored.
 */
using UnityEngine;

public class EvtMessage : MonoBehaviour
{
	void Start( )
	{
		gameObject.SetActive( false );
	}

	public void SetVisible( MPGame.E_FOUL_TYPE eType, PlayerManager stMPlayer )
	{
		if( gameObject.activeSelf )
		{
			return;
		}

		gameObject.SetActive( true );

		float fAni1 = 0.0f;
		float fAni2 = 0.0f;
		// These defaults hold for any unlisted type: padding 50 and no delay on either
		// tween. OFFSIDE keeps the padding of 50.
		int iWidth = 50;
		bool bIcon = false;
		string szMsg0 = string.Empty;

		// Card and foul types show an icon, play the player's animation, and slide in at once,
		// leaving at 1.6 s. Restart types show no icon and wait 2.0 s before entering, leaving at
		// 3.6 s. Either way the exit starts 1.6 s after the entry.
		switch( eType )
		{
		case MPGame.E_FOUL_TYPE.YELLOW :
			iWidth = 110;
			fAni1 = 0.0f;
			fAni2 = 1.6f;
			bIcon = true;
			szMsg0 = "YELLOW CARD";
			AMisc.SetImage( gameObject.name + "/icon", "Images/Match/msg_yellowcard" );
			AMisc.PlayAni( stMPlayer.goPlayer.gameObject );
			break;
		case MPGame.E_FOUL_TYPE.RED :
			iWidth = 110;
			fAni1 = 0.0f;
			fAni2 = 1.6f;
			bIcon = true;
			szMsg0 = "RED CARD";
			AMisc.SetImage( gameObject.name + "/icon", "Images/Match/msg_redcard" );
			AMisc.PlayAni( stMPlayer.goPlayer.gameObject );
			break;
		case MPGame.E_FOUL_TYPE.FOUL :
			iWidth = 110;
			fAni1 = 0.0f;
			fAni2 = 1.6f;
			bIcon = true;
			szMsg0 = "FOUL";
			AMisc.SetImage( gameObject.name + "/icon", "Images/Match/msg_whistle" );
			AMisc.PlayAni( stMPlayer.goPlayer.gameObject );
			break;
		case MPGame.E_FOUL_TYPE.OFFSIDE :
			// OFFSIDE leaves fAni1 at 0 from the defaults.
			fAni2 = 1.6f;
			bIcon = true;
			szMsg0 = "OFFSIDE";
			AMisc.SetImage( gameObject.name + "/icon", "Images/Match/msg_whistle" );
			AMisc.PlayAni( stMPlayer.goPlayer.gameObject );
			break;
		case MPGame.E_FOUL_TYPE.THROWIN :
		case MPGame.E_FOUL_TYPE.CORNER_KICK :
		case MPGame.E_FOUL_TYPE.FREE_KICK :
		case MPGame.E_FOUL_TYPE.GOAL_KICK :
		case MPGame.E_FOUL_TYPE.PENALTY_KICK :
			iWidth = 110;
			fAni1 = 2.0f;
			fAni2 = 3.6f;
			bIcon = false;
			// The inner switch only picks the label, since every restart type shares the settings
			// above.
			switch( eType )
			{
			case MPGame.E_FOUL_TYPE.THROWIN : szMsg0 = "THROW IN"; break;
			case MPGame.E_FOUL_TYPE.CORNER_KICK : szMsg0 = "CORNER KICK"; break;
			case MPGame.E_FOUL_TYPE.GOAL_KICK : szMsg0 = "GOAL KICK"; break;
			case MPGame.E_FOUL_TYPE.FREE_KICK : szMsg0 = "FREE KICK"; break;
			case MPGame.E_FOUL_TYPE.PENALTY_KICK : szMsg0 = "PENALTY KICK"; break;
			}
			AMisc.SetImage( gameObject.name + "/icon", AMiscGame._texTrans );
			break;
		}

		AMisc.SetVisible( gameObject.name + "/icon", bIcon );

		T3DynamicFont fnt0 = AMisc.SetTextDynamic( gameObject.name + "/t/font", szMsg0 );
		AMisc.SetGaugeForBorder( gameObject.name + "/t", fnt0.GetLineWidth() + iWidth );

		T3DynamicFont fnt1 = AMisc.SetTextDynamic( gameObject.name + "/b/font", stMPlayer.stPlayer.GetPlayerName() );
		AMisc.SetGaugeForBorder( gameObject.name + "/b", fnt1.GetLineWidth() + iWidth );

		// The widest line sets the travel distance. For example, line widths 200 and 150 with
		// padding 110 give 310.
		int iMax = Mathf.Max( fnt0.GetLineWidth(), fnt1.GetLineWidth() ) + iWidth;

		// With iMax 310, the start x is -950, the slide-in target is -950 + 310 + 80 = -560, and
		// the exit returns to -950.
		_vec3Temp.Set( -640 - iMax, -210, -10 );
		gameObject.transform.localPosition = _vec3Temp;
		iTween.MoveTo( gameObject, iTween.Hash( "x", _vec3Temp.x + iMax + 80.0f, "time",0.2f, "delay", fAni1 ) );
		iTween.MoveTo( gameObject, iTween.Hash( "x", _vec3Temp.x, "time",0.2f, "delay", fAni2, "oncompletetarget", gameObject, "oncomplete", "OnComplete" ) );
	}

	void OnComplete( )
	{
		gameObject.SetActive( false );
	}

	/// <summary>
	/// A reused scratch vector that holds the start position across both tweens.
	/// </summary>
	private Vector3 _vec3Temp;

	void Awake( )
	{
	}
}
