/*
 * Swaps the pressed and unpressed images like the colour button and logs each swap. Start hides
 * the pressed image.
 */
using UnityEngine;

public class SelectableButtonFlag : SelectableButton
{
	void Start ()
	{
		imagePressed.SetActive (false);
	}

	public override void Select ()
	{
		base.Select ();
		imageNotPressed.SetActive (false);
		imagePressed.SetActive (true);
		Debug.Log ("img pressed activ");
	}

	public override void Deselect()
	{
		base.Deselect();
		imagePressed.SetActive(false);
		imageNotPressed.SetActive(true);
		Debug.Log ("img not pressed activ");
	}

}
