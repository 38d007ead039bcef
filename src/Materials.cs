using UnityEngine;

/// <summary>
/// Shared materials for buildings and the vehicle's speed flash.
/// </summary>
public class Materials : MonoBehaviour {
	private static Materials instance;

	public Material normal;
	public Material buildingWhiteflash;
	public Material buildingDestroyed;
	public Material vehicleSpeedFlash;

	public static Materials Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<Materials> ();
			}
			return instance;
		}
	}
}
