/*
 * Cycles the textures in _listTexture on a loading sprite, one frame every 0.1 s, wrapping to the
 * first texture; Awake publishes the instance through the static _this.
 */
using UnityEngine;
using System.Collections.Generic;

public class SyncTime : MonoBehaviour
{
    static public SyncTime _this;

    public exSprite _sprLoading;

    public List<Texture2D> _listTexture = new List<Texture2D>();

    private float _fTime = 0f;
    private int _iIdx = 0;

    void Awake()
    {
        _this = this;
    }

    void Update()
    {
        _fTime += Time.deltaTime;
        // The timer resets to 0 instead of subtracting 0.1, so any overshoot is dropped; the list
        // needs at least one texture before the first swap.
        if (_fTime > 0.1f)
        {
            _fTime = 0;
            AMisc.SetImage(_sprLoading, _listTexture[_iIdx], true);
            ++_iIdx;
            if (_listTexture.Count <= _iIdx)
            {
                _iIdx = 0;
            }
        }
    }
}
