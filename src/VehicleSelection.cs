/*
 * Gathers every VehicleID under it, marks as unlocked those whose id is among the store's
 * purchased ids, and unlocks single vehicles after a purchase. Setup fills the vehicles list, so
 * it must run first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The vehicles the player can drive, unlocked by purchases.
/// </summary>
public class VehicleSelection : MonoBehaviour {
	private static VehicleSelection instance;

	public List<VehicleID> vehicles;

	public void Setup(){
		vehicles = new List<VehicleID> (GetComponentsInChildren<VehicleID> (true));
		SetupVehicleStates ();
	}

	public void SetupVehicleStates(){
		List<string> purchased = SIS.DBManager.GetAllPurchased ();
		foreach (VehicleID v in vehicles) {
			// Ids are matched as decimal strings, so vehicle 48 needs the entry 48. Flags are only
			// ever set to true here, never cleared.
			if (purchased.Contains (v.id.ToString ())) {
				v.unlocked = true;
			}
		}
	}

	public void UnlockVehicle(int id, bool select){
		VehicleID vehicle = vehicles.Find (v => v.id == id);
		// An id that no vehicle has changes nothing.
		if (vehicle == null) {
			return;
		}
		vehicle.unlocked = true;
		if (select) {
			GameManager.Instance.selectedVehicle = vehicle;
			// Selecting shows only the chosen vehicle and hides all the others.
			foreach (VehicleID v in vehicles) {
				v.SetVisibility (v == vehicle);
			}
		}
	}

	public static VehicleSelection Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<VehicleSelection> ();
			}
			return instance;
		}
	}
}
