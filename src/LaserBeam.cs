using UnityEngine;

/// <summary>
/// The laser powerup's beam: every building it touches in a live round explodes.
/// </summary>
public class LaserBeam : MonoBehaviour {
	private static LaserBeam instance;

	public Transform startPoint;

	public void SetLaserStartPoint(){
		transform.position = startPoint.position;
	}

	void OnTriggerEnter(Collider other){
		GameManager game = GameManager.Instance;
		Building building = other.GetComponent<Building> ();
		if (building != null && game.roundStarted && !game.roundOver) {
			building.StartExploding ();
		}
	}

	public static LaserBeam Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<LaserBeam> ();
			}
			return instance;
		}
	}
}
