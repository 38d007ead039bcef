/*
 * Sends custom analytics events, each an event name plus a dictionary of parameters, through Unity
 * Analytics: one when a round ends and one for each purchase tier. Callers fill the public
 * roundData during a round, call OnRoundEnd, and reach the component through the static Instance.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// What a round did, sent to the analytics service when it ends.
/// </summary>
public class RoundData {
	public int coinsCollected;
	public int usedBoost;
	public string usedVehicle;
	public float duration;

	/// <summary>
	/// Puts every field back to its zero value; usedVehicle becomes null, so a round end sent
	/// before a vehicle is recorded carries a null vehicle.
	/// </summary>
	public void Reset(){
		coinsCollected = 0;
		usedBoost = 0;
		usedVehicle = null;
		duration = 0f;
	}
}

/// <summary>
/// Sends the round and purchase events to the analytics service.
/// </summary>
public class FlailRiderAnalytics : MonoBehaviour {
	private static FlailRiderAnalytics instance;

	public RoundData roundData = new RoundData ();

	public void OnRoundEnd(){
		// Reads roundData when called and does not reset it, so the counts carry over into the
		// next round unless roundData.Reset is called in between.
		Analytics.CustomEvent ("RoundEnd", new Dictionary<string, object> {
			{ "coinsCollected", roundData.coinsCollected },
			{ "usedBoost", roundData.usedBoost },
			{ "usedVehicle", roundData.usedVehicle },
			{ "duration", roundData.duration }
		});
	}

	public void OnFirstIAP(string vehicle, int runs){
		Analytics.CustomEvent ("FirstIAP", new Dictionary<string, object> { { "vehicle", vehicle }, { "runs", runs } });
	}

	public void OnSecondIAP(string vehicle){
		Analytics.CustomEvent ("SecondIAP", new Dictionary<string, object> { { "vehicle", vehicle } });
	}

	public void OnThirdPlusIAP(string vehicle){
		Analytics.CustomEvent ("ThirdPlusIAP", new Dictionary<string, object> { { "vehicle", vehicle } });
	}

	public void OnGoldenCarIAP(int runs){
		Analytics.CustomEvent ("GoldenCarIAP", new Dictionary<string, object> { { "runs", runs } });
	}

	/// <summary>
	/// Found once with FindObjectOfType and cached; the search runs again whenever the cached value
	/// compares equal to null, which Unity's == also reports for a destroyed object.
	/// </summary>
	public static FlailRiderAnalytics Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<FlailRiderAnalytics> ();
			}
			return instance;
		}
	}
}
