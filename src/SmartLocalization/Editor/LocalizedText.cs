using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    /// <summary>
    /// Sample script to use a LocalizedText on a any UI text.
    /// </summary>
    [UnityEngine.RequireComponent(typeof(Text))]
    public class LocalizedText : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// The handler is subscribed only after textObject is set in Start, so OnChangeLanguage
        /// never sees it null.
        /// </summary>
        private Text textObject;

        public string localizedKey = "INSERT_KEY_HERE";

        void Start()
        {
            // Get UI object
            textObject = GetComponent<Text>();
            // Store the LanguageManger instance
            LanguageManager languageManager = LanguageManager.Instance;
            // Register the OnChangeLanguage function as a callback to the OnChangeLanguage event.
            languageManager.OnChangeLanguage += OnChangeLanguage;
            // Change the language.
            OnChangeLanguage(languageManager);
        }

        void OnDestroy()
        {
            // Make sure to free subscribed callbacks when this object is destroyed.
            if (LanguageManager.HasInstance)
            {
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
            }
        }

        void OnChangeLanguage(LanguageManager languageManager)
        {
            // Change UI text.
            textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
        }
    }

}
