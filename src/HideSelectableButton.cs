/*
 * Hides the button's own image while it is selected and shows it again on deselection.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideSelectableButton : SelectableButton
{
	public override void Select ()
	{
		base.Select ();
		button.image.enabled = false;
	}
	
	public override void Deselect()
	{
		base.Deselect();
		button.image.enabled = true;
	}
}
