/*
 * Plays sound effects: each private parameterless method hands one clip from
 * TPlay_Sushi_Window.Instance to THelper.PlaySound.
 */
using UnityEngine;

public class TTitle_PlayAnime_AudioClip : MonoBehaviour 
{
	void Start(){}
	void Update(){}
	/// <summary>
	/// Each method reads its clip from Instance only when called, so that instance must already be
	/// set by then.
	/// </summary>
	private void Play_Swoosh_AudioClip() {
		THelper.PlaySound(TPlay_Sushi_Window.Instance.Swoosh_AudioClip);
	}
	private void Play_Sushi_Down_AudioClip() {
		THelper.PlaySound(TPlay_Sushi_Window.Instance.Sushi_Down_AudioClip);
	}
	private void Play_Star_AudioClip() {
		THelper.PlaySound(TPlay_Sushi_Window.Instance.Star_AudioClip);
	}
	private void Play_Chef_Exultation_1_AudioClip() {
		THelper.PlaySound(TPlay_Sushi_Window.Instance.Chef_Exultation_1_AudioClip);
	}
	private void Play_Chef_Exultation_3_AudioClip() {
		THelper.PlaySound(TPlay_Sushi_Window.Instance.Chef_Exultation_3_AudioClip);
	}
	private void Play_FaderIn_AudioClip() {
		THelper.PlaySound(TPlay_Sushi_Window.Instance.FaderIn_AudioClip);
	}
} // TTitle_PlayAnime_AudioClip
