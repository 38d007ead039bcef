/*
 * Serializable pairing of a language code with the font asset for it.
 */
using UnityEngine;

namespace FlailRider {
	[System.Serializable]
	public class LanguageFont {
		public string languageCode;
		public Font font;
	}
}
