using UnityEngine;

/// <summary>
/// Takes a screenshot of a canvas that is shown only for it, such as the round's end.
/// </summary>
public class Screenshotter : MonoBehaviour {
	private static Screenshotter instance;

	public enum Canvases { RoundEnd }

	public GameObject roundEndCanvas;
	public Texture2D screenshot;

	public void Grab(Canvases canvas){
		// RoundEnd is the only canvas.
		roundEndCanvas.SetActive (true);
		screenshot = ScreenCapture.CaptureScreenshotAsTexture ();
		roundEndCanvas.SetActive (false);
	}

	public void Clear(){
		screenshot = null;
	}

	public static Screenshotter Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<Screenshotter> ();
			}
			return instance;
		}
	}
}
