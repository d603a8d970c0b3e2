/*
 * Keeps atlas textures by name in a singleton that survives scene loads. AddAtlas stores or
 * replaces an entry, and GetAtlas logs and returns null for an unknown name. EndAtalsLoad sets the
 * ready flag that AutoAtlasResetter checks, then frees the bundle downloads held in SharedData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class AtlasTextureManager : MonoSingleton<AtlasTextureManager>
{
	[HideInInspector]
	public bool b_isReadyToLoad;

	public bool b_Activate = false;

	public Dictionary<string,Texture2D> dic_AtlasTexture2D = new Dictionary<string, Texture2D>();

	public List<Texture2D> list_LoadedTexture2D_ForView = new List<Texture2D>();

	

	void Awake()
	{
		DontDestroyOnLoad( this );
	}

	public void AddAtlas(string AtlasName, Texture2D Atlas)
	{
		if ( !dic_AtlasTexture2D.ContainsKey( AtlasName ) )
			dic_AtlasTexture2D.Add( AtlasName, Atlas );
		else
			dic_AtlasTexture2D[ AtlasName ] = Atlas;
	}

	public Texture2D GetAtlas( string AtlasName )
	{
		Texture2D temp = null;

		if ( dic_AtlasTexture2D.ContainsKey( AtlasName ) )
			temp = dic_AtlasTexture2D[ AtlasName ];
		else
			Debug.Log( "Not exist Atlas " + AtlasName );

		return temp;
	}

	public void EndAtalsLoad()
	{
		b_isReadyToLoad = true;

		foreach( KeyValuePair<string, WWW> pair in SharedData._dicwwwAtals )
		{
			// Unload(false) keeps assets already loaded from the bundle, so atlases stored here
			// stay usable after their bundle is freed.
			pair.Value.assetBundle.Unload( false );
			pair.Value.Dispose();
		}

		SharedData._dicwwwAtals.Clear();

		MemoryUtil.GC();
	}

}
