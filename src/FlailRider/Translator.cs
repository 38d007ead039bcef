using UnityEngine;

namespace FlailRider {
	/// <summary>
	/// Hands out the font for a language code, or the default font for a language without one.
	/// </summary>
	public class Translator : MonoBehaviour {
		private static Translator instance;

		public LanguageFont[] languageFonts;
		public Font defaultFont;

		public Font GetFont(string languageCode) {
			foreach (LanguageFont languageFont in languageFonts) {
				if (languageFont.languageCode == languageCode) {
					return languageFont.font;
				}
			}
			return defaultFont;
		}

		public static Translator Instance {
			get {
				if (instance == null) {
					instance = FindObjectOfType<Translator>();
				}
				return instance;
			}
		}
	}
}
