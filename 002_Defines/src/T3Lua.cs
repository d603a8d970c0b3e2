using System.IO;
using MoonSharp.Interpreter;
using UnityEngine;

/// <summary>
/// The game's settings and tables, read from Lua (Resources/Lua, then patched files under
/// persistentDataPath/lua). A key with indices reads key[i]; with two or more indices the last
/// one is a column counted from 0 (key[i][col + 1], key[i][j][col + 1]).
/// A missing value reads as "" or 0.
/// </summary>
public class T3Lua
{
	private static readonly string[] _astrLuaFiles = { "Lua/Config", "Lua/Text", "Lua/Tables" };

	private static T3Lua _this;

	private Script _script;

	static T3Lua()
	{
		// MoonSharp takes the UnityEngine stand-in for Unity, tries Unity's script loader (not used
		// here) and prints its failure on first use; that line is kept off the output.
		TextWriter twOut = System.Console.Out;
		System.Console.SetOut(TextWriter.Null);
		try
		{ System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Script).TypeHandle); }
		finally
		{ System.Console.SetOut(twOut); }
	}

	public static T3Lua Instance
	{
		get
		{
			if (null == _this)
			{ _this = new T3Lua(); }
			return _this;
		}
	}

	public void Install()
	{
		_script = new Script(CoreModules.Preset_SoftSandbox);
		// The match engine's step, which AiManager calls through Lua each AI cycle.
		_script.Globals["etadpuhctamia"] = (System.Func<int>)FcmCallback.Step;
		foreach (string strFile in _astrLuaFiles)
		{
			TextAsset text = Resources.Load(strFile) as TextAsset;
			if (null != text)
			{ _script.DoString(text.text, null, strFile); }
		}
	}

	public void LoadLuaFromExternal()
	{
		if (null == _script)
		{ Install(); }

		string strPath = Path.Combine(Application.persistentDataPath, "lua");
		if (!Directory.Exists(strPath))
		{ return; }

		string[] astrFiles = Directory.GetFiles(strPath, "*.lua");
		System.Array.Sort(astrFiles, System.StringComparer.Ordinal);
		foreach (string strFile in astrFiles)
		{ _script.DoString(File.ReadAllText(strFile), null, Path.GetFileName(strFile)); }
	}

	public void Release()
	{
		_script = null;
	}

	public T3Lua GetInterface()
	{
		return this;
	}

	/// <summary>Calls a global Lua function; default(T) when there is none.</summary>
	public T CallFunction<T>(string strName, params object[] aoArgs)
	{
		if (null == _script)
		{ return default(T); }

		DynValue fn = _script.Globals.Get(strName);
		if (DataType.Function != fn.Type && DataType.ClrFunction != fn.Type)
		{ return default(T); }

		return _script.Call(fn, aoArgs).ToObject<T>();
	}

	public static string GetString(string strKey, params int[] aiIndex)
	{
		DynValue v = Instance.Get(strKey, aiIndex);
		if (null == v || v.IsNil())
		{ return string.Empty; }
		return v.CastToString() ?? string.Empty;
	}

	public static int GetInt(string strKey, params int[] aiIndex)
	{
		DynValue v = Instance.Get(strKey, aiIndex);
		if (null == v || v.IsNil())
		{ return 0; }
		double? dValue = v.CastToNumber();
		return dValue.HasValue ? (int)dValue.Value : 0;
	}

	private DynValue Get(string strKey, int[] aiIndex)
	{
		if (null == _script)
		{ Install(); }

		DynValue v = _script.Globals.Get(strKey);
		for (int i = 0; i < aiIndex.Length; i++)
		{
			if (DataType.Table != v.Type)
			{ return null; }

			bool bColumn = 2 <= aiIndex.Length && i == aiIndex.Length - 1;
			// A number key reaches index 0 too, which Lua keeps outside the array part.
			v = v.Table.Get(DynValue.NewNumber(bColumn ? aiIndex[i] + 1 : aiIndex[i]));
		}
		return v;
	}
}
