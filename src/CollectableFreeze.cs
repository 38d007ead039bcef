/*
 * Pickup that plays its sound, turns on the Flail's freeze power-up and shows "FREEZE" feedback.
 */
using UnityEngine;
using UI = FlailRider.UI;

public class CollectableFreeze : Collectable {

	public override void Collect (){
		base.Collect ();
		AudioEffects.Instance.PlayPowerupAudio (AudioEffects.Instance.powerupFreezeCollected);
		Flail.Instance.PowerupFreezeActivate ();
		UI.Instance.TimeFeedback("FREEZE", new Vector3 (1,1,1));
	}
}
