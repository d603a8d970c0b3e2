using UnityEngine;

/// <summary>
/// One patch file being downloaded by PatchManager.
/// </summary>
public class PatchBase
{
	public int fileversion;
	public string url;
	public WWW patchObject;
	public int m_iFileCurrent;
	public int m_iFileTotalCount;

	public PatchManager.DelegateProcess delegateProcess;
	public PatchManager.DelegateSaveCompleted delegateSaveCompleted;
	public PatchManager.DelegateUnpackCompleted delegateUnpackCompleted;
}
