// Stand-in for the game server process: `dotnet run --project stubs/GameServer [--port N] [--seed FILE]` serves until killed or `quit` is typed.
using System;
using System.Threading;

namespace GameServerStub
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int iPort = GameServer.DEFAULT_PORT;
			string strSeed = GameServer.DefaultSeedPath;
			for (int i = 0; i + 1 < args.Length; ++i)
			{
				if (args[i] == "--port") iPort = int.Parse(args[++i]);
				else if (args[i] == "--seed") strSeed = args[++i];
			}

			GameServer server = new GameServer(iPort, strSeed);
			server.Start();

			ManualResetEvent quit = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
			Thread input = new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
					if (line.Trim() == "quit") break;
				// Standard input closed with no quit: keep serving (e.g. started in the background).
				if (line != null) quit.Set();
			});
			input.IsBackground = true;
			input.Start();
			quit.WaitOne();
			server.Stop();
			return 0;
		}
	}
}
