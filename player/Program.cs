/*
 * Runs the title scene from the console, one typed command at a time. Main takes the server
 * address from its first argument; without one it creates a GameServer.Game_Server and uses that
 * object's Url. A background thread queues console lines. A frame loop, paced by Host.Frame_Time,
 * takes one queued command at a time. Run carries out the command and returns how long to hold off
 * the next one. Screen_Text then prints the Canvas windows with their texts and buttons.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part for the title scene, runs frames at 30 a second and reads commands,
/// one a line. With no server address it starts the server stand-in on a free port of this machine.
/// </summary>
public static class Player
{
	public static int Main(string[] _args)
	{
		GameServer.Game_Server _server = null;
		string _url = _args.Length > 0 ? _args[0] : null;
		if (_url == null) {
			_server = new GameServer.Game_Server();
			_url = _server.Url;
			Console.WriteLine("server stand-in: " + _url);
		}
		Console.WriteLine("commands: click NAME [N], key escape, scroll NAME POSITION, wait SECONDS, show, quit");

		BlockingCollection<string> _lines = new BlockingCollection<string>();
		// Console.ReadLine blocks, so it runs on a background thread that does not keep the
		// process alive after Main returns.
		new Thread(() => {
			string _line;
			while ((_line = Console.ReadLine()) != null) _lines.Add(_line);
			// When input ends, a final "quit" is queued so the loop stops instead of waiting for
			// lines that will never come.
			_lines.Add("quit");
		}) { IsBackground = true }.Start();

		Host.Reset();
		Title_Scene.Build(_url);
		Stopwatch _clock = Stopwatch.StartNew();
		double _next_frame = 0;
		double _busy_until = 0;
		while (!Host.Quit_Requested) {
			string _command;
			// After "wait 2" taken at second 5, _busy_until becomes 7, and later lines stay queued
			// until then.
			if (_clock.Elapsed.TotalSeconds >= _busy_until && _lines.TryTake(out _command)) {
				if (_command.Trim() == "quit") break;
				_busy_until = _clock.Elapsed.TotalSeconds + Run(_command);
				// One frame runs between the command and the printout.
				Host.Run_Frame();
				Console.Write(Screen_Text());
			}
			// _next_frame advances by a fixed step, so frames keep a steady cadence. When the loop
			// falls behind, _wait is negative and frames run back to back until it catches up.
			double _wait = _next_frame - _clock.Elapsed.TotalSeconds;
			if (_wait > 0) Thread.Sleep(TimeSpan.FromSeconds(_wait));
			_next_frame += Host.Frame_Time;
			Host.Run_Frame();
		}
		// Only a server that Main created itself is disposed.
		if (_server != null) _server.Dispose();
		return 0;
	}

	/// <summary>Carries out one command; returns how many seconds to wait before the next.</summary>
	public static float Run(string _command)
	{
		// Empty entries are dropped, so repeated spaces between words are harmless.
		string[] _words = _command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (_words.Length == 0 || _words[0] == "show") return 0;
		switch (_words[0]) {
		case "click":
			// N counts from 1, so "click OK_Button 2" picks the second active OK_Button.
			int _n = _words.Length > 2 ? int.Parse(_words[2]) : 1;
			Button _button = Find_Button(_words[1], _n);
			// A button that is not interactable is reported and not invoked.
			if (_button == null) Console.WriteLine("no active button " + _words[1]);
			else if (!_button.interactable) Console.WriteLine(_words[1] + " is locked");
			else _button.onClick.Invoke();
			return 0;
		case "key":
			// The key name is matched case-insensitively, so "escape" gives KeyCode.Escape.
			Host.Press_Key((KeyCode)Enum.Parse(typeof(KeyCode), _words[1], true));
			return 0;
		case "scroll":
			GameObject _o = GameObject.Find(_words[1]);
			EnhancedScroller _scroller = _o == null ? null : _o.GetComponent<EnhancedScroller>();
			if (_scroller == null) Console.WriteLine("no active scroller " + _words[1]);
			else _scroller.ScrollPosition = float.Parse(_words[2], CultureInfo.InvariantCulture);
			return 0;
		case "wait":
			// The invariant culture makes "0.5" parse the same on every locale.
			return float.Parse(_words[1], CultureInfo.InvariantCulture);
		}
		Console.WriteLine("unknown command: " + _command);
		return 0;
	}

	/// <summary>The _n-th active button named _name, or null.</summary>
	public static Button Find_Button(string _name, int _n)
	{
		// FindObjectsOfType returns only active objects. Skip(_n - 1) then steps over the earlier
		// matches in the order it gives.
		return UnityEngine.Object.FindObjectsOfType(typeof(Button)).Cast<Button>().Where(_b => _b.name == _name).Skip(_n - 1).FirstOrDefault();
	}

	/// <summary>Each active child of the Canvas, topmost first, with its active texts and buttons.</summary>
	public static string Screen_Text()
	{
		StringBuilder _text = new StringBuilder("---- screen ----\n");
		GameObject _canvas = GameObject.Find("Canvas");
		// Later siblings draw over earlier ones, and windows move themselves last when shown, so
		// walking backwards lists the top window first.
		for (int i = _canvas.transform.childCount - 1; i >= 0; i--) {
			GameObject _window = _canvas.transform.GetChild(i).gameObject;
			if (!_window.activeSelf) continue;
			_text.AppendLine("[" + _window.name + "]");
			Print(_window, _text, "  ");
		}
		return _text.ToString();
	}
	private static void Print(GameObject _o, StringBuilder _text, string _indent)
	{
		// A button becomes one line holding all its child texts, and its children are not walked
		// further.
		Button _button = _o.GetComponent<Button>();
		if (_button != null) {
			// Empty labels are dropped, so texts "Play" and "" give just "Play".
			string _labels = string.Join(" | ", _o.GetComponentsInChildren<Text>().Select(_t => _t.text).Where(_t => _t != string.Empty));
			_text.AppendLine(_indent + "<" + _o.name + ">" + (_button.interactable ? "" : " (locked)") + (_labels == string.Empty ? "" : " " + Flat(_labels)));
			return;
		}
		Text _label = _o.GetComponent<Text>();
		if (_label != null && _label.text != string.Empty) _text.AppendLine(_indent + _o.name + ": " + Flat(_label.text));
		for (int i = 0; i < _o.transform.childCount; i++) {
			GameObject _child = _o.transform.GetChild(i).gameObject;
			if (_child.activeSelf) Print(_child, _text, _indent);
		}
	}
	/// <summary>
	/// "A\nB" becomes "A / B", keeping each entry on one line.
	/// </summary>
	private static string Flat(string _text) { return _text.Replace("\n", " / "); }
}
