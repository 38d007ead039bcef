/*
 * Keeps the player's counters in plain fields. At a round's end it counts the run and raises the
 * top score of the selected vehicle's class, and language changes go straight to
 * SmartLocalization's LanguageManager.
 */
using UnityEngine;
using SmartLocalization;

namespace FlailRider {
	/// <summary>
	/// The player's data: coins, runs, top scores by vehicle class and vehicles bought.
	/// </summary>
	public class Player : MonoBehaviour {
		private static Player instance;

		public int coins;
		public int totalRunsPlayed;
		public int[] topScores;
		public int vehiclesBought;

		public void AddCoins(int amount) {
			coins += amount;
		}

		public void BoughtVehicle() {
			vehiclesBought++;
		}

		public void UpdateDataOnRoundEnd() {
			GameManager game = GameManager.Instance;
			totalRunsPlayed++;
			int vehicleClass = game.selectedVehicle.vehicleClass;
			// Only a strictly higher score replaces the top one, and topScores needs an entry for
			// every vehicle class in use.
			if (game.score > topScores[vehicleClass]) {
				topScores[vehicleClass] = game.score;
			}
		}

		public void ChangeLanguage(string languageCode) {
			LanguageManager.Instance.ChangeLanguage(languageCode);
		}

		public static Player Instance {
			get {
				if (instance == null) {
					instance = FindObjectOfType<Player>();
				}
				return instance;
			}
		}
	}
}
