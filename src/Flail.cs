/*
 * The ball explodes a building it hits only after the round has started and before it is over.
 * Each powerup changes the ball's scale, the ground and ice, or the laser beam at once, then
 * starts EndAfterPowerup with its own undo. Reset stops every pending undo and runs all three
 * right away.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The flail's ball: smashes buildings and runs the big flail, freeze and laser powerups.
/// </summary>
public class Flail : MonoBehaviour {
	private static Flail instance;

	public bool laserMode;
	public float bigFlailScale = 2f;
	public float powerupDuration = 5f;

	private GameManager game;
	private LaserBeam laserBeam;
	private Vector3 normalScale;

	void Awake(){
		game = GameManager.Instance;
		laserBeam = LaserBeam.Instance;
		// The scale at Awake is the base for the big flail, so activating it again sets the same
		// doubled scale rather than growing further.
		normalScale = transform.localScale;
	}

	void OnCollisionEnter(Collision collision){
		Building building = collision.gameObject.GetComponent<Building> ();
		if (building != null && game.roundStarted && !game.roundOver) {
			building.StartExploding ();
		}
	}

	public void PowerupBigFlailActivate(){
		transform.localScale = normalScale * bigFlailScale;
		StartCoroutine (EndAfterPowerup (EndBigFlail));
	}

	public void PowerupFreezeActivate(){
		game.groundRenderer.material.mainTexture = game.groundTextureFreeze;
		VehicleMovement.Instance.SetOnIce (true);
		StartCoroutine (EndAfterPowerup (EndFreeze));
	}

	public void PowerupLaserActivate(){
		laserMode = true;
		laserBeam.gameObject.SetActive (true);
		StartCoroutine (EndAfterPowerup (EndLaser));
	}

	/// <summary>
	/// Counts the powerup's time only while the game is unpaused.
	/// </summary>
	private IEnumerator EndAfterPowerup(System.Action end){
		float elapsedTime = 0;
		// With powerupDuration 5 at 30 frames a second, this ends after about 150 unpaused frames;
		// paused frames add nothing.
		while (elapsedTime < powerupDuration) {
			if (!game.Paused) {
				elapsedTime += Time.deltaTime;
			}
			yield return null;
		}
		end ();
	}

	private void EndBigFlail(){
		transform.localScale = normalScale;
	}

	private void EndFreeze(){
		game.groundRenderer.material.mainTexture = game.groundTexture;
		VehicleMovement.Instance.SetOnIce (false);
	}

	private void EndLaser(){
		laserMode = false;
		laserBeam.gameObject.SetActive (false);
		AudioEffects.Instance.audioSource_POWERUPS.loop = false;
		AudioEffects.Instance.audioSource_POWERUPS.Stop ();
	}

	public void Reset(){
		// Coroutines stop first, so no pending undo fires after the reset.
		StopAllCoroutines ();
		EndBigFlail ();
		EndFreeze ();
		EndLaser ();
	}

	public static Flail Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<Flail> ();
			}
			return instance;
		}
	}
}
