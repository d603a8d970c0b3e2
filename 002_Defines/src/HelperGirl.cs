/*
 * Animates a helper character's eyes with a timer-driven state machine. Update adds frame time.
 * While idle, it waits a random 2 or 3 seconds, then picks one of five step routines by chance and
 * stores it in the _Eye delegate. Each time the current delay passes, Update advances _iEyeStep
 * and calls the routine. The routine swaps images and sets the delay before its next step. Its
 * last step clears the images and calls EyeActionInit, which returns to idle with a new random
 * wait.
 */
using UnityEngine;

public class HelperGirl : T3BaseObject 
{
    private delegate void Eye();
    /// <summary>
    /// Only called while _bEyeAction is true, and Update assigns it in the same step that sets that
    /// flag, so it is never called unassigned.
    /// </summary>
    private Eye _Eye;

    private bool    _bEyeAction;
    private float   _fEyeDelay;
    /// <summary>
    /// Time since the last step or since idle began; reset to 0 at each step.
    /// </summary>
    private float   _fEyeTime;
    /// <summary>
    /// Step counter for the routine in _Eye; Update increments it before each call, so the first
    /// call sees 1.
    /// </summary>
    private int     _iEyeStep;

	public override void Start () 
    {
        EyeActionInit();
	}

    private void EyeActionInit()
    {
        _bEyeAction = false;
        // Random.Range with int arguments excludes the maximum, so the idle wait is 2 or 3
        // seconds.
        _fEyeDelay = Random.Range(2, 4);
        _fEyeTime = 0f;
        _iEyeStep = 0;
    }

    private void Update()
    {
        _fEyeTime += Time.deltaTime;

        if (_bEyeAction)
        {
            if (_fEyeTime >= _fEyeDelay)
            {
                _fEyeTime = 0f;
                _iEyeStep++;
                _Eye();
            }
        }
        else
        {
            if (_fEyeTime >= _fEyeDelay)
            {
                _bEyeAction = true;
                // A zero delay makes the first step run on the next frame.
                _fEyeDelay = 0f;
                _fEyeTime = 0f;
                _iEyeStep = 0;

                // The int Range(1, 100) yields 1 to 99, so the chance is 19/99, about 19%, for a
                // wink. Otherwise a fresh roll picks a double blink at the same chance, and a
                // single blink in all remaining cases.
                if (Random.Range(1, 100) < 20)
                {
                    _Eye = EyeWink;
                }
                else if (Random.Range(1, 100) < 20)
                {
                    // Within each blink kind, 69/99 picks the _1 timing variant and the rest the
                    // _2 variant.
                    if (Random.Range(1, 100) < 70)
                    {
                        _Eye = EyeCloseEye2_1;
                    }
                    else
                    {
                        _Eye = EyeCloseEye2_2;
                    }
                }
                else
                {
                    if (Random.Range(1, 100) < 70)
                    {
                        _Eye = EyeCloseEye1_1;
                    }
                    else
                    {
                        _Eye = EyeCloseEye1_2;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Single blink: closed for 0.2 seconds, then the closed-eye image is replaced with the
    /// transparent texture and the state goes back to idle.
    /// </summary>
    private void EyeCloseEye1_1()
    {
        switch (_iEyeStep)
        {
            case 1:
                {
                    AMisc.SetImage("Helper/Girl/CloseEye", "Images/Girl/girl_closeeye");
                    _fEyeDelay = 0.2f;
                    _fEyeTime = 0f;
                    break;
                }
            case 2:
                {
                    AMisc.SetImage("Helper/Girl/CloseEye", AMiscGame._texTrans);
                    EyeActionInit();
                    break;
                }
        }
    }

    /// <summary>
    /// Single blink held longer: closed for 0.4 seconds before reopening.
    /// </summary>
    private void EyeCloseEye1_2()
    {
        switch (_iEyeStep)
        {
            case 1:
                {
                    AMisc.SetImage("Helper/Girl/CloseEye", "Images/Girl/girl_closeeye");
                    _fEyeDelay = 0.4f;
                    _fEyeTime = 0f;
                    break;
                }
            case 2:
                {
                    AMisc.SetImage("Helper/Girl/CloseEye", AMiscGame._texTrans);
                    EyeActionInit();
                    break;
                }
        }
    }

    /// <summary>
    /// Double blink: closed 0.2 s, open 0.1 s, closed 0.3 s, then open and back to idle after four
    /// steps.
    /// </summary>
    private void EyeCloseEye2_1()
    {
        switch (_iEyeStep)
        {
            case 1:
                {
                    AMisc.SetImage("Helper/Girl/CloseEye", "Images/Girl/girl_closeeye");
                    _fEyeDelay = 0.2f;
                    _fEyeTime = 0f;
                    break;
                }
            case 2:
                {
                    AMisc.SetImage("Helper/Girl/CloseEye", AMiscGame._texTrans);
                    _fEyeDelay = 0.1f;
                    _fEyeTime = 0f;
                    break;
                }
            case 3:
                {
                    AMisc.SetImage("Helper/Girl/CloseEye", "Images/Girl/girl_closeeye");
                    _fEyeDelay = 0.3f;
                    _fEyeTime = 0f;
                    break;
                }
            case 4:
                {
                    AMisc.SetImage("Helper/Girl/CloseEye", AMiscGame._texTrans);
                    EyeActionInit();
                    break;
                }
        }
    }

    /// <summary>
    /// Double blink with the pauses reversed: closed 0.3 s, open 0.1 s, closed 0.2 s.
    /// </summary>
    private void EyeCloseEye2_2()
    {
        switch (_iEyeStep)
        {
            case 1:
                {
                    AMisc.SetImage("Helper/Girl/CloseEye", "Images/Girl/girl_closeeye");
                    _fEyeDelay = 0.3f;
                    _fEyeTime = 0f;
                    break;
                }
            case 2:
                {
                    AMisc.SetImage("Helper/Girl/CloseEye", AMiscGame._texTrans);
                    _fEyeDelay = 0.1f;
                    _fEyeTime = 0f;
                    break;
                }
            case 3:
                {
                    AMisc.SetImage("Helper/Girl/CloseEye", "Images/Girl/girl_closeeye");
                    _fEyeDelay = 0.2f;
                    _fEyeTime = 0f;
                    break;
                }
            case 4:
                {
                    AMisc.SetImage("Helper/Girl/CloseEye", AMiscGame._texTrans);
                    EyeActionInit();
                    break;
                }
        }
    }

    /// <summary>
    /// Wink for 0.4 s, a 0.1 s gap, then four heart frames at 0.2 s each on a separate image slot.
    /// Step 7 clears the heart and goes back to idle.
    /// </summary>
    private void EyeWink()
    {
        switch (_iEyeStep)
        {
            case 1:
                {
                    AMisc.SetImage("Helper/Girl/Wink", "Images/Girl/girl_wink");
                    _fEyeDelay = 0.4f;
                    _fEyeTime = 0f;
                    break;
                }
            case 2:
                {
                    AMisc.SetImage("Helper/Girl/Wink", AMiscGame._texTrans);
                    _fEyeDelay = 0.1f;
                    _fEyeTime = 0f;
                    break;
                }
            case 3:
                {
                    AMisc.SetImage("Helper/Girl/Heart", "Images/Girl/girl_heart1");
                    _fEyeDelay = 0.2f;
                    _fEyeTime = 0f;
                    break;
                }
            case 4:
                {
                    AMisc.SetImage("Helper/Girl/Heart", "Images/Girl/girl_heart2");
                    _fEyeDelay = 0.2f;
                    _fEyeTime = 0f;
                    break;
                }
            case 5:
                {
                    AMisc.SetImage("Helper/Girl/Heart", "Images/Girl/girl_heart3");
                    _fEyeDelay = 0.2f;
                    _fEyeTime = 0f;
                    break;
                }
            case 6:
                {
                    AMisc.SetImage("Helper/Girl/Heart", "Images/Girl/girl_heart4");
                    _fEyeDelay = 0.2f;
                    _fEyeTime = 0f;
                    break;
                }
            case 7:
                {
                    AMisc.SetImage("Helper/Girl/Heart", AMiscGame._texTrans);
                    EyeActionInit();
                    break;
                }
        }
    }
}
