using UnityEngine;

/// <summary>
/// Follows the vehicle at an offset while a round lets it.
/// </summary>
public class CameraInGame : MonoBehaviour {
	private static CameraInGame instance;

	public bool cameraCanFollow;
	public Vector3 offset;

	void LateUpdate(){
		if (cameraCanFollow) {
			transform.position = VehicleMovement.Instance.transform.position + offset;
		}
	}

	public void ResetCamera(int spawnIndex){
		transform.position = GameManager.Instance.spawn[spawnIndex].position + offset;
	}

	public static CameraInGame Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<CameraInGame> ();
			}
			return instance;
		}
	}
}
