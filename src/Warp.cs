using UnityEngine;

/// <summary>
/// Trigger in the world that warps to the next stage, once a round.
/// </summary>
public class Warp : MonoBehaviour {
	private bool used;

	void OnTriggerEnter(Collider other){
		if (!used && other.transform.tag == "Player") {
			used = true;
			GameManager.Instance.terraformer.WarpToNextStage ();
		}
	}

	public void Reset(){
		used = false;
	}
}
