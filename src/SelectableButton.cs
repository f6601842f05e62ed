/*
 * Base for grouped buttons: it holds the button and two image objects, and Select and Deselect do
 * nothing by default.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class SelectableButton : MonoBehaviour, ISelectable
{
	public Button button;
	public GameObject imagePressed;
	public GameObject imageNotPressed;
	virtual public void Select(){}
	virtual public void Deselect(){}
}
