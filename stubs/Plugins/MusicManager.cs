// Replacement for the MusicManager plugin: own code written from the callers.
using UnityEngine;

namespace Miscellaneous
{
	/// <summary>
	/// One music track. Nothing is heard here: what plays is printed through Host.Output, and the
	/// fades are instantaneous.
	/// </summary>
	public static class MusicManager
	{
		private static AudioClip FClip;
		private static bool FPlaying;
		private static bool FPaused;
		private static float FVolume = 1;
		private static bool FLoop;

		public static void play(AudioClip _clip, float _fadeOut, float _fadeIn)
		{
			Start_Track(_clip, _clip.name);
		}

		/// <summary>
		/// Plays the clip at _name under the Resources, e.g. "Bgm/Title".
		/// </summary>
		public static void play(string _name, float _fadeOut, float _fadeIn)
		{
			Start_Track(Resources.Load<AudioClip>(_name), _name);
		}

		private static void Start_Track(AudioClip _clip, string _name)
		{
			FClip = _clip;
			FPlaying = true;
			FPaused = false;
			Host.Output("music: " + _name);
		}

		public static void stop(float _fadeOut)
		{
			if (FPlaying) Host.Output("music stopped");
			FClip = null;
			FPlaying = false;
			FPaused = false;
		}

		public static void pause()
		{
			if (FPlaying && !FPaused) Host.Output("music paused");
			FPaused = true;
		}

		public static void unpause()
		{
			if (FPlaying && FPaused) Host.Output("music resumed");
			FPaused = false;
		}

		public static bool isPlaying()
		{
			return FPlaying && !FPaused;
		}

		public static void setVolume(float _volume, float _fade)
		{
			FVolume = _volume;
		}

		public static void setLoop(bool _loop)
		{
			FLoop = _loop;
		}
	}
}
