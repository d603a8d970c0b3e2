/*
 * Keeps client settings in a lazily created single instance: Install loads key=value lines into a
 * dictionary, GetInt reads from it, and each SetInt rewrites the whole file.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Client settings kept as key=value lines in persistentDataPath/config.ini (the patch file version).
/// </summary>
public class IniManager
{
	private static IniManager _this;

	private Dictionary<string, string> _dicValue = new Dictionary<string, string>();

	public static IniManager Instance
	{
		get
		{
			if (null == _this)
			{ _this = new IniManager(); }
			return _this;
		}
	}

	private string FilePath
	{
		get { return Path.Combine(Application.persistentDataPath, "config.ini"); }
	}

	public void Install()
	{
		_dicValue.Clear();
		if (!File.Exists(FilePath))
		{ return; }

		foreach (string strLine in File.ReadAllLines(FilePath))
		{
			int iPos = strLine.IndexOf('=');
			// Lines need '=' after at least one character; "a=b=c" gives key "a" and value "b=c",
			// and a repeated key keeps its last value.
			if (0 < iPos)
			{ _dicValue[strLine.Substring(0, iPos)] = strLine.Substring(iPos + 1); }
		}
	}

	public int GetInt(string strKey, int iDefault)
	{
		int iValue;
		if (_dicValue.ContainsKey(strKey) && int.TryParse(_dicValue[strKey], out iValue))
		{ return iValue; }
		return iDefault;
	}

	public void SetInt(string strKey, int iValue)
	{
		_dicValue[strKey] = iValue.ToString();

		// The file is rebuilt from the dictionary alone, so Install must run first or keys not
		// loaded yet disappear from the file.
		List<string> listLine = new List<string>();
		foreach (KeyValuePair<string, string> pair in _dicValue)
		{ listLine.Add(pair.Key + "=" + pair.Value); }
		File.WriteAllLines(FilePath, listLine);
	}
}
