/*
 * Language buttons: French hides the hotline objects and English shows them, after switching the
 * LanguageManager to "fr" or "en".
 */
using UnityEngine;
using SmartLocalization;

public class ToggleSelectableLenguage : MonoBehaviour {

	public GameObject hotlineObjects;

	public void OnButtonFrenchPressed()
	{
		LanguageManager.Instance.ChangeLanguage("fr");
		hotlineObjects.SetActive(false);
	}

	public void OnButtonEnglishPressed()
	{
		LanguageManager.Instance.ChangeLanguage("en");
		hotlineObjects.SetActive(true);
	}
}
