/*
 * Tab that also shows the painter while selected. When data.IsKid is true, it swaps its panel for
 * panelKid. Deselection hides both the painter and panelKid.
 */
using UnityEngine;

public class SelectPage : SelectableOnglet
{
	public AppManager data;
	public GameObject panelKid;
	public Painter painter;
	float valueAge;

	public override void Select ()
	{
		base.Select ();
		valueAge = data.sliderAge.Value;
		painter.gameObject.SetActive (true);

		//CHANGING THE PAGE WITH DIFFRENT INFO WITH PAGE THREE
		if (data.IsKid)
		{
			// Runs after base.Select has shown the panel, so it overrides that.
			panel.SetActive (false);
			panelKid.SetActive (true);
		}
	}

	public override void Deselect()
	{
		base.Deselect ();
		painter.gameObject.SetActive (false);
		panelKid.SetActive (false);
	}
}
