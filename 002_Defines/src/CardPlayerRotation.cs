/*
 * Shows one player on a three-faced card (front, rear and stat) that turns about its local Y axis
 * a third of a turn at a time with iTween. The SetPlayer overloads fill all three faces, then
 * leave active only the face that is current. A rotation call picks the target face, starts a
 * RotateBy tween and sets _bCardTween; that flag blocks further rotations and TweenY until
 * RoationTweenEnd snaps the angle to 0, 120 or 240 degrees and clears it. Delayed Invoke calls
 * hide the outgoing face and turn the stat graph on partway through the turn. An optional bottom
 * button is moved to a per-face Y after each rotation.
 */
using SpotGamer;
using UnityEngine;

using System.Collections.Generic;


public class CardPlayerRotation : MonoBehaviour
{
	/// <summary>
	/// Length in seconds of every face rotation. The 0.1 s Invoke delays below fall at the midpoint
	/// of this 0.2 s turn.
	/// </summary>
	private float fRotationTime = 0.2f;

	public GameObject _goCard = null;
	public GameObject _goCardFront = null;
	public GameObject _goCardRear = null;
	public GameObject _goCardStat = null;
	public CardPlayerStat _scrCardPlayerStat = null;

	/// <summary>
	/// Survives SetPlayer calls, so a new player appears on whichever face was last shown. Only
	/// Init puts it back to FRONT.
	/// </summary>
	private Defines.E_CARD_ROTATION _eCardRotation = Defines.E_CARD_ROTATION.FRONT;
	private Defines.STPlayer _stPlayer;

	/// <summary>
	/// True from the start of a rotation tween until RoationTweenEnd runs. While it is set,
	/// Rotation and TweenY do nothing.
	/// </summary>
	private bool _bCardTween = false;

	/// <summary>
	/// Filled in by the public SetBottonButtonY. While it is null, rotations leave the button
	/// alone.
	/// </summary>
	private GameObject _goBottomButton = null;
	private float _fFrontY = 0.0f;
	private float _fRearY = 0.0f;
	private float _fStatY = 0.0f;

	void Start()
	{
		// The graph starts hidden. RotationStat shows it only after its delay.
		_scrCardPlayerStat.SetGraph(false);
	}
	 
	/// <summary>
	/// Variant that fills the front and rear through the trade-card setters. The stat face gets the
	/// lineup.
	/// </summary>
	public void SetPlayer(Defines.STPlayer stPlayer, string strGameObjectName, bool bDrawLineUp, Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dicEffect, T3CircleMesh circle, Defines.E_LINEUP eLineup)
	{
		_stPlayer = stPlayer;
		_bCardTween = false;

		// All three faces are switched on while they are filled. The switch below then leaves only
		// the current face visible.
		_goCardFront.SetActive(true);
		_goCardRear.SetActive(true);
		_goCardStat.SetActive(true);

		AMiscGame.SetTradeCardFront(string.Format("{0}/PlayerFront", strGameObjectName), _stPlayer, false);
		AMiscGame.SetTradeCardRear(string.Format("{0}/PlayerRear", strGameObjectName), _stPlayer);
		_scrCardPlayerStat.SetPlayerStat(_stPlayer, eLineup);

		switch (_eCardRotation)
		{
		case Defines.E_CARD_ROTATION.FRONT:
			{
				_goCardFront.SetActive(true);
				_goCardRear.SetActive(false);
				_goCardStat.SetActive(false);
			}
			break;
		case Defines.E_CARD_ROTATION.REAR:
			{
				_goCardFront.SetActive(false);
				_goCardRear.SetActive(true);
				_goCardStat.SetActive(false);
			}
			break;
		case Defines.E_CARD_ROTATION.STAT:
			{
				_goCardFront.SetActive(false);
				_goCardRear.SetActive(false);
				_goCardStat.SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// Default overload. The buff-season flag reaches both the front face and the stat face.
	/// </summary>
	public void SetPlayer(Defines.STPlayer stPlayer, string strGameObjectName, bool bBuffSeasonCheck = false, bool bDrawLineUp = false, Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dicEffect = null, Defines.E_LINEUP eLineup = Defines.E_LINEUP.NONE)
	{
		_stPlayer = stPlayer;
		_bCardTween = false;

		_goCardFront.SetActive(true);
		_goCardRear.SetActive(true);
		_goCardStat.SetActive(true);

		AMiscGame.SetCardFront(string.Format("{0}/PlayerFront", strGameObjectName), _stPlayer, bBuffSeasonCheck, bDrawLineUp, dicEffect);
		AMiscGame.SetCardRear(string.Format("{0}/PlayerRear", strGameObjectName), _stPlayer, false);
		_scrCardPlayerStat.SetPlayerStat(_stPlayer, eLineup, bBuffSeasonCheck);

		switch (_eCardRotation)
		{
		case Defines.E_CARD_ROTATION.FRONT:
			{
				_goCardFront.SetActive(true);
				_goCardRear.SetActive(false);
				_goCardStat.SetActive(false);
			}
			break;
		case Defines.E_CARD_ROTATION.REAR:
			{
				_goCardFront.SetActive(false);
				_goCardRear.SetActive(true);
				_goCardStat.SetActive(false);
			}
			break;
		case Defines.E_CARD_ROTATION.STAT:
			{
				_goCardFront.SetActive(false);
				_goCardRear.SetActive(false);
				_goCardStat.SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// Same as the previous overload, except that the stat face gets a team colour value instead of
	/// a lineup.
	/// </summary>
	public void SetPlayer(Defines.STPlayer stPlayer, string strGameObjectName, bool bBuffSeasonCheck, bool bDrawLineUp, Dictionary<Defines.E_PLAYER_AB_TYPE_CATEGORY, int> dicEffect, int iTeamColor1)
	{
		_stPlayer = stPlayer;
		_bCardTween = false;

		_goCardFront.SetActive(true);
		_goCardRear.SetActive(true);
		_goCardStat.SetActive(true);

		AMiscGame.SetCardFront(string.Format("{0}/PlayerFront", strGameObjectName), _stPlayer, bBuffSeasonCheck, bDrawLineUp, dicEffect);
		AMiscGame.SetCardRear(string.Format("{0}/PlayerRear", strGameObjectName), _stPlayer, false);
		_scrCardPlayerStat.SetPlayerStat(_stPlayer, iTeamColor1, bBuffSeasonCheck);

		switch (_eCardRotation)
		{
		case Defines.E_CARD_ROTATION.FRONT:
			{
				_goCardFront.SetActive(true);
				_goCardRear.SetActive(false);
				_goCardStat.SetActive(false);
			}
			break;
		case Defines.E_CARD_ROTATION.REAR:
			{
				_goCardFront.SetActive(false);
				_goCardRear.SetActive(true);
				_goCardStat.SetActive(false);
			}
			break;
		case Defines.E_CARD_ROTATION.STAT:
			{
				_goCardFront.SetActive(false);
				_goCardRear.SetActive(false);
				_goCardStat.SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// Stops any running tween and clears the lock here. A stopped tween never reaches its
	/// oncomplete, so without this _bCardTween would stay true and block every later rotation.
	/// </summary>
	public void Init()
	{
		iTween.Stop(_goCard);

		_goCard.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);

		_eCardRotation = Defines.E_CARD_ROTATION.FRONT;
		_goCardFront.SetActive(true);
		_goCardRear.SetActive(false);
		_goCardStat.SetActive(false);

		_bCardTween = false;
	}

	/// <summary>
	/// Moves the card at once. Unlike TweenY, it ignores the rotation lock.
	/// </summary>
	public void MoveY(float fY)
	{
		_goCard.transform.localPosition = new Vector3(_goCard.transform.localPosition.x, fY, _goCard.transform.localPosition.z);
	}

	/// <summary>
	/// Ignored while a rotation is running. Otherwise it eases the local Y over 0.2 s after fDelay.
	/// </summary>
	public void TweenY(float fY, float fDelay)
	{
		if (!_bCardTween)
		{
			iTween.MoveTo(_goCard, iTween.Hash("y", fY, "islocal", true, "easeType", iTween.EaseType.easeOutQuart, "delay", fDelay, "time", 0.2f));
		}
	}

	/// <summary>
	/// Turning right cycles FRONT, REAR, STAT and back to FRONT; turning left runs the reverse
	/// order. Each Rotation* method sets _eCardRotation immediately, so the button moves to the
	/// target face's Y as the turn begins.
	/// </summary>
	public void Rotation(bool bIsRight = true)
	{
		if (!_bCardTween)
		{
			if (bIsRight)
			{
				switch (_eCardRotation)
				{
				case Defines.E_CARD_ROTATION.FRONT:
					{
						RotationRear();
					}
					break;
				case Defines.E_CARD_ROTATION.REAR:
					{
						RotationStat();
					}
					break;
				case Defines.E_CARD_ROTATION.STAT:
					{
						RotationFront();
					}
					break;
				}
			}
			else
			{
				switch (_eCardRotation)
				{
				case Defines.E_CARD_ROTATION.FRONT:
					{
						RotationStat();
					}
					break;
				case Defines.E_CARD_ROTATION.REAR:
					{
						RotationFront();
					}
					break;
				case Defines.E_CARD_ROTATION.STAT:
					{
						RotationRear();
					}
					break;
				}
			}

			SetBottonButtonY();
		}
	}

	/// <summary>
	/// Jumps straight to a face and does nothing if it is already current. For example, FRONT to
	/// STAT takes RotationStat's else branch: a -0.33 turn that ends snapped to 240°, the same
	/// angle as -120°.
	/// </summary>
	public void Rotation(Defines.E_CARD_ROTATION eCardRotation)
	{
		if (!_bCardTween && _eCardRotation != eCardRotation)
		{
			switch (eCardRotation)
			{
			case Defines.E_CARD_ROTATION.FRONT:
				{
					RotationFront();
				}
				break;
			case Defines.E_CARD_ROTATION.REAR:
				{
					RotationRear();
				}
				break;
			case Defines.E_CARD_ROTATION.STAT:
				{
					RotationStat();
				}
				break;
			}

			SetBottonButtonY();
		}
	}

	/// <summary>
	/// From STAT the card turns +0.33 (240° to 360°, i.e. 0°). From REAR it turns -0.33 (120° to
	/// 0°).
	/// </summary>
	private void RotationFront()
	{
		if (_eCardRotation != Defines.E_CARD_ROTATION.FRONT)
		{
			if (_eCardRotation == Defines.E_CARD_ROTATION.STAT)
			{
				_goCardRear.SetActive(false);
				_goCardStat.SetActive(true);

				// The outgoing stat face stays visible for the first half of the turn and is then
				// hidden.
				Invoke("CardStatFalse", 0.1f);

				// iTween RotateBy multiplies the amount by 360, so 0.33 gives 118.8°.
				// RoationTweenEnd corrects the leftover 1.2°.
				iTween.RotateBy(_goCard, iTween.Hash("y", 0.33f
													 , "islocal", true
													 , "easeType", iTween.EaseType.easeOutQuart
													 , "time", fRotationTime
													 , "oncompletetarget", this.gameObject
													 , "oncomplete", "RoationTweenEnd"));
			}
			else
			{
				_goCardRear.SetActive(true);

				Invoke("CardRearFalse", 0.1f);

				_goCardStat.SetActive(false);

				iTween.RotateBy(_goCard, iTween.Hash("y", -0.33f
													 , "islocal", true
													 , "easeType", iTween.EaseType.easeOutQuart
													 , "time", fRotationTime
													 , "oncompletetarget", this.gameObject
													 , "oncomplete", "RoationTweenEnd"));
			}

			_goCardFront.SetActive(true);

			_eCardRotation = Defines.E_CARD_ROTATION.FRONT;

			// Locks out further rotations until the oncomplete callback fires.
			_bCardTween = true;
		}
	}

	/// <summary>
	/// From FRONT the card turns +0.33 (0° to 120°). From STAT it turns -0.33 (240° to 120°).
	/// </summary>
	private void RotationRear()
	{
		if (_eCardRotation != Defines.E_CARD_ROTATION.REAR)
		{
			if (_eCardRotation == Defines.E_CARD_ROTATION.FRONT)
			{
				_goCardFront.SetActive(true);
				_goCardStat.SetActive(false);

				iTween.RotateBy(_goCard, iTween.Hash("y", 0.33f
													 , "islocal", true
													 , "easeType", iTween.EaseType.easeOutQuart
													 , "time", fRotationTime
													 , "oncompletetarget", this.gameObject
													 , "oncomplete", "RoationTweenEnd"));
			}
			else
			{
				_goCardFront.SetActive(false);
				_goCardStat.SetActive(true);

				// Hides the stat face halfway through the turn, as in RotationFront.
				Invoke("CardStatFalse", 0.1f);

				iTween.RotateBy(_goCard, iTween.Hash("y", -0.33f
													 , "islocal", true
													 , "easeType", iTween.EaseType.easeOutQuart
													 , "time", fRotationTime
													 , "oncompletetarget", this.gameObject
													 , "oncomplete", "RoationTweenEnd"));
			}

			_goCardRear.SetActive(true);

			_eCardRotation = Defines.E_CARD_ROTATION.REAR;

			_bCardTween = true;
		}
	}
	/// <summary>
	/// From REAR the card turns +0.33 (120° to 240°). From FRONT it turns -0.33 (0° to -120°, which
	/// equals 240°).
	/// </summary>
	private void RotationStat()
	{
		if (_eCardRotation != Defines.E_CARD_ROTATION.STAT)
		{
			if (_eCardRotation == Defines.E_CARD_ROTATION.REAR)
			{
				_goCardFront.SetActive(false);
				_goCardRear.SetActive(true);

				Invoke("CardRearFalse", 0.1f);

				iTween.RotateBy(_goCard, iTween.Hash("y", 0.33f
													 , "islocal", true
													 , "easeType", iTween.EaseType.easeOutQuart
													 , "time", fRotationTime
													 , "oncompletetarget", this.gameObject
													 , "oncomplete", "RoationTweenEnd"));
			}
			else
			{
				_goCardFront.SetActive(true);
				_goCardRear.SetActive(false);

				iTween.RotateBy(_goCard, iTween.Hash("y", -0.33f
													 , "islocal", true
													 , "easeType", iTween.EaseType.easeOutQuart
													 , "time", fRotationTime
													 , "oncompletetarget", this.gameObject
													 , "oncomplete", "RoationTweenEnd"));
			}

			_goCardStat.SetActive(true);

			// Hides the graph for the start of the turn. CardStatTrue turns it back on 0.1 s
			// later.
			_scrCardPlayerStat.SetGraph(false);
			Invoke("CardStatTrue", 0.1f);

			_eCardRotation = Defines.E_CARD_ROTATION.STAT;

			_bCardTween = true;
		}
	}

	/// <summary>
	/// iTween calls this by the name given in "oncomplete" on this GameObject, so the string must
	/// match the method name. It snaps to the exact angle of the current face and releases the
	/// lock.
	/// </summary>
	private void RoationTweenEnd()
	{
		switch (_eCardRotation)
		{
		case Defines.E_CARD_ROTATION.FRONT:
			{
				_goCard.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
			}
			break;
		case Defines.E_CARD_ROTATION.REAR:
			{
				_goCard.transform.localRotation = Quaternion.Euler(0.0f, 120.0f, 0.0f);
			}
			break;
		case Defines.E_CARD_ROTATION.STAT:
			{
				_goCard.transform.localRotation = Quaternion.Euler(0.0f, 240.0f, 0.0f);
			}
			break;
		}

		_bCardTween = false;
	}


	/// <summary>
	/// Invoke targets these methods by name string, so renaming one silently breaks its delayed
	/// call.
	/// </summary>
	private void CardRearFalse()
	{
		_goCardRear.SetActive(false);
	}

	private void CardStatFalse()
	{
		_goCardStat.SetActive(false);
	}

	private void CardStatTrue()
	{
		_scrCardPlayerStat.SetGraph(true);
	}

	/// <summary>
	/// Only stores the button and its three Y values. The button moves on the next successful
	/// rotation.
	/// </summary>
	public void SetBottonButtonY(GameObject goBottomButton, float fFrontY, float fRearY, float fStatY)
	{
		_goBottomButton = goBottomButton;
		_fFrontY = fFrontY;
		_fRearY = fRearY;
		_fStatY = fStatY;
	}

	/// <summary>
	/// Sets the world-space Y, not the local Y. It keeps the button's current X and Z.
	/// </summary>
	private void SetBottonButtonY()
	{
		if (null != _goBottomButton)
		{
			switch (_eCardRotation)
			{
			case Defines.E_CARD_ROTATION.FRONT:
				{
					_goBottomButton.transform.position = new Vector3(_goBottomButton.transform.position.x, _fFrontY, _goBottomButton.transform.position.z);
				}
				break;
			case Defines.E_CARD_ROTATION.REAR:
				{
					_goBottomButton.transform.position = new Vector3(_goBottomButton.transform.position.x, _fRearY, _goBottomButton.transform.position.z);
				}
				break;
			case Defines.E_CARD_ROTATION.STAT:
				{
					_goBottomButton.transform.position = new Vector3(_goBottomButton.transform.position.x, _fStatY, _goBottomButton.transform.position.z);
				}
				break;
			}
		}
	}
}
