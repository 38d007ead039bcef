/*
 * Base for pickups kept in an object pool. Spawn activates the parent, places it and pops the
 * model in with a scale-up and a bounce. Collect disables the collider and shrinks the model while
 * flying it upward. It then waits for the particles to finish before returning the pickup to its
 * pool. Subclasses override Collect to add their effect, and every animation here stops advancing
 * while the game is paused.
 */
using UnityEngine;
using System.Collections;
using UI = FlailRider.UI;

public class Collectable : MonoBehaviour {

	public bool collected { get; private set; }
	public float shrinkSpeed, flySpeed;
	public GameObject particles;

	public ParticleSystem particleSystem;
	public bool pooled { get; set; }
	public GameObject model;

	public BoxCollider boxColl;

	private ObjectPool myPool;

	private Vector3 modelScale, modelPosition;
    protected GameManager game;

	protected float rotationsPerMinute = 50;

	/// <summary>
	/// Records the model's authored scale and offset as the values Spawn restores. myPool stays
	/// null when no ObjectPool is found among the parents.
	/// </summary>
	void Awake(){
		myPool = GetComponentInParent<ObjectPool> ();
		modelScale = model.transform.localScale;
		modelPosition = model.transform.localPosition;
		boxColl = GetComponent<BoxCollider> ();
        game = GameManager.Instance;
	}

	protected void DisableCollider(){
		boxColl.enabled = false;
	}

	public void Spawn(Vector3 position) {

		transform.parent.gameObject.SetActive (true);
		// Stopping coroutines first means a bounce or collect left over from the previous use
		// cannot keep driving the model.
		StopAllCoroutines ();
		collected = false;
		boxColl.enabled = true;

		particleSystem.Play (true);

		StartCoroutine (Scale (Vector3.zero, modelScale, 0.2f));
		model.transform.localPosition = modelPosition;

		transform.parent.position = position;
		StartCoroutine (Bounce(0.2f));

	}
	
	/// <summary>
	/// Elapsed time only grows while the game is unpaused, so a paused animation holds its pose and
	/// resumes where it left off.
	/// </summary>
	protected IEnumerator Scale(Vector3 start, Vector3 target, float length){
		float elapsedTime = 0;
		while (elapsedTime < length) {
			if( !game.Paused ) {
				elapsedTime += Time.deltaTime;
				elapsedTime = Mathf.Clamp (elapsedTime, 0, length);
				model.transform.localScale = Vector3.Lerp (start, target, elapsedTime / length);
			}
			yield return null;
		}
	}

	protected IEnumerator Move(Vector3 target, float length){
		Vector3 startPos = model.transform.localPosition;
		float elapsedTime = 0;
		while (elapsedTime < length) {
			if( !game.Paused ) {
				elapsedTime += Time.deltaTime;
				elapsedTime = Mathf.Clamp (elapsedTime, 0, length);
				model.transform.localPosition = Vector3.Lerp (startPos, target, elapsedTime / length);
			}
			yield return null;
		}
	}

	/// <summary>
	/// Rises 4 units with an ease-out curve, holds for 0.02 s, then falls back to the start with an
	/// ease-in curve.
	/// </summary>
	protected IEnumerator Bounce(float duration) {
		float elapsedTime = 0;
		Vector3 start = model.transform.localPosition;

		float height = 4;
		Vector3 target = start + (Vector3.up * height);

		while (elapsedTime < duration) {
			if( !game.Paused ) {
				elapsedTime += Time.deltaTime;
				
				if (elapsedTime > duration) {
					elapsedTime = duration;
				}
				model.transform.localPosition = start + Vector3.up * EaseOut (elapsedTime, 0, height, duration);
			}
			yield return null;
		}

		yield return new WaitForSeconds (0.02f);
		elapsedTime = 0;

		while (elapsedTime < duration) {
			if( !game.Paused ) {
				elapsedTime += Time.deltaTime;
				
				if (elapsedTime > duration) {
					elapsedTime = duration;
				}
				model.transform.localPosition = start + Vector3.up * EaseIn (elapsedTime, height, -height, duration);
			}
			yield return null;
		}
	}

	/// <summary>
	/// Exponential ease-out from b to b+c over d. With t=0.1, d=0.2, b=0 and c=4, it gives
	/// 4·(1−2^−5) = 3.875. At t==d it returns exactly b+c.
	/// </summary>
	private float EaseOut (float t, float b, float c, float d) {
		return (t == d) ? b + c : c * (-Mathf.Pow (2f, -10 * t / d) + 1) + b;
	}
	
	/// <summary>
	/// Exponential ease-in. With b=4 and c=−4, t=0 gives 4, t=d gives 0, and t=0.1, d=0.2 gives
	/// 4−4·2^−5 = 3.875.
	/// </summary>
	private float EaseIn (float t, float b, float c, float d) {
		return (t == 0) ? b : c * Mathf.Pow (2f, 10 * (t / d - 1)) + b;
	}

	protected void Rotate(){
		model.transform.Rotate (Vector3.up, 350 * Time.deltaTime, Space.World);
	}

	protected void Spin(){
		// Six times rpm is degrees per second: 50 rpm gives 300°/s, which is 360·50/60.
		model.transform.Rotate (0, 6 * rotationsPerMinute * Time.deltaTime, 0, Space.Self);
	}

	public void ResumeParticles(){
		if (particleSystem.isPaused)
			particleSystem.Play ();
	}

	/// <summary>
	/// Removes the pickup at once, without the collect animation, and clears its particles.
	/// </summary>
	public void Reset(){
		collected = false;

		boxColl.enabled = false;
		particleSystem.Stop (true);
		particleSystem.Clear (true);
		StopAllCoroutines ();
		transform.parent.gameObject.SetActive (false);
		if (myPool != null)
			myPool.ReturnObject (this);
	}

    protected virtual void Update() {
		if (!game.Paused) {
			Spin();
		}
	}
	
	/// <summary>
	/// The shrink runs alongside the upward move. Only the move is awaited, and then the loop waits
	/// until the particle system stops playing.
	/// </summary>
	private IEnumerator CollectCoroutine(){
		StartCoroutine (Scale (modelScale, Vector3.zero, 0.2f));
		UI.Instance.FlashScreenCollectable (0.02f);
		yield return StartCoroutine (Move (Vector3.up * 15, 0.3f));

		while (particleSystem.isPlaying) {
			yield return null;
		}

		if (myPool != null)
			myPool.ReturnObject (this);
		transform.parent.gameObject.SetActive (false);
	}


	/// <summary>
	/// StopAllCoroutines cancels a spawn bounce still running, so it cannot fight the collect
	/// animation.
	/// </summary>
	public virtual void Collect(){

		collected = true;
		particleSystem.Stop (true);
		DisableCollider ();
		StopAllCoroutines ();
		StartCoroutine (CollectCoroutine ());
	}
}
