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

	public GameSession()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
		Server = new GameServer(T3Lua.GetInt("LOGIN_PORT"));
		Server.Verbose = false;
		Server.Start();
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

	public void Dispose()
	{
		ClientSocketManager.DisconnectAll();
		ClientSocketManager.Check();
		Server.Stop();
		Loop.Reset();
	}
}
