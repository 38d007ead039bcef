/*
 * Turns on its Toggle when the loaded language matches languageCode, and switches the player's
 * language to that code when the toggle is set on.
 */
using UnityEngine;
using FlailRider;
using SmartLocalization;

public class LanguageToggle : MonoBehaviour {

	public string languageCode = "en";
	private UnityEngine.UI.Toggle myToggle;

    private void OnEnable()
    {
        if (LanguageManager.Instance.LoadedLanguage == languageCode)
        {
            if (myToggle == null)
            {
                myToggle = GetComponent<UnityEngine.UI.Toggle>();
            }
            myToggle.isOn = true;
        }
    }


	public void OnValueChanged(bool newValue)
	{
		// Only the toggle being switched on changes the language. Toggles switched off in the same
		// group are ignored.
		if (newValue)
		{
			Player.Instance.ChangeLanguage(languageCode);
		}
	}
}
