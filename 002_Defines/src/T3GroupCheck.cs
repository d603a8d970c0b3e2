/*
 * Keeps at most one button checked, like a radio group: SetCheck unchecks the current button
 * before checking the new one, and Start checks any preset button.
 */
using UnityEngine;
using System.Collections.Generic;
using Debug = Debugger;

public class T3GroupCheck : MonoBehaviour
{

    public T3BaseButton _btnChecked = null;
    public List<T3BaseButton> _list = new List<T3BaseButton>();

    // Use this for initialization
    void Start()
    {
        if(null != _btnChecked)
        {
            _btnChecked.SetChecked(true);
        }
    }
	
    public void Add(T3BaseButton btn)
    {
        _list.Add(btn);
    }

    public void Remove(T3BaseButton btn)
    {
        _list.Remove(btn);
    }

    public bool IsSame(T3BaseButton btn)
    {
        if(_btnChecked == btn)
        {
            return true;
        }
        return false;
    }

    public void SetCheck(T3BaseButton btn)
    {
        if (null != _btnChecked)
        {
            // Choosing the already-checked button returns early, so it stays checked instead of
            // being turned off.
            if (btn == _btnChecked) return;            
            _btnChecked.SetChecked(false);
            _btnChecked = null;
        }

        // A null argument clears the selection, leaving no button checked.
        if (null == btn) return;

        _btnChecked = btn;
        _btnChecked.SetChecked(true);
    }
}
