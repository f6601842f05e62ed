/*
 * Shared painter modes, callback signatures and the select/deselect contract used across the UI,
 * the painters and the page handling.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

using SmartLocalization;


public enum EPainterMode
{
    Brush,
    Eraser,
    Fill
}

public delegate void SimpleCallback();

internal delegate void OnColorSelected(Color a_color);

internal delegate void IntCallback(int a_value);

internal delegate void FloatCallback(float a_value);

internal delegate void PageSelectionCallBack(int index);

internal delegate void TextureCallBack(Texture2D tex, bool face);

public interface ISelectable
{
    void Select();
    void Deselect();
}
