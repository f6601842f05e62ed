/*
 * Base for zone buttons, with empty, overridable Select and Deselect.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectableZone : MonoBehaviour
{
	public Button button;

	virtual public void Select(){}
	virtual public void Deselect(){}
}
