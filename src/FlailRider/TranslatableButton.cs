/*
 * Moves the attached UI element horizontally per language without touching any text. Start
 * subscribes to the language manager's change event and applies the loaded language once.
 * OnChangeLanguage then sets the local x from the matching inspector field, and OnDestroy
 * unsubscribes.
 */
using UnityEngine;
using SmartLocalization;

namespace FlailRider {
	public class TranslatableButton : MonoBehaviour {
		/// <summary>
		/// A field left at 0 leaves the position alone for that language.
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

		Translator translator;

		void Awake() {
			translator = Translator.Instance;
		}

		void Start() {
			var languageManager = LanguageManager.Instance;
			languageManager.OnChangeLanguage += OnChangeLanguage;

			OnChangeLanguage(languageManager);
		}

		/// <summary>
		/// Exact, case-sensitive code match; unknown codes return 0, meaning no move.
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

		void OnDestroy() {
			if (LanguageManager.HasInstance) {
				LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
			}
		}

		public void OnChangeLanguage(LanguageManager languageManager) {
			var currLanguageCode = languageManager.LoadedLanguage;

			if (translator == null) {
				translator = Translator.Instance;
			}

			float xCoord = GetXCoord(currLanguageCode);
			// Example: with germanX = -40, switching to "de" sets localPosition.x to -40, keeping
			// y and z.
			if (!Mathf.Approximately(xCoord, 0f)) {
				RectTransform rectTransform = GetComponent<RectTransform>();
				Vector3 localPosition = rectTransform.localPosition;
				localPosition.x = xCoord;
				rectTransform.localPosition = localPosition;
			}
		}
	}
}
