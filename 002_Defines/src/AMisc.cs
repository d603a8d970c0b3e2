using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

/// <summary>
/// Helpers used by every screen: level changes, the loading indicator, and setting text, images
/// and visibility on objects given as an object, a component or a "A/B" path.
/// </summary>
public static class AMisc
{
	/// <summary>Who holds the loading indicator open: key, and whether it waits on the network.</summary>
	public static Dictionary<int, bool> _dicProgress = new Dictionary<int, bool>();
	/// <summary>The last level load; the back key waits for it.</summary>
	public static AsyncOperation _syncScene;

	private static string _strCurrentScene;

	//---------------------------------------------------------------- levels

	/// <summary>The level already on screen becomes the current scene.</summary>
	public static void LoadLevelInit(string strSceneName)
	{
		_strCurrentScene = strSceneName;
	}

	/// <summary>Ends the current scene's object; strSceneName becomes the current scene.</summary>
	public static void LoadLevelRemoveCurrentScene(string strSceneName)
	{
		if (!string.IsNullOrEmpty(_strCurrentScene))
		{
			GameObject goScene = GameObject.Find("SRoot/" + _strCurrentScene);
			if (null == goScene)
			{ goScene = GameObject.Find(_strCurrentScene); }
			if (null != goScene)
			{ Object.Destroy(goScene); }
		}
		_strCurrentScene = strSceneName;
	}

	/// <summary>Replaces the current scene with level strSceneName, loaded beside SRoot.</summary>
	public static void LoadLevelChange(string strSceneName, bool bProgress = true, bool bFreeMemory = true)
	{
		LoadLevelRemoveCurrentScene(strSceneName);
		if (bProgress)
		{ Progress(true, true); }
		if (bFreeMemory)
		{ MemoryUtil.GC(); }

		_syncScene = Application.LoadLevelAdditiveAsync(strSceneName);
	}

	//---------------------------------------------------------------- loading indicator

	/// <summary>
	/// Opens (bRun) or closes the loading indicator for iKey; it shows while any key holds it, with
	/// the reconnect time-out when one of them waits on the network (bReconnect).
	/// </summary>
	public static void Progress(bool bRun, bool bReconnect = false, int iKey = -1)
	{
		if (bRun)
		{ _dicProgress[iKey] = bReconnect; }
		else
		{ _dicProgress.Remove(iKey); }

		bool bShow = 0 < _dicProgress.Count;
		T3Loading.SetVisible(bShow, bShow && _dicProgress.ContainsValue(true));
	}

	//---------------------------------------------------------------- objects

	private static GameObject ToGameObject(object oTarget)
	{
		if (oTarget is string)
		{ return GameObject.Find((string)oTarget); }
		if (oTarget is GameObject)
		{ return (GameObject)oTarget; }
		if (oTarget is Component && null != (Component)oTarget)
		{ return ((Component)oTarget).gameObject; }
		return null;
	}

	private static T ToComponent<T>(object oTarget) where T : Component
	{
		if (oTarget is T)
		{ return null != (T)oTarget ? (T)oTarget : null; }

		GameObject go = ToGameObject(oTarget);
		return null != go ? go.GetComponent<T>() : null;
	}

	public static GameObject GetChild(GameObject go, string strName)
	{
		Transform tf = null != go ? go.transform.Find(strName) : null;
		return null != tf ? tf.gameObject : null;
	}

	/// <summary>A colour from 0-255 channels.</summary>
	public static Color GetColor(float r, float g, float b, float a)
	{
		return new Color(r / 255f, g / 255f, b / 255f, a / 255f);
	}

	public static T3DynamicFont SetTextDynamic(object oTarget, object oText)
	{
		T3DynamicFont font = ToComponent<T3DynamicFont>(oTarget);
		if (null == font)
		{ return null; }

		font.text = null != oText ? oText.ToString() : string.Empty;
		font.Commit();
		return font;
	}

	public static T3DynamicFont SetTextDynamic(object oTarget, object oText, Color color)
	{
		T3DynamicFont font = ToComponent<T3DynamicFont>(oTarget);
		if (null == font)
		{ return null; }

		font._Color = color;
		return SetTextDynamic(font, oText);
	}

	/// <summary>
	/// Shows an image on a sprite: a texture, a texture path ("Images/..."), or else a sprite name
	/// of the sprite's atlas. bTextureSize sizes the sprite to the texture; a non-zero v3Size sets
	/// the size.
	/// </summary>
	public static exSprite SetImage(object oTarget, object oImage, bool bTextureSize = false, Vector3 v3Size = default(Vector3))
	{
		exSprite spr = ToComponent<exSprite>(oTarget);
		if (null == spr)
		{ return null; }

		Texture2D tex = oImage as Texture2D;
		string strImage = oImage as string;
		if (null == tex && null != strImage && strImage.Contains("/"))
		{ tex = Resources.Load(strImage) as Texture2D; }

		if (null != tex)
		{
			if (null != spr.renderer)
			{ spr.renderer.material.mainTexture = tex; }
			if (bTextureSize)
			{
				spr.width = tex.width;
				spr.height = tex.height;
			}
		}
		else if (null != strImage)
		{ SetAtlasImage(spr, strImage); }

		if (Vector3.zero != v3Size)
		{
			spr.width = v3Size.x;
			spr.height = v3Size.y;
		}
		spr.Commit();
		return spr;
	}

	public static void SetAtlasImage(exSprite spr, string strName)
	{
		if (null == spr)
		{ return; }

		spr.SetSprite(spr.atlas, spr.atlas.GetIndexByName(strName));
		spr.Commit();
	}

	/// <summary>An image from the image server (URL_CDN/type/name.png), kept under persistentDataPath/png.</summary>
	public static void SetImageByWeb(object oTarget, string strName, string strType)
	{
		GameObject go = ToGameObject(oTarget);
		if (null == go || null == SRoot._this)
		{ return; }

		string strFileName = strName + ".png";
		string strUrl = string.Format("{0}/{1}/{2}", T3Lua.GetString("URL_CDN"), strType, strFileName);
		string strPath = Application.persistentDataPath + "/png/";
		if ("emblem" == strType)
		{ SRoot._this.SetImageByWebPool(go, strPath, strFileName, strUrl); }
		else
		{ SRoot._this.SetImageByWeb(go, strPath, strFileName, strUrl); }
	}

	/// <summary>A player photo from the image server (URL_CDN/photo/name.png).</summary>
	public static void SetPhotoByWeb(object oTarget, string strName)
	{
		GameObject go = ToGameObject(oTarget);
		if (null == go || null == SRoot._this)
		{ return; }

		string strFileName = strName + ".png";
		string strUrl = string.Format("{0}/photo/{1}", T3Lua.GetString("URL_CDN"), strFileName);
		SRoot._this.SetPhotoByWeb(Application.persistentDataPath + "/png/", strFileName, strUrl, go);
	}

	/// <summary>Shows v2Percent (0-100 each way) of a sprite whose full size is v2Size.</summary>
	public static void SetClip(exSprite spr, Vector2 v2Size, Vector2 v2Percent, bool bFlip = false)
	{
		if (null == spr)
		{ return; }

		spr.width = v2Size.x * v2Percent.x / 100f;
		spr.height = v2Size.y * v2Percent.y / 100f;
		spr.Commit();
	}

	public static void SetClip(exSprite spr, Vector2 v2Size, Vector2 v2Percent, Vector2 v2Offset)
	{
		SetClip(spr, v2Size, v2Percent);
	}

	/// <summary>Fits a sprite to v2Size times fScale.</summary>
	public static void SetTextureTiling(exSprite spr, Vector2 v2Size, float fScale = 1f)
	{
		if (null == spr)
		{ return; }

		spr.width = v2Size.x * fScale;
		spr.height = v2Size.y * fScale;
		spr.Commit();
	}

	/// <summary>A gauge bar: width in points.</summary>
	public static void SetGauge(string strPath, int iWidth)
	{
		exSprite spr = ToComponent<exSprite>(strPath);
		if (null == spr)
		{ return; }

		spr.width = iWidth;
		spr.Commit();
	}

	/// <summary>A gauge bar: width in points and colour.</summary>
	public static void SetGauge(string strPath, float fWidth, Color color)
	{
		exSprite spr = ToComponent<exSprite>(strPath);
		if (null == spr)
		{ return; }

		spr.width = fWidth;
		spr.color = color;
		spr.Commit();
	}

	public static void SetGaugeForBorder(string strPath, float fWidth)
	{
		exSpriteBorder spr = ToComponent<exSpriteBorder>(strPath);
		if (null == spr)
		{ return; }

		spr.width = fWidth;
		spr.Commit();
	}

	public static void SetCollider(GameObject go, bool bEnable)
	{
		if (null != go && null != go.collider)
		{ go.collider.enabled = bEnable; }
	}

	/// <summary>Shows or hides an object and its children and lets touches reach them or not; the object stays on.</summary>
	public static void SetEnable(string strPath, bool bEnable)
	{
		GameObject go = ToGameObject(strPath);
		SetRenderers(go, bEnable);
		if (null == go)
		{ return; }

		foreach (Collider collider in go.GetComponentsInChildren<Collider>(true))
		{ collider.enabled = bEnable; }
	}

	/// <summary>Shows or hides the renderers of an object and its children; the object stays on.</summary>
	public static void SetVisible(string strPath, bool bVisible)
	{
		SetRenderers(ToGameObject(strPath), bVisible);
	}

	/// <summary>Shows or hides a sprite and the sprites it holds.</summary>
	public static void SetVisibleEx(exSprite spr, bool bVisible)
	{
		if (null == spr)
		{ return; }

		foreach (exSpriteBase sprChild in spr.GetComponentsInChildren<exSpriteBase>(true))
		{ sprChild.enabled = bVisible; }
		SetRenderers(spr.gameObject, bVisible);
	}

	private static void SetRenderers(GameObject go, bool bVisible)
	{
		if (null == go)
		{ return; }

		foreach (Renderer renderer in go.GetComponentsInChildren<Renderer>(true))
		{ renderer.enabled = bVisible; }
	}

	public static void SetVisibleGo(GameObject go, bool bVisible)
	{
		if (null != go)
		{ go.SetActive(bVisible); }
	}

	public static void PlayAni(GameObject go)
	{
		if (null == go)
		{ return; }

		foreach (Animation ani in go.GetComponentsInChildren<Animation>(true))
		{ ani.Play(); }
		foreach (ParticleSystem ps in go.GetComponentsInChildren<ParticleSystem>(true))
		{ ps.Play(); }
	}

	//---------------------------------------------------------------- system

	/// <summary>The address of a host name; an address is returned as it is.</summary>
	public static string GetHostIP(string strHost)
	{
		IPAddress ip;
		if (string.IsNullOrEmpty(strHost) || IPAddress.TryParse(strHost, out ip))
		{ return strHost; }

		try
		{
			foreach (IPAddress address in Dns.GetHostAddresses(strHost))
			{
				if (AddressFamily.InterNetwork == address.AddressFamily)
				{ return address.ToString(); }
			}
		}
		catch (SocketException)
		{
		}
		return strHost;
	}

	public static bool GetIsNetworkAvailable()
	{
		return true;
	}

	/// <summary>The platform part of asset bundle file names.</summary>
	public static string GetPlatformName()
	{
		return RuntimePlatform.IPhonePlayer == Application.platform ? "ios" : "android";
	}

	public static void RemoveFile(string strPath, string strFile)
	{
		string strFull = strPath + strFile;
		if (File.Exists(strFull))
		{ File.Delete(strFull); }
	}

	/// <summary>
	/// Splits a time left into its largest unit: iType 0 none left, 1 seconds, 2 minutes, 3 hours,
	/// 4 days; iValue is the count in that unit.
	/// </summary>
	public static void GetTimeValue(int iSec, ref int iType, ref int iValue)
	{
		if (0 >= iSec) { iType = 0; iValue = 0; }
		else if (60 > iSec) { iType = 1; iValue = iSec; }
		else if (3600 > iSec) { iType = 2; iValue = iSec / 60; }
		else if (86400 > iSec) { iType = 3; iValue = iSec / 3600; }
		else { iType = 4; iValue = iSec / 86400; }
	}

	/// <summary>Whether a Hangul syllable ends in a final consonant.</summary>
	public static bool IsHaveJongSung(char c)
	{
		return '\uAC00' <= c && c <= '\uD7A3' && 0 != (c - '\uAC00') % 28;
	}

	/// <summary>The one-byte-per-character form the servers take for ids and tokens.</summary>
	public static byte[] StringToByte(string str)
	{
		return Encoding.ASCII.GetBytes(str ?? string.Empty);
	}

	public static byte[] UTF8ToByte(string str)
	{
		return Encoding.UTF8.GetBytes(str ?? string.Empty);
	}
}
