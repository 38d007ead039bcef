/*
 * Pickup that adds timeBonus, 10 seconds, to the game clock and shows time-bonus feedback.
 */
using UnityEngine;
using UI = FlailRider.UI;

public class CollectableClock : Collectable {
	public const float timeBonus = 10f;

	public override void Collect (){
		base.Collect ();
		AudioEffects.Instance.PlayCashAudio(AudioEffects.Instance.clock);
		GameManager.Instance.AddTime (timeBonus);
		UI.Instance.TimeFeedback("TimeBonus", new Vector3(1,1,1));
	}

}
