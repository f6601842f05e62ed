/*
 * Radio-style zone choice: Start hooks each zone button's click. A press selects that zone,
 * deselects every other one and records the choice in selected.
 */
using UnityEngine;

public class ZonesSelection : MonoBehaviour
{
    public SelectableZone selected;

    public SelectableZone[] buttons;

    private void Start()
    {
        foreach (var button in buttons)
        {
            // The local copy gives each listener its own zone to pass on.
            SelectableZone cur = button;
            button.button.onClick.AddListener(() => { OnButtonPressed(cur); });
        }
    }

    public void OnButtonPressed (SelectableZone selected)
    {
        foreach (var button in buttons)
        {
            if (button == selected)
            {
                button.Select();
            }
            else
            {
                button.Deselect();
            }
        }
        this.selected = selected;
    }
}
