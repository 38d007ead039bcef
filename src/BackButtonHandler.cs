/*
 * Runs one static callback when Escape is released; SetEvent replaces any earlier callback rather
 * than adding to it, and ClearEvents removes it.
 */
using UnityEngine;

public class BackButtonHandler : MonoBehaviour {
	public delegate void BackButtonEvent();
	static BackButtonEvent OnPressBack;

	void Update(){
		if (Input.GetKeyUp (KeyCode.Escape)) {
			if(OnPressBack != null){
				OnPressBack();
			}
		}
	}

	public static void SetEvent(BackButtonEvent e){
		OnPressBack = e;
	}

	public static void ClearEvents(){
		OnPressBack = null;
	}

}
