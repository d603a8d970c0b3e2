// The start: Unity's part only. It registers what each level holds, loads SEmpty, runs the loop
// and turns the user's typed commands (one a line on standard input) into touches, text and keys.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	static readonly string[] _astrSceneLevel = {
		"SGlobalHome", "STeamCreate", "SCard", "SSquad", "SSchedule", "SGlobalLeague",
		"SClubInfo", "SSetting", "SShop", "STrade", "SGlobalTour", "SMatch",
	};

	public static void Main(string[] args)
	{
		Loop.RealTime = true;
		Boot();
		Run(Console.In, Console.Out);
	}

	public static void Boot()
	{
		Loop.RegisterLevel("SEmpty", () => new GameObject("SEmpty").AddComponent<SEmpty>());
		Loop.RegisterLevel("SIntro", () => {
			new GameObject("Main Camera", typeof(Camera), typeof(FieldCamera)).tag = "MainCamera";
			GameObject goRoot = new GameObject("SRoot");
			goRoot.AddComponent<SRoot>();
			goRoot.AddComponent<T3ButtonManager>();
			// SRoot holds the loading indicator; the intro's first AMisc.Progress(false) hides it.
			GameObject goLoading = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Progress/T3Loading"));
			goLoading.name = "T3Loading";
			T3BaseObject.SetParent(goLoading, goRoot, new Vector3(0, 0, -990));
			new GameObject("IntroLoader").AddComponent<IntroLoader>();
			// The scene's atlas manager is switched on in the editor: only then does atlas loading end.
			new GameObject("AtlasTextureManager").AddComponent<AtlasTextureManager>().b_Activate = true;
		});
		foreach (string strLevel in _astrSceneLevel)
		{
			Type type = SceneClass(strLevel);
			string strName = strLevel;
			Loop.RegisterLevel(strName, () => new GameObject(strName).AddComponent(type));
		}
		// SIntro is the first level: SEmpty clears SharedData, which SRoot.Awake (in SIntro) first sets up;
		// SEmpty is where logout goes back to.
		Loop.LoadLevel("SIntro");
	}

	// A scene level holds its scene class: SGlobalHome holds GlobalHome, the others their own name.
	static Type SceneClass(string strLevel)
	{
		Type type = typeof(SRoot).Assembly.GetType(strLevel);
		return type ?? typeof(SRoot).Assembly.GetType(strLevel.Substring(1));
	}

	public static void Run(TextReader reader, TextWriter writer)
	{
		string strLine;
		while (!Loop.IsQuit && (strLine = reader.ReadLine()) != null)
		{
			strLine = strLine.Trim();
			if (strLine.Length == 0 || strLine.StartsWith("#"))
				continue;
			int iSpace = strLine.IndexOf(' ');
			string strCmd = iSpace < 0 ? strLine : strLine.Substring(0, iSpace);
			string strArg = iSpace < 0 ? "" : strLine.Substring(iSpace + 1).Trim();
			switch (strCmd)
			{
			case "tap":
				GameObject go = Loop.FindExisting(strArg);
				if (go == null) { writer.WriteLine("no object at " + strArg); break; }
				Loop.Tap(go);
				Loop.Run(0.2f);
				break;
			case "text":
				if (!TouchScreenKeyboard.Answer(strArg)) writer.WriteLine("no keyboard open");
				Loop.Run(0.2f);
				break;
			case "key":
				Loop.PressKey(KeyCode.Escape);
				Loop.Run(0.2f);
				break;
			case "wait":
				Loop.Run(float.Parse(strArg, System.Globalization.CultureInfo.InvariantCulture));
				break;
			case "show":
				Show(writer, strArg);
				break;
			case "quit":
				return;
			default:
				writer.WriteLine("unknown command: " + strCmd);
				break;
			}
		}
	}

	public static void Show(TextWriter writer, string strPath)
	{
		if (strPath.Length == 0)
		{
			foreach (GameObject goRoot in Loop.Roots)
				if (goRoot.activeSelf) Show(writer, goRoot.transform, "");
			return;
		}
		GameObject go = Loop.FindExisting(strPath);
		if (go == null) writer.WriteLine("no object at " + strPath);
		else Show(writer, go.transform, "");
	}

	static void Show(TextWriter writer, Transform tr, string strIndent)
	{
		string strLine = strIndent + tr.name;
		// GetComponents, not GetComponent: looking must not add a missing component to a placeholder.
		foreach (T3DynamicFont font in tr.GetComponents<T3DynamicFont>())
			if (!string.IsNullOrEmpty(font.text)) strLine += " \"" + font.text.Replace("\n", "\\n") + "\"";
		foreach (exSprite sprite in tr.GetComponents<exSprite>())
			if (!string.IsNullOrEmpty(sprite.spriteName)) strLine += " [" + sprite.spriteName + "]";
		writer.WriteLine(strLine);
		for (int i = 0; i < tr.childCount; i++)
		{
			Transform trChild = tr.GetChild(i);
			if (trChild.gameObject.activeSelf)
				Show(writer, trChild, strIndent + "  ");
		}
	}
}
