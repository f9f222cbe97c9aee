// Replacement for the MusicManager plugin: own code written from the callers.
using UnityEngine;

namespace Miscellaneous
{
	/// <summary>
	/// One music track. Nothing is heard here: what plays is printed through Host.Output, and the
	/// fades, volume and looping do nothing.
	/// </summary>
	public static class MusicManager
	{
		// Null when no track plays, or when the track's clip was not found.
		private static AudioClip FClip;
		private static bool FPaused;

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
			FPaused = false;
			Host.Output("music: " + _name);
		}

		public static void stop(float _fadeOut)
		{
			if (FClip != null) Host.Output("music stopped");
			FClip = null;
			FPaused = false;
		}

		public static void pause()
		{
			if (FClip != null && !FPaused) Host.Output("music paused");
			FPaused = true;
		}

		public static void unpause()
		{
			if (FClip != null && FPaused) Host.Output("music resumed");
			FPaused = false;
		}

		public static bool isPlaying()
		{
			return FClip != null && !FPaused;
		}

		public static void setVolume(float _volume, float _fade)
		{
		}

		public static void setLoop(bool _loop)
		{
		}
	}
}
