/*
 * Trigger zone that tells the vehicle it is on ice while an object tagged Player is inside it, and
 * clears that flag when the object leaves.
 */
using UnityEngine;

public class Ice : MonoBehaviour {

	private VehicleMovement vehicle;

	void Start(){
		vehicle = VehicleMovement.Instance;

	}

	void OnTriggerEnter(Collider other){
		if (other.transform.tag == "Player") {
			vehicle.SetOnIce(true);
		}
	}

	void OnTriggerExit(Collider other){
		if (other.transform.tag == "Player") {
			vehicle.SetOnIce(false);
		}
	}
}
