/*
 * Tab bar that shows one page at a time. Start switches the localization language to "fr", wires
 * each tab's click and selects the inspector tab. Each press selects the matching tab, shows the
 * draw overlay when that tab asks for it, and reports the tab's index.
 */
using UnityEngine;
using SmartLocalization;

public class PageSelection : MonoBehaviour
{
	public SelectableOnglet selected;
	public GameObject drawOverlay;
	public SelectableOnglet[] buttons;
	internal PageSelectionCallBack onPageSelection;

	void Start()
	{

		LanguageManager languageManager = LanguageManager.Instance;

		languageManager.ChangeLanguage("fr");

		foreach (SelectableOnglet button in buttons)
		{
			// A per-iteration copy, so each listener passes its own tab.
			SelectableOnglet cur = button;
			button.button.onClick.AddListener (()=>{
				OnButtonPressed(cur);
			});
		}
		OnButtonPressed(selected);
	}

	public void OnButtonPressed(SelectableOnglet selected)
	{
		// Stays 0 when selected is not in buttons, so index 0 is reported and the overlay is left
		// as it was.
		int i = 0;
		//Loop over all the buttons and disable/enable their functions
		for (int j = 0; j < buttons.Length; j++) 
		{
			if (buttons [j] == selected)
			{
				buttons[j].Select ();
				drawOverlay.SetActive(buttons [j].needsDrawOverlay);
				i = j;
			}
			else
			{
				buttons[j].Deselect ();
			}
		}
		this.selected = selected;
		if (onPageSelection != null)
			onPageSelection (i);
	}
}
