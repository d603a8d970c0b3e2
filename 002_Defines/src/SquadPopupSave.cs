/*
 * Shows the save-result popup, with squad strength before and after each drawn as a number and an
 * arc, plus a bonus amount in red. MoveIn writes the labels, loads the circle textures and starts
 * counting each strength number up with iTween. Each bonus count-up is chained to the completion
 * of its base count, and MoveIn then arms Update. Update grows the four arcs in fixed steps until
 * each reaches its target, then stops. MoveOut only parks the popup at local y 800.
 */
using UnityEngine;

public class SquadPopupSave : PopupScene
{
	public GameObject		_goPopup;
	public GameObject		_goPopup2;
	public T3DynamicFont	_dfontTitle;
	public T3DynamicFont	_dfontDescription;
	public T3DynamicFont	_dfontStrategyAttack;
	public T3DynamicFont	_dfontStrategyDefence;
	public T3DynamicFont	_dfontTeamColor1;
	public T3DynamicFont	_dfontSub1;
	public T3DynamicFont	_dfontSub2;

	public T3CircleMesh		_circleStrengthCirclePrev;
	public T3CircleMesh		_circleStrengthCirclePrevPlus;
	public T3DynamicFont	_dfontStrengthPrev;
	public T3DynamicFont	_dfontStrengthPrevPlus;
	public T3DynamicFont	_dfontStrengthPrevTitle;

	public T3CircleMesh		_circleStrengthCircleNext;
	public T3CircleMesh		_circleStrengthCircleNextPlus;
	public T3DynamicFont	_dfontStrengthNext;
	public T3DynamicFont	_dfontStrengthNextPlus;
	public T3DynamicFont	_dfontStrengthNextTitle;

	public T3DynamicFont	_dfontStrategyTitle;
	public T3DynamicFont	_dfontSubTitle;
	public T3DynamicFont	_dfontTeamColorTitle;
	public T3DynamicFont	_dfontOKFont;

	public GameObject		_goBack;

	/// <summary>
	/// Set by MoveIn and cleared by Update once all four arcs have reached their targets.
	/// </summary>
	bool	_bCircleUpdate	= false;

	/// <summary>
	/// Each Start/End pair holds an arc's current and target strength; Update raises the current
	/// value toward the target.
	/// </summary>
	float	_fScorePrevStart;
	float	_fScorePrevEnd;

	float	_fScoreNextStart;
	float	_fScoreNextEnd;

	/// <summary>
	/// The bonus arcs' targets are base plus bonus, so these arcs sweep past the base arcs by the
	/// bonus amount.
	/// </summary>
	float	_fScorePrevStartPlus;
	float	_fScorePrevEndPlus;

	float	_fScoreNextStartPlus;
	float	_fScoreNextEndPlus;

	float	_fTimeTick;
	
	/// <summary>
	/// Strength added to every arc per 0.01 second step, so a strength of 500 takes 50 steps, about
	/// half a second.
	/// </summary>
	float	_fCirclePlus		= 10;
	/// <summary>
	/// Strength per second for the number count-up, so a score of 600 counts for 2 seconds.
	/// </summary>
	float	_fStrengthSpeed	= 300;

	public void	MoveIn(Defines.E_LINEUP eLineUp, string strTitle, string strDescrition, float fScorePrev, float fScoreNext, float fScorePrevPlus, float fScoreNextPlus, string strStrategyAttack, string strStrategyDefence, string strTeamColor1, bool bSub1, bool bSub2)
	{
		_goPopup2.SetActive(true);
		_goBack.SetActive(true);

		AMiscGame.SetGameText(_dfontStrengthPrevTitle, 484);
		AMiscGame.SetGameText(_dfontStrengthNextTitle, 484);
		AMiscGame.SetGameText(_dfontStrategyTitle, 408);
		AMiscGame.SetGameText(_dfontSubTitle, 410);
		AMiscGame.SetGameText(_dfontTeamColorTitle, 414);
		AMiscGame.SetGameText(_dfontOKFont, 572);

		Texture2D	texture2D	= (Texture2D)Resources.Load("Images/Squad/squad_popup_score_circle_p");
		_circleStrengthCirclePrevPlus.SetImage(texture2D);
		_circleStrengthCircleNextPlus.SetImage(texture2D);

		_goPopup.transform.localPosition	= new Vector3(_goPopup.transform.localPosition.x, 30, _goPopup.transform.localPosition.z);

		AMisc.SetTextDynamic(_dfontTitle, strTitle, Color.white);
		AMisc.SetTextDynamic(_dfontDescription, strDescrition, Color.red);

		Color	clrSub	= new Color(0.13f, 0.21f, 0.46f);
		AMisc.SetTextDynamic(_dfontStrategyAttack, strStrategyAttack, clrSub);
		AMisc.SetTextDynamic(_dfontStrategyDefence, strStrategyDefence, clrSub);
		
		// An empty team color string leaves the label's current text unchanged.
		if (strTeamColor1.CompareTo(string.Empty) != 0)
			AMisc.SetTextDynamic(_dfontTeamColor1, strTeamColor1, clrSub);

		// False shows text 2 from SSQUAD_POPUPSAVE and true shows text 3, decided separately for
		// each sub label.
		if (bSub1 == false)
			AMisc.SetTextDynamic(_dfontSub1, StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPSAVE", 2)), clrSub);
		else
			AMisc.SetTextDynamic(_dfontSub1, StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPSAVE", 3)), clrSub);

		if (bSub2 == false)
			AMisc.SetTextDynamic(_dfontSub2, StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPSAVE", 2)), clrSub);
		else
			AMisc.SetTextDynamic(_dfontSub2, StringData.GetStringFromGameText(T3Lua.GetString("SSQUAD_POPUPSAVE", 3)), clrSub);

		// Both branches set the same colors and bonus textures. Only the base circle texture
		// differs: the first lineup uses the _l image and all others use the _f image.
		if (eLineUp == Defines.E_LINEUP.FIRST)
		{
			Texture2D	texturePrev	= (Texture2D)Resources.Load("Images/Squad/squad_popup_score_circle_l");

			_circleStrengthCirclePrev.SetImage(texturePrev);
			_circleStrengthCircleNext.SetImage(texturePrev);
			_circleStrengthCirclePrevPlus.SetImage(texture2D);
			_circleStrengthCircleNextPlus.SetImage(texture2D);

			_dfontStrengthPrev._Color		= new Color(1, 1, 1);
			_dfontStrengthNext._Color		= new Color(1, 1, 1);
			_dfontStrengthPrevPlus._Color	= new Color(1, 0, 0);
			_dfontStrengthNextPlus._Color	= new Color(1, 0, 0);
		}
		else
		{
			Texture2D	texture	= (Texture2D)Resources.Load("Images/Squad/squad_popup_score_circle_f");

			_circleStrengthCirclePrev.SetImage(texture);
			_circleStrengthCircleNext.SetImage(texture);
			_circleStrengthCirclePrevPlus.SetImage(texture2D);
			_circleStrengthCircleNextPlus.SetImage(texture2D);

			_dfontStrengthPrev._Color		= new Color(1, 1, 1);
			_dfontStrengthNext._Color		= new Color(1, 1, 1);
			_dfontStrengthPrevPlus._Color	= new Color(1, 0, 0);
			_dfontStrengthNextPlus._Color	= new Color(1, 0, 0);
		}

		AMisc.SetTextDynamic(_dfontStrengthPrevPlus, "+0");
		// iTween passes fScorePrevPlus to StrengthPrevPlus on completion, so the bonus counts up
		// only after the base number has finished.
		iTween.DNumberTo(_dfontStrengthPrev.gameObject, iTween.Hash("value", fScorePrev, "time", fScorePrev / _fStrengthSpeed, "oncompletetarget", this.gameObject, "oncomplete", "StrengthPrevPlus", "oncompleteparams", fScorePrevPlus));
		_circleStrengthCirclePrev.Create(36, 57, 360);
		_circleStrengthCirclePrevPlus.Create(36, 57, 360);

		AMisc.SetTextDynamic(_dfontStrengthNextPlus, "+0");
		iTween.DNumberTo(_dfontStrengthNext.gameObject, iTween.Hash("value", fScoreNext, "time", fScoreNext / _fStrengthSpeed, "oncompletetarget", this.gameObject, "oncomplete", "StrengthNextPlus", "oncompleteparams", fScoreNextPlus));
		_circleStrengthCircleNext.Create(36, 57, 360);
		_circleStrengthCircleNextPlus.Create(36, 57, 360);

		// Restarts every arc from 0, even if a previous animation is still running.
		_bCircleUpdate			= true;

		_fScorePrevStart		= 0;
		_fScorePrevEnd			= fScorePrev;

		_fScoreNextStart		= 0;
		_fScoreNextEnd			= fScoreNext;

		_fScorePrevStartPlus	= 0;
		_fScorePrevEndPlus		= (fScorePrev + fScorePrevPlus);

		_fScoreNextStartPlus	= 0;
		_fScoreNextEndPlus		= (fScoreNext + fScoreNextPlus);
	}

	void	StrengthPrevPlus(float fScore)
	{
		// The bonus counts at 40 per second with a leading plus sign, so a bonus of 20 takes half
		// a second.
		iTween.DNumberTo(_dfontStrengthPrevPlus.gameObject, iTween.Hash("value", fScore, "head", "+", "time", fScore / 40));
	}

	void	StrengthNextPlus(float fScore)
	{
		iTween.DNumberTo(_dfontStrengthNextPlus.gameObject, iTween.Hash("value", fScore, "head", "+", "time", fScore / 40));
	}

	/// <summary>
	/// Moves the popup straight to its parked position with no tween; _goPopup2 and _goBack stay
	/// active.
	/// </summary>
	public void	MoveOut()
	{
		MoveOutTweenEnd();
	}

	public void	MoveOutTweenEnd()
	{
		_goPopup.transform.localPosition	= new Vector3(_goPopup.transform.localPosition.x, 800, _goPopup.transform.localPosition.z);
	}

	public override void Update ()
	{
		if (_bCircleUpdate == true)
		{
			// Advances at most one 0.01 second step per frame, and leftover time carries over in
			// _fTimeTick. At low frame rates the arcs therefore grow slower than 10 strength per
			// 0.01 seconds.
			_fTimeTick	+= Time.deltaTime;

			if (0.01f <= _fTimeTick)
			{
				_fTimeTick	-= 0.01f;

				_fScorePrevStart	+= _fCirclePlus;
				if (_fScorePrevEnd < _fScorePrevStart)
					_fScorePrevStart	= _fScorePrevEnd;

				// The arc angle is the strength's share of SharedData.fStrengthMax; with a maximum
				// of 1000, a strength of 250 gives 90 degrees.
				float	fAnglePrev	= 360.0f * (_fScorePrevStart / SharedData.fStrengthMax);
				_circleStrengthCirclePrev.SetAngle(fAnglePrev);
				// Resetting the rotation first keeps the turn equal to the current angle, so it
				// does not add to the previous step's rotation.
				_circleStrengthCirclePrev.transform.localRotation	= Quaternion.Euler(Vector3.zero);
				_circleStrengthCirclePrev.transform.Rotate(0, 0, fAnglePrev);

				_fScoreNextStart	+= _fCirclePlus;
				if (_fScoreNextEnd < _fScoreNextStart)
					_fScoreNextStart	= _fScoreNextEnd;

				float	fAngleNext	= 360.0f * (_fScoreNextStart / SharedData.fStrengthMax);
				_circleStrengthCircleNext.SetAngle(fAngleNext);
				_circleStrengthCircleNext.transform.localRotation	= Quaternion.Euler(Vector3.zero);
				_circleStrengthCircleNext.transform.Rotate(0, 0, fAngleNext);

				_fScorePrevStartPlus	+= _fCirclePlus;
				if (_fScorePrevEndPlus < _fScorePrevStartPlus)
					_fScorePrevStartPlus	= _fScorePrevEndPlus;

				float	fAnglePrevPlus	= 360.0f * (_fScorePrevStartPlus / SharedData.fStrengthMax);
				_circleStrengthCirclePrevPlus.SetAngle(fAnglePrevPlus);
				_circleStrengthCirclePrevPlus.transform.localRotation	= Quaternion.Euler(Vector3.zero);
				_circleStrengthCirclePrevPlus.transform.Rotate(0, 0, fAnglePrevPlus);

				_fScoreNextStartPlus	+= _fCirclePlus;
				if (_fScoreNextEndPlus < _fScoreNextStartPlus)
					_fScoreNextStartPlus	= _fScoreNextEndPlus;

				float	fAngleNextPlus	= 360.0f * (_fScoreNextStartPlus / SharedData.fStrengthMax);
				_circleStrengthCircleNextPlus.SetAngle(fAngleNextPlus);
				_circleStrengthCircleNextPlus.transform.localRotation	= Quaternion.Euler(Vector3.zero);
				_circleStrengthCircleNextPlus.transform.Rotate(0, 0, fAngleNextPlus);

				// Stops only when all four arcs have been clamped to their targets.
				if (_fScorePrevEnd <= _fScorePrevStart && _fScoreNextEnd <= _fScoreNextStart && _fScorePrevEndPlus <= _fScorePrevStartPlus && _fScoreNextEndPlus <= _fScoreNextStartPlus)
					_bCircleUpdate	= false;
			}
		}
	}
}
