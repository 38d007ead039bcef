/*
 * Shows a localized string on the attached UI Text and restyles it per language. Start subscribes
 * to the language manager's change event and applies the loaded language once. Each change then
 * runs OnChangeLanguage, which sets the text by key and the font from the translator. It also sets
 * size, line spacing and an optional x position from the per-language inspector fields through the
 * lookup switches. OnDestroy removes the subscription.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

namespace FlailRider {
	[RequireComponent(typeof(Text))]
	public class Translatable : MonoBehaviour {
		/// <summary>
		/// Key looked up in the loaded language; if it is missing, OnChangeLanguage logs it and
		/// leaves the Text unchanged.
		/// </summary>
		public string translationKey = "INSERT_KEY";
		/// <summary>
		/// Per-language font sizes; SetFontSizes can seed all of them from the Text's current size.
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
		/// Local x position per language; a value of 0 (per Mathf.Approximately) keeps the current
		/// position instead of moving to 0.
		/// </summary>
		[Header("X-Coord")]
		public float chineseTraditionalX;
		public float chineseSimplifiedX;
		public float dutchX;
		public float englishX;
		public float frenchX;
		public float germanX;
		public float italianX;
		public float japaneseX;
		public float koreanX;
		public float portugueseBrazilianX;
		public float russianX;
		public float spanishX;
		public float turkishX;

		Text myText;
		Translator translator;
		string prevLanguageCode;

		/// <summary>
		/// Cached early; OnChangeLanguage fetches the translator again if this is still null.
		/// </summary>
		void Awake() {
			translator = Translator.Instance;
		}

		void Start() {
			myText = GetComponent<Text>();

			var languageManager = LanguageManager.Instance;
			// Changes are followed only after Start has run, so the direct call below applies the
			// language already loaded.
			languageManager.OnChangeLanguage += OnChangeLanguage;
			prevLanguageCode = languageManager.LoadedLanguage;

			OnChangeLanguage(languageManager);
		}

		/// <summary>
		/// Copies the Text's current size into all thirteen size fields, e.g. size 24 makes every
		/// language use 24 until edited.
		/// </summary>
		public void SetFontSizes() {
			int fontSize = GetComponent<Text>().fontSize;

			chineseTraditional = fontSize;
			chineseSimplified = fontSize;
			dutch = fontSize;
			english = fontSize;
			french = fontSize;
			german = fontSize;
			italian = fontSize;
			japanese = fontSize;
			korean = fontSize;
			portugueseBrazilian = fontSize;
			russian = fontSize;
			spanish = fontSize;
			turkish = fontSize;
		}

		/// <summary>
		/// Exact, case-sensitive match on the code; any other code, null included, returns 0, and
		/// OnChangeLanguage applies that 0 as the font size.
		/// </summary>
		public int GetFontSize(string languageCode) {
			switch (languageCode) {
				case "zh-CHT": return chineseTraditional;
				case "zh-CHS": return chineseSimplified;
				case "nl": return dutch;
				case "en": return english;
				case "fr": return french;
				case "de": return german;
				case "it": return italian;
				case "ja": return japanese;
				case "ko": return korean;
				case "pt-BR": return portugueseBrazilian;
				case "ru": return russian;
				case "es": return spanish;
				case "tr": return turkish;
				default: return 0;
			}
		}

		/// <summary>
		/// Same code table; an unlisted code gives 0, which OnChangeLanguage treats as no move.
		/// </summary>
		public float GetXCoord(string languageCode) {
			switch (languageCode) {
				case "zh-CHT": return chineseTraditionalX;
				case "zh-CHS": return chineseSimplifiedX;
				case "nl": return dutchX;
				case "en": return englishX;
				case "fr": return frenchX;
				case "de": return germanX;
				case "it": return italianX;
				case "ja": return japaneseX;
				case "ko": return koreanX;
				case "pt-BR": return portugueseBrazilianX;
				case "ru": return russianX;
				case "es": return spanishX;
				case "tr": return turkishX;
				default: return 0f;
			}
		}

		public float GetLineSpacing(string languageCode) {
			switch (languageCode) {
				case "zh-CHT": return chineseTraditionalLineSpacing;
				case "zh-CHS": return chineseSimplifiedLineSpacing;
				case "nl": return dutchLineSpacing;
				case "en": return englishLineSpacing;
				case "fr": return frenchLineSpacing;
				case "de": return germanLineSpacing;
				case "it": return italianLineSpacing;
				case "ja": return japaneseLineSpacing;
				case "ko": return koreanLineSpacing;
				case "pt-BR": return portugueseBrazilianLineSpacing;
				case "ru": return russianLineSpacing;
				case "es": return spanishLineSpacing;
				case "tr": return turkishLineSpacing;
				default: return 0f;
			}
		}

		void OnDestroy() {
			// HasInstance is checked first so unsubscribing does not go through Instance when no
			// manager exists.
			if (LanguageManager.HasInstance) {
				LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
			}
		}

		public void OnChangeLanguage(LanguageManager languageManager) {
			bool hasKey = languageManager.HasKey(translationKey);
			if (!hasKey) {
				Debug.Log("[Translatable] OnChangeLanguage - Key " + translationKey + " not found.", this);
				return;
			}

			// This key passes the key check but is then skipped, so its Text is neither set nor
			// restyled here.
			if (translationKey == "NextFreeGiftIn") {
				return;
			}

			// The method is public and may run before Start has cached the Text, so the Text is
			// fetched on demand.
			if (myText == null) {
				myText = GetComponent<Text>();
			}

			var currLanguageCode = languageManager.LoadedLanguage;
			myText.text = languageManager.GetTextValue(translationKey);

			if (translator == null) {
				translator = Translator.Instance;
			}

			myText.font = translator.GetFont(currLanguageCode);
			myText.fontSize = GetFontSize(currLanguageCode);
			myText.lineSpacing = GetLineSpacing(currLanguageCode);

			float xCoord = GetXCoord(currLanguageCode);
			// Example: with frenchX = 120, switching to "fr" sets localPosition.x to 120, keeping
			// y and z. With frenchX = 0, the element stays where the previous language put it.
			if (!Mathf.Approximately(xCoord, 0f)) {
				RectTransform rectTransform = GetComponent<RectTransform>();
				Vector3 localPosition = rectTransform.localPosition;
				localPosition.x = xCoord;
				rectTransform.localPosition = localPosition;
			}

			prevLanguageCode = currLanguageCode;
		}
	}
}
