/*
 * Shows the pressed image and hides the unpressed one on selection, and does the reverse on
 * deselection.
 */
using UnityEngine;

public class ColorSelectableButton : SelectableButton
{
	public override void Select ()
	{
		base.Select ();
		imageNotPressed.SetActive (false);
		imagePressed.SetActive (true);
	}

	public override void Deselect()
	{
		base.Deselect();
		imagePressed.SetActive(false);
		imageNotPressed.SetActive(true);
	}
}
