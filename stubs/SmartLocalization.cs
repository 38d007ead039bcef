// Stand-in for the SmartLocalization plug-in's LanguageManager: texts read from Resources/Localization/Language.CODE.txt beside the program, Key=Text a line.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class LanguageManager : MonoBehaviour
	{
		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		public event ChangeLanguageEventHandler OnChangeLanguage;

		public string LoadedLanguage { get; private set; } = "en";

		// Made on its own GameObject at the first access, and again after Engine.Clear.
		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();
					instance.texts = Read("en") ?? instance.texts;
				}
				return instance;
			}
		}

		public static bool HasInstance => instance != null;

		// null for a missing key.
		public string GetTextValue(string key) => texts.TryGetValue(key, out string text) ? text : null;

		public bool HasKey(string key) => texts.ContainsKey(key);

		// A code with no file is logged and changes nothing.
		public void ChangeLanguage(string languageCode)
		{
			Dictionary<string, string> read = Read(languageCode);
			if (read == null)
				return;
			texts = read;
			LoadedLanguage = languageCode;
			OnChangeLanguage?.Invoke(this);
		}

		static Dictionary<string, string> Read(string code)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", "Language." + code + ".txt");
			if (!File.Exists(path))
			{
				Debug.LogWarning("[LanguageManager] No language file for " + code);
				return null;
			}
			var read = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(path))
			{
				int i = line.IndexOf('=');
				if (i > 0)
					read[line.Substring(0, i)] = line.Substring(i + 1);
			}
			return read;
		}
	}
}
