// A stand-in for the game's server (the real one is not rebuilt): in-memory, on http://127.0.0.1:PORT/.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

namespace GameServer
{
	public class Game_Server : IDisposable
	{
		private class TUser
		{
			public string Id;
			public int Hints = 3;
			public Dictionary<int, int> Stars = new Dictionary<int, int>();		// level -> best stars
			public int Total { get { return Stars.Values.Sum(); } }
		}

		private const int PAGE_SIZE = 1000;

		private readonly HttpListener FListener = new HttpListener();
		private readonly object FLock = new object();
		private readonly int FLevels;
		private readonly string[] FNotices;
		private readonly List<TUser> FUsers = new List<TUser>();		// in order of creation
		private readonly Dictionary<string, TUser> FDevices = new Dictionary<string, TUser>();

		public string Url { get; private set; }

		public Game_Server(int _port = 0, int _levels = 2500, params string[] _notices)
		{
			if (_port == 0) {
				TcpListener _probe = new TcpListener(IPAddress.Loopback, 0);
				_probe.Start();
				_port = ((IPEndPoint)_probe.LocalEndpoint).Port;
				_probe.Stop();
			}
			FLevels = _levels;
			FNotices = _notices ?? new string[0];
			Url = string.Format("http://127.0.0.1:{0}/", _port);
			FListener.Prefixes.Add(Url);
			FListener.Start();
			Task.Run(Serve);
		}

		public void Dispose()
		{
			FListener.Close();
		}

		private async Task Serve()
		{
			while (true) {
				HttpListenerContext _context;
				try {
					_context = await FListener.GetContextAsync();
				} catch {
					return;		// the listener was closed
				}
				_ = Task.Run(() => Reply(_context));
			}
		}

		private void Reply(HttpListenerContext _context)
		{
			object _reply;
			try {
				string _body = new StreamReader(_context.Request.InputStream, Encoding.UTF8).ReadToEnd();
				NameValueCollection _form = HttpUtility.ParseQueryString(_body);
				string _command = _context.Request.Url.AbsolutePath.Trim('/');
				lock (FLock)
					_reply = new { data = Run(_command, _form) };
			} catch (Exception _e) {
				_reply = new { error = _e.Message };
			}
			try {
				byte[] _bytes = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(_reply));
				_context.Response.ContentType = "application/json";
				_context.Response.ContentLength64 = _bytes.Length;
				_context.Response.OutputStream.Write(_bytes, 0, _bytes.Length);
				_context.Response.Close();
			} catch {}		// the client went away or the listener was closed
		}

		private object Run(string _command, NameValueCollection _form)
		{
			if (_command == "Login") {
				string _device = _form["Device_ID"] ?? "";
				TUser _new_user;
				if (!FDevices.TryGetValue(_device, out _new_user)) {
					_new_user = new TUser() { Id = Guid.NewGuid().ToString("N") };
					FUsers.Add(_new_user);
					FDevices[_device] = _new_user;
				}
				return new { Id = _new_user.Id, Hints = _new_user.Hints };
			}
			TUser _user = FUsers.FirstOrDefault(u => u.Id == _form["Id"]);
			if (_user == null)
				throw new Exception("Unknown user");
			switch (_command) {
			case "Title_Data":
				return new {
					Total_CC = FLevels + 1,
					Hints = _user.Hints,
					Pages = Enumerable.Range(0, (FLevels - 1) / PAGE_SIZE + 1).Select(p => new { Page = p, Level_Pass_CC = Pass_Count(_user, p) }).ToArray(),
					Memos = FNotices,
					LeaderBoard = _user.Total > 0 ? Rank_Of(_user) : null
				};
			case "Level_Page_Data": {
				int _page = int.Parse(_form["Page"]);
				StringBuilder _stars = new StringBuilder();
				for (int i = 1; i <= PAGE_SIZE; i++)
					_stars.Append(Best_Stars(_user, _page * PAGE_SIZE + i));
				return new { Page = _page, Level_Pass_CC = Pass_Count(_user, _page), Stars = _stars.ToString() };
			}
			case "Play_Game": {
				int _level = int.Parse(_form["Level"]);
				if (_level == 0) {
					_level = 1;
					while (Best_Stars(_user, _level) > 0)
						_level++;
				}
				if (_level < 1 || _level > FLevels)
					throw new Exception("No such level");
				return new { Level = _level, Level_Data = Board(_level) };
			}
			case "Update_LeaderBoard": {
				int _level = int.Parse(_form["Level"]);
				int _star = int.Parse(_form["Star"]);
				if (_star > Best_Stars(_user, _level))
					_user.Stars[_level] = _star;
				return Rank_Of(_user);
			}
			case "LeaderBoard_Data":
				return new {
					Total_CC = FUsers.Count,
					Users = Ranking().Take(10).Select((u, i) => new { Idx = i, Id = u.Id, Star = u.Total }).ToArray()
				};
			case "Buy_Item": {
				string _item = _form["Item_Type"];
				if (_item != "Free_Hints")
					throw new Exception("No payment service");
				_user.Hints += 5;
				return new { Item_Type = _item, Hints = _user.Hints };
			}
			}
			throw new Exception("Unknown command");
		}

		private int Best_Stars(TUser _user, int _level)
		{
			int _star;
			return _user.Stars.TryGetValue(_level, out _star) ? _star : 0;
		}

		private int Pass_Count(TUser _user, int _page)
		{
			return _user.Stars.Count(s => s.Value > 0 && (s.Key - 1) / PAGE_SIZE == _page);
		}

		// Users by total stars, most first; ties keep the order of creation (OrderBy is stable).
		private List<TUser> Ranking()
		{
			return FUsers.OrderByDescending(u => u.Total).ToList();
		}

		private object Rank_Of(TUser _user)
		{
			return new { Idx = Ranking().IndexOf(_user), Star = _user.Total, Total_CC = FUsers.Count };
		}

		// The level's board: 8 rows of 8 digits, the same for the same level.
		private static string Board(int _level)
		{
			Random _random = new Random(_level);
			StringBuilder _board = new StringBuilder();
			for (int y = 0; y < 8; y++) {
				for (int x = 0; x < 8; x++)
					_board.Append((char)('0' + _random.Next(5)));
				if (y < 7)
					_board.Append('\n');
			}
			return _board.ToString();
		}
	}
}
