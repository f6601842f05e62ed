/*
 * Keeps at most one button of a group selected. Start wires each button's click to OnButtonPressed
 * and applies the inspector choice. Each press selects the matching button and deselects every
 * other one.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleSelectionGroup : MonoBehaviour
{
	public SelectableButton selected;
	public SelectableButton[] buttons;


	void Start()
	{
		foreach (SelectableButton button in buttons)
		{
			// A per-iteration copy, so each listener passes its own button.
			SelectableButton cur = button;
			button.button.onClick.AddListener (()=>{
				OnButtonPressed(cur);
			});
		}
		OnButtonPressed(selected);
	}

	public virtual void OnButtonPressed(SelectableButton selected)
	{
		//Loop over all the buttons and disable/enable their functions
		foreach (SelectableButton button in buttons) 
		{
			if (button == selected)
			{
				button.Select ();
			}
			else
			{
				button.Deselect ();
			}
		}
		this.selected = selected;
	}
}
