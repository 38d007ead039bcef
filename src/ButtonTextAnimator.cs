/*
 * Moves a button label between two Y positions by watching the parent Button's graphic texture
 * each frame. When the texture changes to the pressed sprite's texture, the label goes down and a
 * click sound plays. Any other change moves the label up and plays a release sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTextAnimator : MonoBehaviour {
	public float buttonUpYPos;
	public float buttonDownYPos;
	private RectTransform rect;
	private Button b;
	private Texture prevTex;
	private bool firstTime;

	void Awake(){
		b = transform.parent.GetComponent<Button> ();
		rect = GetComponent<RectTransform> ();
		firstTime = true;
	}

	void OnButtonDown(){
		Vector3 pos = rect.anchoredPosition;
		pos.y = buttonDownYPos;
		rect.anchoredPosition = pos;

		AudioEffects.Instance.PlayOnClick ();
	}

	void OnButtonUp(){
		Vector3 pos = rect.anchoredPosition;
		pos.y = buttonUpYPos;
		rect.anchoredPosition = pos;

		//dont play the sound on the first OnButtonUp since its already called by the event system in the intro
		if (firstTime) {
			firstTime = false;	 
		} else {
			AudioEffects.Instance.PlayOnRelease ();
		}
	}

	void Update(){
		Texture currentTex = b.targetGraphic.mainTexture;
		if (currentTex != prevTex) {
			if( currentTex == b.spriteState.pressedSprite.texture )
				OnButtonDown();
			else
				OnButtonUp();
		}
		prevTex = currentTex;
	}
}
