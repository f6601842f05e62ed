// Stand-in for the LanguageManager of SmartLocalization, not that library: only the members that src/
// calls. A language is a file Resources/<code>.txt beside the program, one KEY=value line per key.
using System.Collections.Generic;
using System.IO;
using System;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler (LanguageManager a_languageManager);

	public class SmartCultureInfo
	{
		public string languageCode;
	}

	public class LanguageManager
	{
		/// <summary>
		/// The language loaded when the instance is made on first use.
		/// </summary>
		public const string defaultLanguage = "en";

		static LanguageManager _instance;
		Dictionary<string, string> _texts = new Dictionary<string, string> ();

		public event ChangeLanguageEventHandler OnChangeLanguage;

		public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

		public static bool HasInstance { get { return _instance != null; } }

		public static LanguageManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new LanguageManager ();
					_instance.Load (defaultLanguage);
				}
				return _instance;
			}
		}

		public void ChangeLanguage (string a_languageCode)
		{
			Load (a_languageCode);
			if (OnChangeLanguage != null)
				OnChangeLanguage (this);
		}

		/// <summary>
		/// A key that the language lacks gives null.
		/// </summary>
		public string GetTextValue (string a_key)
		{
			string value;
			_texts.TryGetValue (a_key, out value);
			return value;
		}

		void Load (string a_languageCode)
		{
			Dictionary<string, string> texts = new Dictionary<string, string> ();
			foreach (string line in File.ReadAllLines (Path.Combine (AppContext.BaseDirectory, "Resources", a_languageCode + ".txt")))
			{
				int separator = line.IndexOf ('=');
				if (separator > 0)
					texts [line.Substring (0, separator)] = line.Substring (separator + 1);
			}
			_texts = texts;
			CurrentlyLoadedCulture = new SmartCultureInfo { languageCode = a_languageCode };
		}
	}
}
