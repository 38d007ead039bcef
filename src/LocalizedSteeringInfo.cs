using UnityEngine;
using SmartLocalization;

/// <summary>
///   This script is for adjusting steering info graphic position
/// based on language. 
/// </summary>
public class LocalizedSteeringInfo : MonoBehaviour {

    // Y Pos
    public float chineseTraditionalY;
    public float chineseSimplifiedY;
    public float dutchY;
    public float englishY;
    public float frenchY;
    public float germanY;
    public float italianY;
    public float japaneseY;
    public float koreanY;
    public float portugueseBrazilianY;
    public float russianY;
    public float spanishY;
    public float turkishY;

    private RectTransform myRect;

    /// <summary>
    /// Initialize
    /// </summary>
    private void Start() {
        myRect = this.GetComponent<RectTransform>();

        // Applying the current language right after subscribing positions the graphic without
        // waiting for the first change event.
        LanguageManager languageManager = LanguageManager.Instance;
        // Register to the language change event
        languageManager.OnChangeLanguage += OnChangeLanguage;
        OnChangeLanguage(languageManager);
    }

    /// <summary>
    /// Returns the y-coordinate set for the given language.
    /// </summary>
    /// <param name="languageCode">New language code</param>
    /// <returns>Y Coord of target language specified in Editor</returns>
    public float GetYCoord(string languageCode) {
        // Any language code not listed below leaves the graphic at y = 0.
        float layoutY = 0f;

        switch (languageCode) {
            case "zh-CHT":
                layoutY = chineseTraditionalY;
                break;
            case "zh-CHS":
                layoutY = chineseSimplifiedY;
                break;
            case "nl":
                layoutY = dutchY;
                break;
            case "en":
                layoutY = englishY;
                break;
            case "fr":
                layoutY = frenchY;
                break;
            case "de":
                layoutY = germanY;
                break;
            case "it":
                layoutY = italianY;
                break;
            case "ja":
                layoutY = japaneseY;
                break;
            case "ko":
                layoutY = koreanY;
                break;
            case "pt-BR":
                layoutY = portugueseBrazilianY;
                break;
            case "ru":
                layoutY = russianY;
                break;
            case "es":
                layoutY = spanishY;
                break;
            case "tr":
                layoutY = turkishY;
                break;
        }

        return layoutY;
    }

    /// <summary>
    /// Checking HasInstance first means the manager is only accessed when one still exists during
    /// teardown.
    /// </summary>
    private void OnDestroy() {
        // Unregister from the language change event.
        if (LanguageManager.HasInstance) {
            LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
    }

    /// <summary>
    /// Adjust y-coordinate of the steering info graphic
    /// </summary>
    /// <param name="lm">Language manager</param>
    public void OnChangeLanguage(LanguageManager lm) {
        // Only y changes. x keeps whatever the layout gave it, so a language switch moves the
        // graphic vertically only.
        string lCode = lm.LoadedLanguage;

        // anchoredPosition is a struct copy, so it is edited locally and written back whole.
        Vector2 anchoredPos = myRect.anchoredPosition;
        anchoredPos.y = GetYCoord(lCode);
        myRect.anchoredPosition = anchoredPos;
    }
}
