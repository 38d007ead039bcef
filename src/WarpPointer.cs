using UnityEngine;

/// <summary>
/// Arrow that points the player to a warp.
/// </summary>
public class WarpPointer : MonoBehaviour {
	private static WarpPointer instance;

	public void Deactivate(){
		gameObject.SetActive (false);
	}

	public static WarpPointer Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<WarpPointer> ();
			}
			return instance;
		}
	}
}
