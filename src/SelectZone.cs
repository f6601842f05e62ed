/*
 * Zone button whose image turns white when selected and grey when deselected.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectZone : SelectableZone
{
	public override void Select()
	{
		base.Select();
		button.image.color = Color.white;
	}

	public override void Deselect()
	{
		base.Deselect();
		button.image.color = Color.grey;
	}

}
