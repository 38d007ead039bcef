/*
 * Pickup worth a fixed 5 coins. It plays the coin sound, adds the coins to the game and the
 * round's analytics, and spins the UI coin.
 */
using UnityEngine;
using UI = FlailRider.UI;

public class CollectableBigCash : Collectable {
	private FlailRiderAnalytics analytics;
	const int coinAmount = 5;


	void Start(){
		analytics = FlailRiderAnalytics.Instance;
	}

	public override void Collect (){
		base.Collect ();
		AudioEffects.Instance.PlayCashAudio (AudioEffects.Instance.coin);
		game.AddCoins (coinAmount);
		analytics.roundData.coinsCollected += coinAmount;
		UI.Instance.SpinCoin ();
	}
}
