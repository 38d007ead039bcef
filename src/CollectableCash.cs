/*
 * Pickup worth one coin. It plays the coin sound, adds to the game and round analytics, and spins
 * the UI coin.
 */
using UnityEngine;
using UI = FlailRider.UI;

public class CollectableCash : Collectable {
	private FlailRiderAnalytics analytics;
	
	void Start(){
		analytics = FlailRiderAnalytics.Instance;
	}

	public override void Collect (){
		base.Collect ();
		AudioEffects.Instance.PlayCashAudio (AudioEffects.Instance.coin);
		game.AddCoins (1);
		analytics.roundData.coinsCollected ++;
		UI.Instance.SpinCoin ();
	}

}
