using System;
using System.IO;
using GameServerStub;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as its user runs it: the server stand-in on the port the game's config names, the levels
// booted as the Player boots them, and the Player's typed commands.
public sealed class GameSession : IDisposable
{
	public readonly GameServer Server;
	readonly string _strData;

	// The team of the web portal's local account, on the server.
	public Team Team { get { return Server.State.FindAccount("local1").team; } }

	public GameSession()
	{
		string strData = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		_strData = strData;
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", strData);
		int iPort = T3Lua.GetInt("LOGIN_PORT");
		// GAME_TEST_PORT moves one test run to another port, through the game's own external Lua settings.
		string strPort = Environment.GetEnvironmentVariable("GAME_TEST_PORT");
		if (!string.IsNullOrEmpty(strPort))
		{
			iPort = int.Parse(strPort);
			Directory.CreateDirectory(Path.Combine(strData, "persistent", "lua"));
			File.WriteAllText(Path.Combine(strData, "persistent", "lua", "port.lua"), "LOGIN_PORT = " + iPort);
		}
		Server = new GameServer(iPort);
		Server.Verbose = false;
		Server.Start();
		Boot();
	}

	void Boot()
	{
		Loop.Reset();
		// The game's own logout resets what a new start in this process needs reset.
		SIntro.GoIntro();
		Loop.Reset();
		Program.Boot();
	}

	// Runs the commands and returns what the Player printed.
	public string Run(string strCommands)
	{
		StringWriter writer = new StringWriter();
		Program.Run(new StringReader(strCommands), writer);
		return writer.ToString();
	}

	// The intro, then the web sign-in with the portal's local account: home.
	public string SignIn()
	{
		return Run("wait 3\ntap SIntroDefault/btnLogin\nwait 5\nshow SRoot/SGlobalHome\n");
	}

	// The app closed and started again: the same data folder and server.
	public void Restart()
	{
		SIntro.GoIntro();
		Loop.Run(0.5f);
		ClientSocketManager.DisconnectAll();
		ClientSocketManager.Check();
		Boot();
	}

	public void Dispose()
	{
		ClientSocketManager.DisconnectAll();
		ClientSocketManager.Check();
		Server.Stop();
		Loop.Reset();
		if (Directory.Exists(_strData)) Directory.Delete(_strData, true);
	}
}
