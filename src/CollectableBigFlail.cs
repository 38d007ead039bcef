/*
 * Pickup that plays its sound, turns on the Flail's big-flail power-up and shows "BIG" feedback.
 */
using UnityEngine;
using UI = FlailRider.UI;

public class CollectableBigFlail : Collectable {

	public override void Collect (){
		base.Collect ();
		AudioEffects.Instance.PlayCashAudio (AudioEffects.Instance.powerupBigFlailCollected);
		Flail.Instance.PowerupBigFlailActivate ();
		UI.Instance.TimeFeedback ("BIG", new Vector3 (1, 1, 1));

	}

}
