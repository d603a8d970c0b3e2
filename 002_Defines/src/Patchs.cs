/*
 * Runs the startup patch step. It connects to a patch server, compares the app build and the saved
 * file version with the server's, downloads each listed file, saves it under the persistent data
 * folder and moves a progress bar. Start calls Init, which makes the png and txt folders and calls
 * Connect. OnConnect sends the first request, and OnReceive answers message type 5 by showing the
 * new-version popup, finishing, quitting or asking for the file list. It then answers type 4 by
 * queuing each listed file with PatchManager. Update polls the sockets and the manager every
 * frame, which drives PatchProcess and the save callbacks. Saved files go through SavedFiles,
 * which stores the file version and, after the last one, calls the delegate given to SetDelegate.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Patch;
using System.IO;

public class Patchs : MonoBehaviour
{
	/// <summary>
	/// Full bar width. SetGauge multiplies it by the progress fraction, so a fraction of 0.5 gives
	/// a 540-wide bar.
	/// </summary>
	const int BAR_LENGTH = 1080;
	public static Patchs _this;

	public delegate void DelegatePatchComplete();
	private DelegatePatchComplete _delegatePatchComplete;
	/// <summary>
	/// Set once every file is saved, which stops OnDisconnect from reconnecting.
	/// </summary>
	bool _bEnd;

	/// <summary>
	/// File version read from the ini at Connect and sent with both requests. SavedFiles updates
	/// the ini copy after each file, so the next Connect sends the newest saved version.
	/// </summary>
	int _iSaveFileVersion;
	/// <summary>
	/// Count of saved files, reset to zero by Connect. _iTotal holds the file count of the last
	/// type 4 reply.
	/// </summary>
	int _iCurrent;
	int _iTotal;

	PatchManager _patchmanager;
	/// <summary>
	/// Entries from the type 4 reply, keyed by file version. The patch callbacks look entries up by
	/// PatchBase.fileversion, so each queued version needs an entry here.
	/// </summary>
	private Dictionary<int, PatchInfo> _dicData;

	public static LoginNet _patchNet;
	//-------------------------------------------------------------------------
	class PatchInfo
	{
		/// <summary>
		/// Fields are filled in this order from each type 4 entry. Each length field gives the size
		/// of the string or byte array that follows it.
		/// </summary>
		public int fileurllen;
		public string fileurl;
		public int filenamelen;
		public string filename;
		public int filesize;
		public int chksumlen;
		public byte[] chksum;
		public int option;
		public bool completed;
	}
	//-------------------------------------------------------------------------
	private void OnDestroy()
	{
		// Disconnects only while the socket is still set. OnDisconnect clears it when the
		// connection drops.
		if (_patchNet._socket != null)
		{
			_patchNet.Disconnect();
		}
	}
	public void Destroy()
	{
		if (_patchNet != null)
		{
			_patchNet.Disconnect();
		}
	}
	void Start()
	{
		_this = this;
		Init();
	}
	void Update()
	{
		// Socket callbacks are driven from here. Once Connect has made a PatchManager, its Check
		// is also polled every frame with this component.
		ClientSocketManager.Check();

		if (_patchmanager != null) _patchmanager.Check(this);
	}
	public void SetDelegate(DelegatePatchComplete delegatePatchComplete)
	{
		Debug2.Log(string.Format("[Patch #2][SetDelegate]"));
		_delegatePatchComplete = delegatePatchComplete;
		// Redraws the bar from the current counts at zero progress, so the screen shows the state
		// as soon as a listener is set.
		SetPatch(_iCurrent, _iTotal, BAR_LENGTH, 0f);
	}
	//-------------------------------------------------------------------------
	public void Connect()
	{
		Debug2.Log(string.Format("[Pacth #5][PatchComplete]"));
		
		string strIP  = T3Lua.GetString("PATCH_IP");
		strIP = AMisc.GetHostIP(strIP);
		int   iPort = T3Lua.GetInt("PATCH_PORT");

		// Every Connect, including each reconnect, starts with a fresh manager and file table and
		// sets the saved count back to zero. _iTotal keeps its last value until the next type 4
		// reply.
		this._patchmanager = new PatchManager();
		this._dicData = new Dictionary<int, PatchInfo>();

		this._iSaveFileVersion = IniManager.Instance.GetInt("FileVersion", 0);
		this._bEnd = false;
		this._iCurrent = 0;
		
		Patchs._patchNet = new LoginNet();
		// The socket is registered under the name "patch". RemoveDelegate uses the same name and
		// callbacks to unregister them.
		Patchs._patchNet._socket = ClientSocketManager.Connect(
			"patch"
			, strIP, iPort
			, OnConnect
			, OnDisconnect
			, OnReceive
			);
	}
	//-------------------------------------------------------------------------
	void Reconnect()
	{
		this.Connect();
	}
	//-------------------------------------------------------------------------
	private void Init()
	{
		Debug2.Log(string.Format("[Pacth #4][Patchs.Init]"));
		IniManager.Instance.Install();

		string pathPng = Application.persistentDataPath;
		// Folders for unpacked files. PatchUnpackCompleted writes into
		// persistentDataPath/<extension>/.
		if (!PatchManager.IsDirectory(pathPng + "/png")) {
			PatchManager.CreateDirectory(pathPng + "/png");
		}
		if (!PatchManager.IsDirectory(pathPng + "/txt")) {
			PatchManager.CreateDirectory(pathPng + "/txt");
		}

		this.Connect();
	}
	//-------------------------------------------------------------------------
	public void SetPatch(int iCur, int iTotal, int iWidth, float fProgress)
	{
		SetGauge("Patch/bar", iWidth, fProgress == 100f ? 1.0f : fProgress);
		// The finished text needs both a full count and a finished file. For example, 3/3 at 100
		// shows it, while 3/3 at 0.4 or 2/3 at 100 shows the in-progress text.
		if (iCur == iTotal && fProgress == 100f)
			AMisc.SetTextDynamic("Patch/font", string.Format("{0} [{1}/{2}]", StringData.dicNetworkMsg[3].GetDesc(), iCur, iTotal));
		else
			AMisc.SetTextDynamic("Patch/font", string.Format("{0} [{1}/{2}]", StringData.dicNetworkMsg[2].GetDesc(), iCur, iTotal));
	}
	//-------------------------------------------------------------------------
	public static GameObject SetGauge(string strObjName, float fWidth, float fProgress)
	{
		GameObject go = GameObject.Find(strObjName);
		// Returns null and changes nothing when no object has that path.
		if (null == go) return go;

		exSprite bar = go.GetComponent<exSprite>();
		bar.width = fWidth * fProgress;

		// Scaling the texture's u axis by the same fraction shows only that part of the image,
		// instead of squeezing the whole image into the shorter sprite.
		bar.renderer.material.SetTextureScale("_MainTex", new Vector2(fProgress, 1f));
		bar.Commit();

		return bar.gameObject;
	}
	//---------------------------------------------------------------------
	public void RemoveDelegate()
	{
		ClientSocketManager.RemoveDelegate("patch"
			, OnConnect
			, OnDisconnect
			, OnReceive
			);
	}
	//-------------------------------------------------------------------------
	public void OnConnect(ClientSocket cs)
	{
		Debug2.Log(string.Format("[Pacth #9][PatchManager.OnConnect]"));

		AMisc.Progress(false, true, -1);

		this.RequestPatch(cs);
	}
	//-------------------------------------------------------------------------
	private void RequestPatch(ClientSocket cs)
    {
		int iSEnvoronmentType = T3Lua.GetInt("PATCH_GAME_TYPE");
		string appA = T3Lua.GetString("APP_VERSION_A");
		string strPlatform = this.GetPlatformNumber();
		
		Debug2.Log(string.Format("[Pacth #10][RequestPatch][Platform:{0}][Version:{1}]", strPlatform, appA));
		
		COut c = cs.cOut;
		
		// Two header bytes come first, then the environment type, the zero-terminated platform
		// text, the saved file version and the zero-terminated app version. OnReceive handles
		// replies of message type 5, matching this second byte.
		c.AddByte(70);
		c.AddByte(5);
		c.AddInt(iSEnvoronmentType);
		c.AddStringZero(strPlatform, "utf-8");
		c.AddInt(this._iSaveFileVersion);
		c.AddStringZero(appA, "utf-8");
		
		cs.SendForPatch(c.ToArray());
	}
	//-------------------------------------------------------------------------
	private void RequestDetail(ClientSocket cs ) {
		int iSEnvoronmentType = T3Lua.GetInt("PATCH_GAME_TYPE");
		string strAppVI = T3Lua.GetString("APP_VERSION_A");
		string strPlatform = GetPlatformNumber();
		COut c = cs.cOut;

		c.AddByte(70);
		// Same layout as RequestPatch, with 4 as the second byte. OnReceive reads the file list
		// under message type 4.
		c.AddByte(4);
		c.AddInt(iSEnvoronmentType);
		c.AddStringZero(strPlatform, "utf-8");
		c.AddInt(_iSaveFileVersion);
		c.AddStringZero(strAppVI, "utf-8");

		cs.SendForPatch(c.ToArray());
    }
    //-------------------------------------------------------------------------
	private string GetPlatformNumber()
    {
		// The platform is sent as the text form of LoginNet.GetMarket().
		string strPlatform = LoginNet.GetMarket().ToString();
        return strPlatform;
    }
    //-------------------------------------------------------------------------
	public void OnDisconnect(ClientSocket cs)
	{
		BaseScene.Toast("PatchManager.OnDisconnect", 4f);
		Debug2.Log("PatchManager.OnDisconnect");

		// The socket reference is cleared first, so OnDestroy won't disconnect it again.
		_patchNet._socket = null;
		if (_bEnd) return;

		AMisc.Progress(true, true, -1);
		// Unless patching has finished, it tries again after five seconds. Reconnect runs Connect,
		// which restarts the file count from zero.
		Invoke("Reconnect", 5.0f);
	}
    //-------------------------------------------------------------------------
	private int ParseInt( string strVal )
    {
		// Turns "a.b.c" into a*1,000,000 + b*1,000 + c, so "1.2.3" gives 1,002,003. Text without
		// exactly three parts gives 1,000,000, the same as "1.0.0". A part that is not a number
		// makes int.Parse throw.
		int iBuildNum = 0;
		string[] sPartBuildVer = strVal.Split('.');

		if (3 == sPartBuildVer.Length )
        {
			iBuildNum = int.Parse(sPartBuildVer[0]) * 1000000;
			iBuildNum += int.Parse(sPartBuildVer[1]) * 1000;
			iBuildNum += int.Parse(sPartBuildVer[2]);

            return iBuildNum;
        }
		return (1000000);
    }
    //-------------------------------------------------------------------------
	public void OnReceive(ClientSocket cs, byte[] abyData)
	{
		Debug2.Log(string.Format("[Pacth #11][Patchs.OnReceive]"));

		CIn c = cs.cIn;
		c.SetBuffer(abyData);

		// Every reply starts with a short length and four bytes. The fourth byte, the result, must
		// be nonzero for processing to go on.
		int iLength = c.ReadShort();
		int iDestID = c.ReadByte();
		int iType = c.ReadByte();
		int iMsgType = c.ReadByte();
		int iResult = c.ReadByte();

		Debug2.Log(string.Format("[Pacth #12][Result:{0}][ServiceType:{1}][MsgType:{2}]", iResult, iType, iMsgType));

		if (iResult == 0) {
			BaseScene.Toast("Error Patch : " + iResult, 3f);
			return;
		}


		if (iMsgType == 5) {
			// Environment, asset version and server file version are read to keep the reader in
			// step with the layout. Only the full-version flag, the count and the app version
			// steer what follows.
			int iEnvironment = c.ReadInt();
			int iAssetVersion = c.ReadInt();
			int iFullVersion = c.ReadByte();
			int cnt = c.ReadInt();
			int iServerFileVersion = c.ReadInt();

			Debug2.Log(string.Format("[Pacth #13-1][MsgType:{2}][FullVer:{1}][Patch Count:{2}]", iMsgType, iFullVersion, cnt));

			int iVerLength = c.ReadInt();
			string strAppVI = c.ReadString(iVerLength);
			string strAppVC = T3Lua.GetString("APP_VERSION_A");

			int iBuildNumByClient = this.ParseInt(strAppVC);
			int iBuildNumByServer = this.ParseInt(strAppVI);

			// A newer server build stops patching and shows the store popup. For example, client
			// "1.2.3" (1,002,003) against server "1.3.0" (1,003,000).
			if (iBuildNumByClient < iBuildNumByServer)
			{
				PopupHaveNewVersion.InstantiatePrefab(SIntro._this.gameObject, T3Popup.E_TYPE.OK);
				return;
			}

			// When there is nothing to download, the bar is drawn full, the label is cleared and
			// the completion delegate runs. SetDelegate must therefore have been called before
			// this reply.
			if (cnt <= 0)
			{
				SetGauge("Patch/bar", BAR_LENGTH, 1.0f);
				AMisc.SetTextDynamic("Patch/font", "");
				_delegatePatchComplete();
				return;
			}

			// A zero flag asks for the file list. Any other value closes the application.
			if (iFullVersion == 0)
				this.RequestDetail(cs);
			else
				Application.Quit();

		} else if (iMsgType == 4) {
			// The total is set before the loop, so the bar shows 0/total straight away.
			int iCnt = c.ReadInt();
			this._iTotal = iCnt;

			Debug2.Log(string.Format("[Pacth #13-2][MsgType:{0}][Progress:{1}/{2}]", iMsgType, this._iCurrent, this._iTotal));
			this.SetPatch(this._iCurrent, this._iTotal, BAR_LENGTH, 0f);

			for (;0 < iCnt;--iCnt) {
				int iFileVer = c.ReadInt();
				PatchInfo pi = new PatchInfo();
				pi.fileurllen = c.ReadInt();
				pi.fileurl = c.ReadString(pi.fileurllen);
				pi.filenamelen = c.ReadInt();
				pi.filename = c.ReadString(pi.filenamelen);
				pi.filesize = c.ReadInt();
				pi.chksumlen = c.ReadInt();
				pi.chksum = c.ReadBytes(pi.chksumlen);
				pi.option = c.ReadByte();
				pi.completed = false;

				// A repeated file version keeps its first entry, but every entry is still passed
				// to AddPatch.
				if (_dicData.ContainsKey(iFileVer) == false) {
					_dicData.Add(iFileVer, pi);
				}

				Debug2.Log(string.Format("[Pacth #14][Req PatchFile:{0}][Option:{1}]", pi.fileurl, pi.option));

				// Each file is queued with its version, its URL and the three callbacks below. The
				// PatchBase handed back to them carries that version.
				this._patchmanager.AddPatch(
						  iFileVer
						, pi.fileurl
						, PatchProcess
						, PatchSaveAssetCompleted 
						, PatchUnpackCompleted
						);
				this._patchmanager.StartPatch();
			}
		}
	}
	//-------------------------------------------------------------------------
	private int PatchProcess(PatchBase patchBase)
	{
		// Waiting
		WWW www = patchBase.patchObject;
		if (!www.isDone) {
			SetPatch(_iCurrent, _iTotal, BAR_LENGTH, www.progress);
			return 0;
		}

		// The download is done either way, so the bar is drawn full before the error check.
		SetPatch(_iCurrent, _iTotal, BAR_LENGTH, 100.0f);

		// Failure
		string strError = www.error;
		// A non-null error is shown as a toast and reported as -1.
		if (strError != null) {
			Debug2.Log(strError);
			BaseScene.Toast(strError, 3f);
			return -1;
		}

		// Success
		PatchInfo pi = _dicData[patchBase.fileversion];
		// On success the entry's option picks the result: 1 for option 1, and 2 for anything else.
		if (pi.option == 1)
			return 1;
		return 2;
	}
	//-------------------------------------------------------------------------
	private bool PatchSaveAssetCompleted(PatchBase patchBase)
	{
		// Writes the downloaded bytes unchanged to persistentDataPath/<filename>, overwriting any
		// existing file.
		PatchInfo pi = _dicData[patchBase.fileversion];

		byte[] bytes = patchBase.patchObject.bytes;

		// SaveTo
		string pathPng = Application.persistentDataPath;

		Debug2.Log(string.Format("[Pacth #14][Res PatchFile:{0}/{1}]", pathPng, pi.filename));
		// A filename that resolves outside the data folder, such as one with ".." parts, returns
		// false without writing.
		if (!IsInsideFolder(pathPng + "/", pathPng + "/" + pi.filename))
			return false;

		bool bResult = PatchManager.SaveFile(
			pathPng + "/" + pi.filename
			, bytes
			, true		// overwrite
			);

		// SavedFiles
		if (bResult)
			this.SavedFiles(patchBase);

		return bResult;
	}
	//-------------------------------------------------------------------------
	private bool PatchUnpackCompleted(PatchBase patchBase, TextAsset o)
    {
		string pathObj = Application.persistentDataPath;
		string name = o.name;
		// Only the segment after the first dot counts as the type. "icon.PNG" gives "png", but
		// "icon.v2.png" gives "v2" and is not written.
		string[] o_name = name.Split('.');

        if(1 < o_name.Length)
        {
        	string type = o_name[1].ToLower();
        	// JPEG files go into the png folder.
        	if (type.CompareTo("jpg")==0) type = "png";

			// Only lua, png and txt files are written, to persistentDataPath/<type>/<name> with
			// overwrite. Other files are skipped but still counted below.
			if (type.CompareTo("lua") == 0 || type.CompareTo("png") == 0 || type.CompareTo("txt") == 0 )
            {
					
			byte[] bytes = o.bytes;
			if (bytes == null) return false;

			if (!IsInsideFolder(pathObj + "/" + type + "/", pathObj + "/" + type + "/" + name)) return false;

			bool value = PatchManager.SaveFile(pathObj+ "/" + type + "/" + name, bytes,  true);

			if (value == false) return false;

			// A file named del.txt is written and then removed again through AMisc.RemoveFile.
			if (name.CompareTo("del.txt") == 0)
			{
				AMisc.RemoveFile(Application.persistentDataPath,"/" + type + "/" + name);
			}
	    	}
        }

		// Forces a collection every 100 files, as counted by m_iFileCurrent.
		if (0 == patchBase.m_iFileCurrent % 100)
        {
			MemoryUtil.GC();
        }

		// The whole package counts as one saved file. SavedFiles runs once, when the current index
		// reaches the package's file total.
		if (patchBase.m_iFileCurrent == patchBase.m_iFileTotalCount)
        {
			this.SavedFiles(patchBase);
        }


		return true;
    }
    //-------------------------------------------------------------------------
	private static bool IsInsideFolder(string strFolder, string strPath)
	{
		try
		{
			// Both paths are made absolute and the folder gets a trailing separator, so
			// "/data/png" does not match "/data/pngx/a". The path must be strictly longer than the
			// folder, and any exception from GetFullPath returns false.
			string strFullFolder = Path.GetFullPath(strFolder);
			if (!strFullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) && !strFullFolder.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
				strFullFolder += Path.DirectorySeparatorChar;
			string strFullPath = Path.GetFullPath(strPath);
			return strFullPath.Length > strFullFolder.Length && strFullPath.StartsWith(strFullFolder, StringComparison.Ordinal);
		}
		catch (Exception)
		{
			return false;
		}
	}
    //-------------------------------------------------------------------------
	private void SavedFiles(PatchBase patchBase )
    {
		// Raises the saved count and records this file version in the ini, so the next request
		// sends it.
		MemoryUtil.GC();
		++this._iCurrent;

		IniManager.Instance.SetInt("FileVersion", patchBase.fileversion);

		// On the last file, _bEnd is set first so a later disconnect won't reconnect. Then the
		// delegate runs and the bar shows the finished text.
		if (this._iCurrent >= this._iTotal) {
			this._bEnd = true;

			this._delegatePatchComplete();
			this.SetPatch(this._iCurrent, this._iTotal, BAR_LENGTH, 100.0f);
		} else {
			this.SetPatch(this._iCurrent, this._iTotal, BAR_LENGTH, 100.0f);
		}
    }
}
