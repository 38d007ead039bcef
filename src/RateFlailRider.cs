using UnityEngine;

/// <summary>
/// The prompt that asks the player to rate the game.
/// </summary>
public class RateFlailRider : MonoBehaviour {
	private static RateFlailRider instance;

	public bool asking;
	public GameObject prompt;

	public void SkippedRateUs(){
		prompt.SetActive (false);
		asking = false;
	}

	public static RateFlailRider Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<RateFlailRider> ();
			}
			return instance;
		}
	}
}
