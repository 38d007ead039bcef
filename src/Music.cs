using UnityEngine;

/// <summary>
/// Background music: the city track, the powerup track, and a low-pass filter while paused.
/// </summary>
public class Music : MonoBehaviour {
	private static Music instance;

	public AudioSource bgm_normal;
	public AudioSource bgm_powerup;
	public AudioClip bgmCity;
	public AudioLowPassFilter lowPassFilter;

	public void PlayBGMPowerup(){
		bgm_normal.Pause ();
		bgm_powerup.Play ();
	}

	public void PauseBGMPowerup(){
		bgm_powerup.Pause ();
	}

	public void StopBGMPowerup(){
		bgm_powerup.Stop ();
	}

	public void UnPauseBGM(){
		bgm_normal.UnPause ();
	}

	public void LowPassFilterON(){
		lowPassFilter.enabled = true;
	}

	public void LowPassFilterOFF(){
		lowPassFilter.enabled = false;
	}

	public static Music Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<Music> ();
			}
			return instance;
		}
	}
}
