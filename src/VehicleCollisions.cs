/*
 * Handles the vehicle's contacts while a round is running. Hitting a building makes it explode or,
 * once per round, costs one health. A trigger with an uncollected collectable collects it. Reset
 * clears the once-per-round crash flag.
 */
using UnityEngine;

/// <summary>
/// The vehicle's contacts: it smashes what it may, crashes into the rest and picks pickups up.
/// </summary>
public class VehicleCollisions : MonoBehaviour {
	private static VehicleCollisions instance;

	private GameManager game;
	private bool crashed;

	void Awake(){
		game = GameManager.Instance;
	}

	void OnCollisionEnter(Collision collision){
		Building building = collision.gameObject.GetComponent<Building> ();
		if (building == null || !game.roundStarted || game.roundOver) {
			return;
		}
		// In speed mode every building explodes, whatever its buildingProperties entry allows.
		if (game.speedMode || game.buildingProperties[building.tag].canBeDestroyedByCar) {
			building.StartExploding ();
		} else if (!crashed) {
			// Set before health is removed, so further solid hits cost nothing until Reset.
			crashed = true;
			game.RemoveHealth (1);
		}
	}

	void OnTriggerEnter(Collider other){
		Collectable collectable = other.GetComponent<Collectable> ();
		if (collectable != null && !collectable.collected) {
			collectable.Collect ();
		}
	}

	public void Reset(){
		crashed = false;
	}

	public static VehicleCollisions Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<VehicleCollisions> ();
			}
			return instance;
		}
	}
}
