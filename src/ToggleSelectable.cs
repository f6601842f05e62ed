/*
 * A button that flips between pressed and unpressed. It shows or hides the adult and kid front and
 * back zone objects, and swaps the inherited pressed images to match.
 */
using UnityEngine;

public class ToggleSelectable : SelectableButton
{
    protected bool _isSelected;

    internal bool IsSelected
    {
        get
        {
            return _isSelected;
        }
    }

    public GameObject backZone;
    public GameObject frontZone;

    public GameObject backZoneKid;
    public GameObject faceZoneKid;

    void Start ()
    {
        // Set to true so that the flip in OnPressed starts the button deselected, with every zone
        // hidden.
        _isSelected = true;
        OnPressed();
    }
	
	public void OnPressed ()
    {
        _isSelected = !_isSelected;
        if (_isSelected)
        {
            frontZone.SetActive(true);
            backZone.SetActive(true);
            imagePressed.SetActive(true);
            imageNotPressed.SetActive(false);
            faceZoneKid.SetActive(true);
            backZoneKid.SetActive(true);
        }
        else
        {
            frontZone.SetActive(false);
            backZone.SetActive(false);
            imageNotPressed.SetActive(true);
            imagePressed.SetActive(false);
            faceZoneKid.SetActive(false);
            backZoneKid.SetActive(false);
        }
    }
}
