/*
 * Holds the game's clips and four sources, and plays a clip either once with PlayOneShot or looped
 * through Loop, which makes the clip the source's own and restarts playback; Instance finds the
 * object on first use and keeps it.
 */
using UnityEngine;

/// <summary>
/// The game's sound effects and the sources they play on.
/// </summary>
public class AudioEffects : MonoBehaviour {
	private static AudioEffects instance;

	public AudioClip coin, clock;
	public AudioClip powerupSpeedCollected, powerupFreezeCollected, powerupBigFlailCollected, powerupLaser;
	public AudioClip explosionSmall, explosionMedium, explosionBig, explosionTree;
	public AudioClip aC_ticktock, aC_timeOver, aC_click, aC_release, aC_engineStart;

	public AudioSource audioSource_UI;
	public AudioSource audioSource_POWERUPS;
	public AudioSource audioSource_CASH;
	public AudioSource audioSource_ENGINE;

	public void PlayOnClick(){
		audioSource_UI.PlayOneShot (aC_click);
	}

	public void PlayOnRelease(){
		audioSource_UI.PlayOneShot (aC_release);
	}

	public void PlayCashAudio(AudioClip clip){
		audioSource_CASH.PlayOneShot (clip);
	}

	public void PlayPowerupAudio(AudioClip clip){
		audioSource_POWERUPS.PlayOneShot (clip);
	}

	public void LaserPowerupActivate(){
		Loop (audioSource_POWERUPS, powerupLaser);
	}

	public void LoopUIAudio(AudioClip clip){
		Loop (audioSource_UI, clip);
	}

	/// <summary>
	/// Setting the clip replaces whatever the source looped before; the loop runs until the source
	/// is stopped or loop is cleared, as Flail.EndLaser does for the powerups source.
	/// </summary>
	private void Loop(AudioSource source, AudioClip clip){
		source.clip = clip;
		source.loop = true;
		source.Play ();
	}

	public void PlayEngineStart(){
		audioSource_ENGINE.PlayOneShot (aC_engineStart);
	}

	public static AudioEffects Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<AudioEffects> ();
			}
			return instance;
		}
	}
}
