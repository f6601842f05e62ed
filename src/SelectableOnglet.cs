/*
 * Tab button: selection shows its panel, selection bar and active marker, and deselection hides
 * all three. PageSelection reads needsDrawOverlay.
 */
using UnityEngine;

public class SelectableOnglet : SelectableButton
{
	public GameObject panel;
	public GameObject selectionBar;
	public GameObject ongletActif;
	public bool needsDrawOverlay;

	public override void Select ()
	{
		base.Select ();
		panel.SetActive (true);
		selectionBar.SetActive (true);
		ongletActif.SetActive (true);
	}
	
	public override void Deselect()
	{
		base.Deselect();
		panel.SetActive(false);
		selectionBar.SetActive (false);
		ongletActif.SetActive (false);
	}
}
