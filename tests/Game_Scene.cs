using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The title scene as the player builds it, against a server stand-in started in-process, driven as a person
/// drives the player: frames, clicks, keys, texts.
/// </summary>
public sealed class Game_Scene : IDisposable
{
	public GameServer.Game_Server Server;
	public List<string> Output = new List<string>();

	public Game_Scene(int _levels = 2500, params string[] _notices) : this(new GameServer.Game_Server(0, _levels, _notices))
	{
	}
	private Game_Scene(GameServer.Game_Server _server) : this(_server.Url)
	{
		Server = _server;
	}
	/// <summary>A scene against _url (a server that may not be there).</summary>
	public Game_Scene(string _url)
	{
		Fresh_Statics();
		Host.Reset();
		Host.Output = Output.Add;
		Title_Scene.Build(_url);
	}
	/// <summary>Started: logged in, the title data read and the levels window shown.</summary>
	public static Game_Scene Started(int _levels = 2500, params string[] _notices)
	{
		Game_Scene _scene = new Game_Scene(_levels, _notices);
		_scene.Until(Ready);
		return _scene;
	}
	/// <summary>The levels window is shown and nothing is awaited.</summary>
	public static bool Ready() { return Shown("Levels_Window") && !Shown("Busy_Window"); }

	// Each test starts as a new run of the game: the scripts' and plugins' statics as they first were.
	private static Dictionary<FieldInfo, object> FFirst_Statics;
	private static void Fresh_Statics()
	{
		if (FFirst_Statics == null) {
			FFirst_Statics = new Dictionary<FieldInfo, object>();
			foreach (Type _type in new[] { typeof(THelper), typeof(LeanTween) }.SelectMany(_t => _t.Assembly.GetTypes()).Where(_t => !_t.ContainsGenericParameters)) {
				foreach (FieldInfo _f in _type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (!_f.IsLiteral && !_f.IsInitOnly) FFirst_Statics[_f] = _f.GetValue(null);
				}
			}
		}
		foreach (KeyValuePair<FieldInfo, object> _pair in FFirst_Statics) _pair.Key.SetValue(null, _pair.Value);
	}

	public static bool Shown(string _name) { return GameObject.Find(_name) != null; }

	/// <summary>Runs frames until _done, a bounded number; a server reply takes real time, so it sleeps a little.</summary>
	public void Until(Func<bool> _done, int _max_frames = 900)
	{
		for (int i = 0; i < _max_frames && !_done(); i++) {
			Host.Run_Frame();
			Thread.Sleep(2);
		}
		Assert.True(_done(), "waited in vain; screen:\n" + Player.Screen_Text() + string.Join("\n", Output));
	}

	public void Click(string _name, int _n = 1)
	{
		Button _button = Player.Find_Button(_name, _n);
		Assert.True(_button != null, "no active button " + _name + "; screen:\n" + Player.Screen_Text());
		Assert.True(_button.interactable, _name + " is locked");
		_button.onClick.Invoke();
		Host.Run_Frame();
	}

	public void Key(KeyCode _key)
	{
		Host.Press_Key(_key);
		Host.Run_Frame();
	}

	/// <summary>The text of the first active object of that name.</summary>
	public string Text(string _name)
	{
		GameObject _o = GameObject.Find(_name);
		Assert.True(_o != null, "no active " + _name + "; screen:\n" + Player.Screen_Text());
		return _o.GetComponent<Text>().text;
	}

	public void Dispose()
	{
		Host.Reset();
		if (Server != null) Server.Dispose();
	}
}
