/*
 * Shakes its own transform around the local position captured in Awake, with a new random offset
 * each frame, and returns it to that position once the time is up.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the camera it sits on.
/// </summary>
public class ScreenShake : MonoBehaviour {
	private static ScreenShake instance;

	private Vector3 restPosition;
	private GameManager game;

	void Awake(){
		restPosition = transform.localPosition;
		game = GameManager.Instance;
	}

	public void WreckShake(float amount, float duration){
		StartCoroutine (Shake (amount, duration));
	}

	private IEnumerator Shake(float amount, float duration){
		float elapsedTime = 0;
		// Elapsed time grows only while the game isn't paused, so a pause lengthens the shake and
		// holds the last offset.
		while (elapsedTime < duration) {
			if (!game.Paused) {
				elapsedTime += Time.deltaTime;
				transform.localPosition = restPosition + Random.insideUnitSphere * amount;
			}
			yield return null;
		}
		transform.localPosition = restPosition;
	}

	public static ScreenShake Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<ScreenShake> ();
			}
			return instance;
		}
	}
}
