/*
 * Maps buttons by position to tool callbacks: index 0 is the brush, 1 is fill and 2 is the eraser.
 * Other buttons get only the base selection visuals.
 */
using UnityEngine;

public class PaintToolSelectionGroup : SingleSelectionGroup
{
	internal SimpleCallback onBrushSelected;
	internal SimpleCallback onEraserSelected;
	internal SimpleCallback onFillSelected;

	public override void OnButtonPressed(SelectableButton selected)
	{
		// The base call updates the visuals before any tool callback runs.
		base.OnButtonPressed (selected);
		if (selected == buttons [0])
		{
			if (onBrushSelected != null)
				onBrushSelected ();
		}
		else if (selected == buttons [1])
		{
			if (onFillSelected != null)
				onFillSelected ();
		}
		else if (selected == buttons [2])
		{
			if (onEraserSelected != null)
				onEraserSelected ();
		}
	}
}
