/*
 * Checks THelper's static helpers for formatting, parsing, colour, angles, settings, sound and the
 * banner, using fixed inputs and expected outputs. Most tests call THelper directly. The tests
 * that touch PlayerPrefs, audio or ads build a Game_Scene first, so the statics and Host start
 * fresh and the output lines can be read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// THelper's rules, as its comments state them.
public class THelper_Tests
{
	[Fact]
	public void Time_and_number_formats()
	{
		// 75.25 s reads 01:15.25, and an hour stays in minutes as 60:00.00.
		Assert.Equal(new[] { "01:15.25", "60:00.00" }, new[] { 75.25f, 3600 }.Select(THelper.Print_Timer));
		// A negative time reads as zero and 86400 s as 24:00:00; past a day, 129600 s reads as 1.5
		// days.
		Assert.Equal(new[] { "00:00:00", "01:02:05", "24:00:00", "1.5Day" }, new long[] { -5, 3725, 86400, 129600 }.Select(THelper.Print_Hour_Time));
		// Thousands take K and millions M; a zero decimal is dropped, so 1000 reads 1K but 1500
		// reads 1.5K.
		Assert.Equal(new[] { "999", "1K", "1.5K", "2.5M" }, new[] { 999, 1000, 1500, 2500000 }.Select(THelper.Print_KM_Number));
		Assert.Equal("3G", THelper.Print_KM_Number(3000000000L));
		// The sign comes before the dollar and thousands are grouped; zero has no sign.
		Assert.Equal(new[] { "$ 0", "+ $1,234,567", "- $1,500" }, new long[] { 0, 1234567, -1500 }.Select(THelper.Print_Win_Chip));
		Assert.Equal(new[] { "-$1.5K", "$999" }, new long[] { -1500, 999 }.Select(THelper.Print_Chip));
		// Local time on a 12-hour clock; past three days the full date.
		var _date = new DateTime(2020, 5, 6, 13, 4, 5, DateTimeKind.Local);
		// 13:04:05 local prints as 01:04:05 on the 12-hour clock.
		Assert.Equal("2020-05-06 01:04:05", THelper.Print_DateTime_Hour((int)new DateTimeOffset(_date).ToUnixTimeSeconds()));
		Assert.Equal("2020-05-06 01:04:05", THelper.Print_DateTime(_date));
		// Text that isn't a date gives an empty string.
		Assert.Equal("", THelper.Print_DateTime("no date"));
	}

	[Theory, InlineData(-60, "Now"), InlineData(1, "one second ago"), InlineData(30, "30 seconds ago"), InlineData(90, "a minute ago"),
		InlineData(600, "10 minutes ago"), InlineData(3600, "an hour ago"), InlineData(18000, "5 hours ago"), InlineData(108000, "yesterday"),
		InlineData(180000, "2 days ago")]
	public void Recent_dates_read_as_time_ago(int _seconds, string _text)
	{
		// The input is seconds before now: -60 lies in the future and reads Now, 108000 s (30 h)
		// reads yesterday, and 180000 s (50 h) reads 2 days.
		Assert.Equal(_text, THelper.Print_DateTime(DateTime.Now.AddSeconds(-_seconds)));
	}

	[Fact]
	public void MD5_and_address_checks()
	{
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", THelper.MD5Hash("abc"));
		Assert.True(THelper.IsEmail("a.b-c@d.example.com") && THelper.IsEmail("x@[10.0.0.1]"));
		// A five-letter top-level domain, a missing @ and null all give false, without throwing.
		Assert.False(THelper.IsEmail("a@b.abcde") || THelper.IsEmail("a.example.com") || THelper.IsEmail(null));
		// Only http and https count, and an address inside other text is found.
		Assert.True(THelper.IsUrl("https://a.example/x?y=1") && THelper.IsUrl("see http://a.b here"));
		Assert.False(THelper.IsUrl("ftp://a.example") || THelper.IsUrl(""));
	}

	[Fact]
	public void Colours_and_ranks()
	{
		// The alpha is left out of the hex.
		Assert.Equal("FF8000", THelper.ColorToHex(new Color32(255, 128, 0, 9)));
		Assert.Equal(new Color(1, 128 / 255f, 0), THelper.HexToColor("FF8000"));
		Assert.Equal(new Color(1, 0, 0), THelper.HtmlStringToColor("#FF0000"));
		Color _color = new Color(1, 0.5f, 0.2f, 0.7f);
		Assert.Equal(new Color(0.5f, 0.25f, 0.1f, 0.7f), THelper.Get_Larp_Color(_color, 0.5f));
		// The RGB channels are scaled by t with the alpha kept; t above 1 returns the colour
		// unchanged.
		Assert.Equal(_color, THelper.Get_Larp_Color(_color, 2));
		Assert.Equal(new Color(1, 0.5f, 0.2f, 0.3f), THelper.SetColorAlhpa(_color, 0.3f));
		// The first argument is a 0-based index; with false, index 9 reads #10 while index 8 still
		// reads 9th, and -1 reads ---.
		Assert.Equal(new[] { "1st", "2nd", "3rd", "9th", "10th", "#10", "---" },
			new[] { (0, false), (1, false), (2, false), (8, false), (9, true), (9, false), (-1, true) }.Select(_r => THelper.Print_Rank(_r.Item1, _r.Item2)));
	}

	[Theory, InlineData(100, 100), InlineData(360, 360), InlineData(725, 5), InlineData(-30, 330), InlineData(-400, 320)]
	public void ClampAngle_takes_whole_turns_off(float _angle, float _clamped)
	{
		// Whole turns come off: 725 - 720 = 5, -30 + 360 = 330 and -400 + 720 = 320, while 360
		// stays 360.
		Assert.Equal(_clamped, THelper.ClampAngle(_angle));
	}

	[Fact]
	public void Angles_turn_from_up_to_the_left_and_give_directions()
	{
		Vector3[] _around = { new Vector3(0, 4), new Vector3(-4, 0), new Vector3(0, -4), new Vector3(4, 0) };
		// Angles run counter-clockwise from up, so left is 90.
		Assert.Equal(new[] { 0.0, 90, 180, 270 }, _around.Select(_v => Math.Round(THelper.AngleInDeg(Vector3.zero, _v), 3)));
		// Direction codes from the first point to the second: up 0, left 6, down 4, right 2.
		Assert.Equal(new[] { 0, 6, 4, 2 }, _around.Select(_v => THelper.Get_Dir(Vector3.one, Vector3.one + _v)));
	}

	[Fact]
	public void Decode_WWW_Data_gives_the_data_or_null()
	{
		var _data = (Dictionary<string, object>)THelper.Decode_WWW_Data("{\"data\":{\"Id\":\"7\",\"Hints\":3}}");
		// The payload under "data" comes back, with JSON numbers as long.
		Assert.True((string)_data["Id"] == "7" && (long)_data["Hints"] == 3);
		// The assertion holds only if both an error body and non-JSON give null.
		Assert.Null(THelper.Decode_WWW_Data("{\"error\":\"x\"}") ?? THelper.Decode_WWW_Data("<html>"));
	}

	[Fact]
	public void Settings_are_kept_in_PlayerPrefs()
	{
		using (new Game_Scene()) {
			Assert.Equal(30, THelper.Screen_FrameRate);
			THelper.Screen_FrameRate = 100;
			// The rate defaults to 30, and values are kept within 15 to 60: 100 gives 60 and 5 is
			// stored as 15.
			Assert.Equal(60, Application.targetFrameRate);
			THelper.Screen_FrameRate = 5;
			Assert.Equal(15, PlayerPrefs.GetInt("Screen_FrameRate"));
			PlayerPrefs.SetFloat("Music_Volume", 0.7f);
			PlayerPrefs.SetFloat("Sound_Volume", 0.6f);
			Assert.Equal(new[] { 0.7f, 0.6f }, new[] { THelper.Music_Volume, THelper.Sound_Volume });
			THelper.Music_Flag = THelper.Sound_Flag = false;
			// With the flags off, both volumes read 0 whatever is stored.
			Assert.Equal(new[] { 0f, 0f }, new[] { THelper.Music_Volume, THelper.Sound_Volume });
			// "Sound" is read once, then kept.
			PlayerPrefs.SetFloat("Sound", 0.5f);
			Assert.Equal(0.5f, THelper.soundVolume);
			PlayerPrefs.SetFloat("Sound", 0.2f);
			Assert.Equal(0.5f, THelper.soundVolume);
			THelper.soundVolume = 0.3f;
			Assert.Equal(0.3f, PlayerPrefs.GetFloat("Sound"));
		}
	}

	[Fact]
	public void Sounds_play_on_the_listener_and_music_by_name()
	{
		using (var _scene = new Game_Scene()) {
			var _clip = Title_Scene.Clip("Ding");
			// Sounds play on the listener's object, Main Camera.
			Assert.Equal("Main Camera", THelper.PlaySound(_clip).name);
			Assert.Equal("sound: Ding", _scene.Output.Last());
			// The sound slider scales the sound once: at 0.05 it is still heard.
			PlayerPrefs.SetFloat("Sound_Volume", 0.05f);
			Assert.NotNull(THelper.PlaySound(_clip));
			_scene.Output.Clear();
			// A clip volume of 0.005 at slider 0.05 is too quiet, so nothing plays and nothing is
			// logged.
			Assert.Null(THelper.PlaySound(_clip, 0.005f));
			THelper.PlayMusic("Bgm/Title");
			THelper.PlayMusic("Bgm/Title");
			THelper.StopMusic();
			THelper.PlayMusic("Bgm/Title");
			Assert.True(THelper.isPlayMusic());
			THelper.Music_Flag = THelper.Sound_Flag = false;
			THelper.PlayMusic("Bgm/Waiting");
			Assert.Null(THelper.PlaySound(_clip));
			// The second PlayMusic of the playing track logs nothing, and with music off Waiting
			// isn't played.
			Assert.Equal(new[] { "music: Bgm/Title", "music stopped", "music: Bgm/Title" }, _scene.Output);
		}
	}

	[Fact]
	public void Banner_sets_AD_Height_unless_ads_are_removed()
	{
		using (new Game_Scene()) {
			Assert.Equal(59, THelper.AD_Height);   // 80 px * 800 / 1080
			THelper.Show_AdMob_Banner();
			Assert.True(THelper.Is_AdMob_Banner_Show());
			Assert.Equal(111, THelper.AD_Height);  // the stand-in's 150 px banner
			Assert.Equal(150, PlayerPrefs.GetFloat("AD_Height"));
			THelper.Remove_AD_Time = THelper.UnixTimeNow() + 60;
			// While Remove_AD_Time lies in the future, AD_Height is 0 and the banner isn't shown.
			Assert.Equal(0, THelper.AD_Height);
			THelper.Show_AdMob_Banner();
			Assert.False(THelper.Is_AdMob_Banner_Show());
		}
	}
}
