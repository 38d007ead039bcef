/*
 * Setup caches GameManager and the car's Rigidbody, and FlailSetup caches the ball and chain
 * bodies; both must run before Reset or a pause, which use them. Pausing makes the car and ball
 * kinematic and saves their velocities, and resuming restores them. Drag is normalDrag, iceDrag or
 * speedModeDrag, and onIce remembers the ice state so that speed mode ends on the right drag.
 */
using UnityEngine;

/// <summary>
/// The vehicle's bodies, drags and particles: reset at a spawn, held during pauses, and changed
/// by speed mode, ice, a wreck and the time running out.
/// </summary>
public class VehicleMovement : MonoBehaviour {
	private static VehicleMovement instance;

	public Rigidbody rb;
	public Rigidbody[] flailChainRB;
	public Transform flailChain;
	public ParticleSystem dustParticles;
	public ParticleSystem speedModeParticles;
	public ParticleSystem wreckParticles;
	public GameObject borderFlash;
	public float normalDrag = 1f;
	public float iceDrag = 0.1f;
	public float speedModeDrag = 0.5f;
	public float chainRestDrag = 10f;
	public float speedModeTime = 5f;

	private Rigidbody ballRB;
	private GameManager game;
	private bool onIce;
	private Vector3 pausedVelocity, pausedBallVelocity;

	public void Setup(){
		game = GameManager.Instance;
		rb = GetComponent<Rigidbody> ();
	}

	public void FlailSetup(){
		ballRB = Flail.Instance.GetComponent<Rigidbody> ();
		flailChainRB = flailChain.GetComponentsInChildren<Rigidbody> ();
	}

	public void SetBallKinematic(bool kinematic){
		ballRB.isKinematic = kinematic;
	}

	public void Reset(int spawnIndex){
		// spawnIndex must be a valid index into game.spawn.
		transform.position = game.spawn[spawnIndex].position;
		// The car and ball stay kinematic and still at the spawn until something makes them
		// dynamic again; each chain link gets chainRestDrag.
		rb.isKinematic = true;
		rb.velocity = Vector3.zero;
		SetBallKinematic (true);
		ballRB.velocity = Vector3.zero;
		foreach (Rigidbody link in flailChainRB) {
			link.velocity = Vector3.zero;
			link.drag = chainRestDrag;
		}
		// Also replaces any leftover speed-mode drag with normalDrag.
		SetOnIce (false);
		dustParticles.Stop ();
		speedModeParticles.Stop ();
		wreckParticles.Stop ();
	}

	public void StartSpeedMode(){
		game.speedMode = true;
		// Adds rather than sets, so a second boost extends the first: 3 s left plus speedModeTime
		// 5 gives 8.
		game.speedTime += speedModeTime;
		Music.Instance.PlayBGMPowerup ();
		rb.drag = speedModeDrag;
	}

	public void StopSpeedMode(){
		// Drag returns to iceDrag or normalDrag from the remembered ice state; game.speedMode
		// itself isn't cleared here.
		SetOnIce (onIce);
	}

	public void PlaySpeedModeParticles(){
		speedModeParticles.Play ();
	}

	public void StopSpeedModeParticles(){
		speedModeParticles.Stop ();
	}

	/// <summary>
	/// Holds the bodies still and keeps their velocity for OnResumeGame.
	/// </summary>
	public void OnPauseGame(){
		pausedVelocity = rb.velocity;
		pausedBallVelocity = ballRB.velocity;
		rb.isKinematic = true;
		SetBallKinematic (true);
		dustParticles.Pause ();
	}

	public void OnResumeGame(){
		rb.isKinematic = false;
		SetBallKinematic (false);
		// Restores the velocities saved by OnPauseGame once the bodies are dynamic again.
		rb.velocity = pausedVelocity;
		ballRB.velocity = pausedBallVelocity;
		dustParticles.Play ();
	}

	public void SetOnIce(bool ice){
		onIce = ice;
		rb.drag = ice ? iceDrag : normalDrag;
	}

	public void WreckVehicle(){
		rb.velocity = Vector3.zero;
		wreckParticles.Play ();
		dustParticles.Stop ();
	}

	public void EndInBorderFlash(){
		// Only deactivates borderFlash.
		borderFlash.SetActive (false);
	}

	public void TimeOver(){
		// Only the car is stopped; the ball and chain bodies keep their velocities.
		rb.velocity = Vector3.zero;
	}

	public static VehicleMovement Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<VehicleMovement> ();
			}
			return instance;
		}
	}
}
