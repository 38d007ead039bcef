/*
 * Holds one building kind's score, drop permissions, speed bonus, explosion clip and hit effects.
 * DoEffects shakes the screen and stops time when these are set, and adds the speed bonus only in
 * speed mode. It always hands the building's position and this property to the item drop manager,
 * and CanDrop answers, per item type, whether this kind may drop it.
 */
using UnityEngine;
using System.Collections;
using FlailRider;

/// <summary>
/// Destruction settings of one building tag: score, effects, drops and sound.
/// </summary>
public class BuildingProperty {
	public int score;
	public bool canBeDestroyedByCar;
	public bool canDropCash;
	public bool canDropSpeed;
	public bool canDropClock;
	public bool canDropSpecial;
	public float speedTimeBonus;
	public AudioClip explosionSound;

	private bool shake;
	private float shakeAmount, shakeDuration;
	private bool pauseEffect;
	private float pauseDuration;

	public void SetScore(int score){
		this.score = score;
	}

	public void SetShake(bool shake, float amount, float duration){
		this.shake = shake;
		shakeAmount = amount;
		shakeDuration = duration;
	}

	public void SetPauseEffect(bool pause, float duration){
		pauseEffect = pause;
		pauseDuration = duration;
	}

	public void DoEffects(Building b){
		GameManager game = GameManager.Instance;
		if (shake) {
			ScreenShake.Instance.WreckShake (shakeAmount, shakeDuration);
		}
		if (pauseEffect) {
			// BuildingProperty is not a MonoBehaviour, so the hit stop runs as a coroutine on the
			// building.
			b.StartCoroutine (HitStop (pauseDuration));
		}
		if (game.speedMode) {
			game.speedTime += speedTimeBonus;
		}
		ItemDropManager.Instance.OnBuildingDestroyed (b.transform.position, this);
	}

	/// <summary>
	/// Freezes the game for a moment of real time, so the hit is felt.
	/// </summary>
	private IEnumerator HitStop(float duration){
		Time.timeScale = 0f;
		// Realtime waiting still ends while timeScale is 0; afterwards timeScale is set to 1
		// whatever it was before.
		yield return new WaitForSecondsRealtime (duration);
		Time.timeScale = 1f;
	}

	public void PlayExplosionSound(Building b){
		AudioSource.PlayClipAtPoint (explosionSound, b.transform.position);
	}

	public bool CanDrop(ItemTypes type){
		switch (type) {
		// Cash and BigCash share one flag and the three special powerups another; any other type
		// returns false.
		case ItemTypes.Cash:
		case ItemTypes.BigCash:
			return canDropCash;
		case ItemTypes.Speed:
			return canDropSpeed;
		case ItemTypes.Clock:
			return canDropClock;
		case ItemTypes.Freeze:
		case ItemTypes.BigFlail:
		case ItemTypes.Laser:
			return canDropSpecial;
		}
		return false;
	}
}
