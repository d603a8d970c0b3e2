/*
 * Fills in missing atlas textures on the sprites under this object, once, in Awake. It removes
 * itself if the manager is inactive and does nothing if the atlases are not ready yet. Otherwise
 * each atlas-backed exSprite and exSpriteBorder, inactive ones included, gets the named atlas when
 * its material has no main texture.
 */
using UnityEngine;


public class AutoAtlasResetter : MonoBehaviour
{
	private Transform trans_Root;

	[HideInInspector]
	public bool b_OnceActivate;

	void Awake ()
	{
		b_OnceActivate = false;

		AutoResetting();
	}

	void AutoResetting()
	{
		if ( !MonoSingleton<AtlasTextureManager>.Instance.b_Activate )
		{
			Destroy( this );
			return ;
		}

		// Awake is the only caller, so an early return here is never retried and b_OnceActivate
		// stays false.
		if ( !MonoSingleton<AtlasTextureManager>.Instance.b_isReadyToLoad )
			return;



		trans_Root = transform;


		exSprite[] allexSprites = trans_Root.GetComponentsInChildren<exSprite>(true);
		
		foreach( exSprite spr in allexSprites )
		{
			CheckAndResettingAtlasTexture( spr );
		}


		exSpriteBorder[] allexSpriteBorders = trans_Root.GetComponentsInChildren<exSpriteBorder>(true);

		foreach( exSpriteBorder sprB in allexSpriteBorders )
		{
			CheckAndResettingAtlasTexture_InSpriteBorder( sprB );
		}

		b_OnceActivate = true;
	}

	void CheckAndResettingAtlasTexture( exSprite spr )
	{
		if ( spr.useAtlas )
			CheckAtlas( spr.renderer.material, spr.atlas.name );
	}

	void CheckAndResettingAtlasTexture_InSpriteBorder( exSpriteBorder sprB )
	{
		if ( sprB.useAtlas )
			CheckAtlas( sprB.renderer.material, sprB.atlas.name );
	}
	
	void CheckAtlas( Material mtr, string AtlasName )
	{
		if ( mtr == null)
			return;

		Texture2D texture2D = (Texture2D)mtr.mainTexture;

		// A texture that is already set is kept, and only empty slots are filled.
		if ( texture2D != null )
			return ;
		
		Texture2D Atlas = MonoSingleton<AtlasTextureManager>.Instance.GetAtlas( AtlasName );

		if ( Atlas != null )
			mtr.mainTexture = Atlas;
	}
}
