/*
 * Shows the localized reason a round ended, either "Wrecked" or "TimeOver", in a UI Text. Font,
 * size and line spacing are picked for the loaded language code from the Translator and the
 * per-language inspector fields. It subscribes to language changes in Start and unsubscribes on
 * destroy. The last reason is remembered, so switching language re-renders the same message with
 * the new font settings.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using FlailRider;

public class EndReasonText : MonoBehaviour {
	private Text myText;
	private LanguageManager languageManager;
	private Translator translator;
	private bool wasWrecked;
	private string prevLanguageCode;

	/// <summary>
	/// Sizes are looked up by language code in GetFontSize; SetFontSizes can fill all of them from
	/// the Text's current size.
	/// </summary>
	[Header("Font Sizes")]
	public int chineseTraditional;
	public int chineseSimplified;
	public int dutch;
	public int english;
	public int french;
	public int german;
	public int italian;
	public int japanese;
	public int korean;
	public int portugueseBrazilian;
	public int russian;
	public int spanish;
	public int turkish;

	[Header("Line Spacings")]

	public float chineseTraditionalLineSpacing;
	public float chineseSimplifiedLineSpacing;
	public float dutchLineSpacing;
	public float englishLineSpacing;
	public float frenchLineSpacing;
	public float germanLineSpacing;
	public float italianLineSpacing;
	public float japaneseLineSpacing;
	public float koreanLineSpacing;
	public float portugueseBrazilianLineSpacing;
	public float russianLineSpacing;
	public float spanishLineSpacing;
	public float turkishLineSpacing;

	/// <summary>
	/// The subscribe is followed by a direct call, so the text and font already match the current
	/// language before any UpdateReason.
	/// </summary>
	void Start(){
		translator = Translator.Instance;
		myText = GetComponent<Text> ();
		languageManager = LanguageManager.Instance;
		languageManager.OnChangeLanguage += OnChangeLanguage;
		OnChangeLanguage (languageManager);
		prevLanguageCode = languageManager.LoadedLanguage;
	}

	void OnDestroy(){
		// The HasInstance check means teardown only touches the manager if one still exists.
		if (LanguageManager.HasInstance) {
			LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
		}
	}

	/// <summary>
	/// Copies the Text's current fontSize into every language field, giving a uniform starting
	/// point to tune from.
	/// </summary>
	public void SetFontSizes(){
		int size = GetComponent<Text> ().fontSize;
		chineseTraditional = size;
		chineseSimplified = size;
		dutch = size;
		english = size;
		french = size;
		german = size;
		italian = size;
		japanese = size;
		korean = size;
		portugueseBrazilian = size;
		russian = size;
		spanish = size;
		turkish = size;
	}

	/// <summary>
	/// Stores the reason so that a later OnChangeLanguage shows the same message in the new
	/// language.
	/// </summary>
	public void UpdateReason(bool wrecked){
		if (wrecked) {
			myText.text = languageManager.GetTextValue ("Wrecked");
		} else {
			myText.text = languageManager.GetTextValue ("TimeOver");
		}
		
		UpdateFont ();
		myText.enabled = true;
		wasWrecked = wrecked;
		
	}

	private void UpdateFont(){
		string languageCode = languageManager.LoadedLanguage;
		myText.font = translator.GetFont (languageCode);
		myText.fontSize = GetFontSize (languageCode);
		myText.lineSpacing = GetLineSpacing (languageCode);

		prevLanguageCode = languageCode;
	}


	/// <summary>
	/// Maps a language code to its field, for example "pt-BR" to portugueseBrazilian; any code not
	/// listed gives 0.
	/// </summary>
	public int GetFontSize(string languageCode){
		int size = 0;
		switch (languageCode) {
		case "zh-CHT":
			size = chineseTraditional;
			break;
		case "zh-CHS":
			size = chineseSimplified;
			break;
		case "nl":
			size = dutch;
			break;
		case "en":
			size = english;
			break;
		case "fr":
			size = french;
			break;
		case "de":
			size = german;
			break;
		case "it":
			size = italian;
			break;
		case "ja":
			size = japanese;
			break;
		case "ko":
			size = korean;
			break;
		case "pt-BR":
			size = portugueseBrazilian;
			break;
		case "ru":
			size = russian;
			break;
		case "es":
			size = spanish;
			break;
		case "tr":
			size = turkish;
			break;

		}

		return size;
	}

	/// <summary>
	/// Same mapping as GetFontSize but for line spacing; an unlisted code gives 0.
	/// </summary>
	public float GetLineSpacing(string languageCode) {
		float spacing = 0;
		switch (languageCode) {
		case "zh-CHT":
			spacing = chineseTraditionalLineSpacing;
			break;
		case "zh-CHS":
			spacing = chineseSimplifiedLineSpacing;
			break;
		case "nl":
			spacing = dutchLineSpacing;
			break;
		case "en":
			spacing = englishLineSpacing;
			break;
		case "fr":
			spacing = frenchLineSpacing;
			break;
		case "de":
			spacing = germanLineSpacing;
			break;
		case "it":
			spacing = italianLineSpacing;
			break;
		case "ja":
			spacing = japaneseLineSpacing;
			break;
		case "ko":
			spacing = koreanLineSpacing;
			break;
		case "pt-BR":
			spacing = portugueseBrazilianLineSpacing;
			break;
		case "ru":
			spacing = russianLineSpacing;
			break;
		case "es":
			spacing = spanishLineSpacing;
			break;
		case "tr":
			spacing = turkishLineSpacing;
			break;
		}

		return spacing;
	}

	//callback function
	private void OnChangeLanguage(LanguageManager lm){
		

		if (wasWrecked) {
			myText.text = languageManager.GetTextValue ("Wrecked");
		} else {
			myText.text = languageManager.GetTextValue ("TimeOver");
		}

		UpdateFont ();
	}
}
