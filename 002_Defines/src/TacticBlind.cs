/*
 * Shows a whole-second countdown to a finish time given in Time.realtimeSinceStartup seconds. It
 * stays hidden when more than 30 seconds remain, refreshes about every 0.1 s of real time, shows 0
 * at the end and then deactivates itself.
 */
using UnityEngine;

public class TacticBlind : MonoBehaviour
{    
	public T3DynamicFont _font = null;

    int _iFinishTime;
    int _remainTime;
    bool _bShow = false;
    float _fTick;

    public void Show(float fFinishTime)
    {
        _iFinishTime = (int)fFinishTime;
        // Both times are truncated to whole seconds before subtracting, e.g. finish 105.7 at time
        // 100.4 gives 105 - 100 = 5.
        _remainTime = (int)Mathf.Ceil(_iFinishTime - (int)Time.realtimeSinceStartup);

        if (_remainTime > 30)
        {
            gameObject.SetActive(false);
            return;
        }

        // Show 처음 시작하면 혹시라도 달라질 가능성이 있으니 Remain Time 업데이트.        
        AMisc.SetTextDynamic(_font, _remainTime.ToString());
        _fTick = Time.realtimeSinceStartup;
        _bShow = true;
    }

    void FixedUpdate()
    {
        if (_bShow && (Time.realtimeSinceStartup - _fTick) > 0.1f)
        {
            _fTick = Time.realtimeSinceStartup;
            
            _remainTime = (int)Mathf.Ceil(_iFinishTime - (int)Time.realtimeSinceStartup);
            // At zero or below, "0" is shown and the countdown stops by deactivating the object.
            if (_remainTime > 0)
            {
                AMisc.SetTextDynamic(_font, _remainTime.ToString());
            }
            else
            {
                _remainTime = 0;
                AMisc.SetTextDynamic(_font, _remainTime.ToString());
                _bShow = false;
                this.gameObject.SetActive(false);
            }            
        }
    }
}
