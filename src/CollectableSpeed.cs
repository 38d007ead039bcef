/*
 * Pickup that starts the vehicle's speed mode and its particles, enables the model's ping-pong
 * motion, shows "BOOST" and counts one boost use in round analytics.
 */
using UnityEngine;
using UI = FlailRider.UI;

public class CollectableSpeed : Collectable {
	private FlailRiderAnalytics analytics;

	void Start(){
		analytics = FlailRiderAnalytics.Instance;
	}

	public override void Collect (){
		base.Collect ();
		AudioEffects.Instance.PlayPowerupAudio (AudioEffects.Instance.powerupSpeedCollected);
		VehicleMovement.Instance.PlaySpeedModeParticles ();
		VehicleMovement.Instance.StartSpeedMode ();
		GameManager.Instance.vehicleModelPingPong.enabled = true;
		UI.Instance.TimeFeedback("BOOST", new Vector3 (1,1,1));
		analytics.roundData.usedBoost ++;
	}

}
