/*
 * Patch downloads run one at a time. AddPatch only enqueues, StartPatch opens the first WWW
 * request, and Check, called repeatedly, finishes each download and starts the next. _patchCurrent
 * is the state they share: while it is set, no other download starts.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Patch;

/// <summary>
/// Downloads patch files one after another. Check asks the process callback about the current
/// download: waiting, failed (patching stops), or done, when the save callback stores it. A bundle
/// to unpack is stored whole: its files cannot be listed here.
/// </summary>
public class PatchManager
{
	public delegate int DelegateProcess(PatchBase patchBase);
	public delegate bool DelegateSaveCompleted(PatchBase patchBase);
	public delegate bool DelegateUnpackCompleted(PatchBase patchBase, TextAsset textAsset);

	private Queue<PatchBase> _queuePatch = new Queue<PatchBase>();
	private PatchBase _patchCurrent;

	public void AddPatch(int iFileVersion, string strUrl, DelegateProcess delegateProcess,
		DelegateSaveCompleted delegateSaveCompleted, DelegateUnpackCompleted delegateUnpackCompleted)
	{
		PatchBase patchBase = new PatchBase();
		patchBase.fileversion = iFileVersion;
		patchBase.url = strUrl;
		patchBase.delegateProcess = delegateProcess;
		patchBase.delegateSaveCompleted = delegateSaveCompleted;
		patchBase.delegateUnpackCompleted = delegateUnpackCompleted;
		_queuePatch.Enqueue(patchBase);
	}

	public void StartPatch()
	{
		// Does nothing while a download is in flight, so calling it again after AddPatch never
		// opens a second request.
		if (null != _patchCurrent || 0 == _queuePatch.Count)
		{ return; }

		_patchCurrent = _queuePatch.Dequeue();
		_patchCurrent.patchObject = new WWW(_patchCurrent.url);
	}

	public void Check(MonoBehaviour owner)
	{
		if (null == _patchCurrent)
		{ return; }

		// The process callback's int is read as enumProcessCompleted; any value other than
		// PROCESSING ends this download.
		enumProcessCompleted eResult = (enumProcessCompleted)_patchCurrent.delegateProcess(_patchCurrent);
		if (enumProcessCompleted.PROCESSING == eResult)
		{ return; }

		// Clearing the queue drops all remaining patches, because StartPatch below then finds
		// nothing to start.
		if (enumProcessCompleted.ERROR == eResult)
		{ _queuePatch.Clear(); }
		else
		{ _patchCurrent.delegateSaveCompleted(_patchCurrent); }

		_patchCurrent.patchObject.Dispose();
		_patchCurrent = null;
		StartPatch();
	}

	public static bool IsDirectory(string strPath)
	{
		return Directory.Exists(strPath);
	}

	public static void CreateDirectory(string strPath)
	{
		Directory.CreateDirectory(strPath);
	}

	public static bool SaveFile(string strPath, byte[] abyData, bool bOverwrite)
	{
		// Writes nothing when the data is null, or when the file exists and overwrite is off.
		if (null == abyData || (!bOverwrite && File.Exists(strPath)))
		{ return false; }

		Directory.CreateDirectory(Path.GetDirectoryName(strPath));
		File.WriteAllBytes(strPath, abyData);
		return true;
	}
}
