/*
 * Blinks the next-match label by swapping between two images every half second. It uses loaded
 * textures when the sprite has no atlas, and atlas names when it has one.
 */
using UnityEngine;

public class RegularNextMatch : MonoBehaviour 
{
	// Components : Outlet
	public exSprite				_sprNextMatch;

	// Components
	Texture2D		_texNextMatch1;
	Texture2D		_texNextMatch2;
	
	// Get & Set:
	float			_fTimeTick = 0.0f;
	/// <summary>
	/// Names the frame the next tick shows; the flag flips after each tick.
	/// </summary>
	bool			_bNextMatch1 = true;
	
	void Start()
	{
		if(false == _sprNextMatch.useAtlas) {
			_texNextMatch1 = (Texture2D)Resources.Load("Images/Regular/regular_info_nextmatch1");
			_texNextMatch2 = (Texture2D)Resources.Load("Images/Regular/regular_info_nextmatch2");
			_sprNextMatch.renderer.material.mainTexture = _texNextMatch1;
			_sprNextMatch.Commit();			
		}
		else {
			AMisc.SetAtlasImage(_sprNextMatch, "regular_info_nextmatch1");
		}
		_bNextMatch1 = true;
		_fTimeTick = 0.0f;
	}

	void Update()
	{
		_fTimeTick += Time.deltaTime;
		if(0.5f <= _fTimeTick)
		{
			// Subtracting instead of zeroing keeps the leftover time, so the rhythm does not drift
			// with frame rate. Start already shows frame 1 and the first tick shows it again, so
			// frame 1 stays up about a second before frame 2 appears.
			_fTimeTick -= 0.5f;
			if(false == _sprNextMatch.useAtlas) {
				if(_bNextMatch1 == true)
				{
					_sprNextMatch.renderer.material.mainTexture = _texNextMatch1;
				}
				else
				{
					_sprNextMatch.renderer.material.mainTexture = _texNextMatch2;
				}
				_sprNextMatch.Commit();
			}
			else {
				if(_bNextMatch1 == true)
				{
					AMisc.SetAtlasImage(_sprNextMatch, "regular_info_nextmatch1");
				}
				else
				{
					AMisc.SetAtlasImage(_sprNextMatch, "regular_info_nextmatch2");
				}
			}
			_bNextMatch1 = !_bNextMatch1;
		}
	}
}
