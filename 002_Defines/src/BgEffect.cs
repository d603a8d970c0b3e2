/*
 * Holds background effect objects, all hidden at Start; Show activates the one at a given index
 * and Hide deactivates every one.
 */
using System.Collections.Generic;
using UnityEngine;

public class BgEffect : MonoBehaviour
{
    public List<GameObject>     _listEffect;

    // Use this for initialization
    void Start()
    {
        foreach(var obj in _listEffect)
        {
            obj.SetActive(false);
        }
    }

    public void Hide()
    {
        foreach(var obj in _listEffect)
        {
            obj.SetActive(false);
        }
    }

    public void Show(int index)
    {
        if(index < 0)
            return;

        // Other entries are not deactivated, so call Hide first to show exactly one; an index past
        // the end activates nothing.
        for(int i = 0; i < _listEffect.Count; ++i)
        {
            if(i == index)
            {
                _listEffect[i].SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }
}
