// A stand-in for the game's server (the real one is not rebuilt): in-memory. Usage: [port] [levels] [notice ...]
using System;
using System.Linq;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static void Main(string[] _args)
		{
			int _port = _args.Length > 0 ? int.Parse(_args[0]) : 5080;
			int _levels = _args.Length > 1 ? int.Parse(_args[1]) : 2500;
			Game_Server _server = new Game_Server(_port, _levels, _args.Skip(2).ToArray());
			Console.WriteLine(_server.Url);
			new ManualResetEvent(false).WaitOne();
		}
	}
}
