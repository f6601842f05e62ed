/*
 * Turns a single-choice button group into a colour picker. The position of the pressed button
 * picks one of three inspector colours, which is stored and passed to onColorSelected.
 */
using UnityEngine;

public class ColorSelectionGroup : SingleSelectionGroup
{
	[Header ("Colors")]
	public Color firstDegreeColor = Color.yellow;
	public Color secondDegreeColor = Color.yellow;
	public Color thirdDegreeColor = Color.red;

	protected Color[] _colors;
	protected Color _selectedColor;
	internal Color SelectedColor { get { return _selectedColor; } }

	internal OnColorSelected onColorSelected;

	void Awake()
	{
		// Button i maps to _colors[i], so only the first three buttons have a colour. Awake runs
		// before the base Start makes its first OnButtonPressed call, so the array exists by then.
		_colors = new Color[]{ firstDegreeColor, secondDegreeColor, thirdDegreeColor };
	}

	public override void OnButtonPressed(SelectableButton selected)
	{
		base.OnButtonPressed (selected);
		// This default stays when the pressed button is not found in buttons.
		_selectedColor = firstDegreeColor;
		for (int i = 0; i < buttons.Length; ++i)
		{
			if (buttons[i] == selected)
			{
				_selectedColor = _colors[i];
				break;
			}
		}
		if (onColorSelected != null)
			onColorSelected (_selectedColor);
	}

}
