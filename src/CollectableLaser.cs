/*
 * Pickup that jitters its model scale every frame and turns on the Flail's laser power-up when
 * collected.
 */
using UnityEngine;
using UI = FlailRider.UI;

public class CollectableLaser : Collectable {
	
	protected override void Update() {
		base.Update();

		// Jittering stops once the pickup is collected, so it cannot overwrite the shrink that the
		// base Collect starts.
		if( !game.Paused && !collected ) {
			ScaleRandomly ();
		}
	}

	private void ScaleRandomly(){
		model.transform.localScale = new Vector3 (Random.Range (0.9f, 1.2f), Random.Range (0.9f, 1.2f), Random.Range (0.9f, 1.2f));
	}
	
	public override void Collect (){
		base.Collect ();
		AudioEffects.Instance.LaserPowerupActivate ();
		Flail.Instance.PowerupLaserActivate ();
		UI.Instance.TimeFeedback("LASER", new Vector3 (1,1,1));
	}

}
