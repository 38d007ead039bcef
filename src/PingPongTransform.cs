using UnityEngine;
using System.Collections;

/// <summary>
///   Scales the transform back and forth between a minimum and maximum scale.
/// </summary>
public class PingPongTransform: MonoBehaviour
{
	public bool startOnAwake;

	public Vector3 minScale = Vector3.zero;
	public Vector3 maxScale = Vector3.one;
	public float interval = 1f;
	private bool doScale = true;
	private Vector3 initialScale;

	void Start()
	{
		initialScale = transform.localScale;
		if(startOnAwake)
		{
			StartPingPong();
		}
	}
	
	void Update()
	{
		if(doScale)
		{
			// PingPong yields 0..interval, and Lerp clamps t to 0..1. With interval 1 the scale
			// goes min to max and back every 2 s. A larger interval holds at maxScale for part of
			// each cycle. A smaller one never reaches maxScale.
			transform.localScale = Vector3.Lerp(minScale, maxScale, Mathf.PingPong(Time.time, interval));
		}
	}

	/// <summary>
	/// Start scaling.
	/// </summary>
	public void StartPingPong()
	{
		// Cancels any settle still running, so it cannot overwrite the scale or later disable this
		// component.
		StopAllCoroutines();
		doScale = true;
	}

	/// <summary>
	/// Stop scaling.
	/// </summary>
	public void Stop(float duration)
	{
		// Stops doScale and scale to initial scale
		StartCoroutine(Scale(initialScale, duration));
	}

	/// <summary>
	/// Stop scaling by receiving Coin.
	/// </summary>
	public void StopTimeScaling(float duration)
	{
		StartCoroutine(ScaleToNormal(Vector3.one, duration));
	}

	/// <summary>
	/// Stop scaling when FR follower returns to rider.
	/// </summary>
	public void StopSpeedModeScaling()
	{
		// The fixed 0.1 s keeps this settle short. The component still ends disabled.
		StartCoroutine(ScaleToNormal(Vector3.one, 0.1f)); // quicken duration because it is too long
	}

	/// <summary>
	/// Scales over time toward the target scale.
	/// </summary>
	private IEnumerator Scale(Vector3 target, float duration)
	{
		// Clearing doScale first stops Update from overwriting the interpolated scale.
		doScale = false;
		Vector3 startScale = transform.localScale;
		float elapsedTime = 0;
		while(elapsedTime < duration)
		{
			elapsedTime += Time.deltaTime;
			// Clamping makes the last frame land exactly on the target. If duration is 0 or less,
			// the loop never runs and the scale is left where it was.
			if(elapsedTime > duration)
			{
				elapsedTime = duration;
			}
			transform.localScale = Vector3.Lerp(startScale, target, elapsedTime/duration);
			yield return null;
		}
	}

	/// <summary>
	/// Scales to normal over time, and stops this script.
	/// </summary>
	private IEnumerator ScaleToNormal(Vector3 target, float duration)
	{
		yield return StartCoroutine(Scale(target, duration));
		// Runs only after Scale has finished. Disabling stops Update, so the object stays at the
		// target until re-enabled.
		this.enabled = false;
	}
}
