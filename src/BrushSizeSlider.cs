/*
 * Brush size picker that sizes its preview image to the painted stroke and passes the rounded size
 * to its listener.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BrushSizeSlider : MonoBehaviour
{
	public Slider slider;
	public Image previewImage;
	public Image sihouetteImage;
	internal IntCallback onValueChanged;

	public int startValue = 10;

	private void Awake ()
	{
		slider.value = startValue;
		UpdateValue ();
	}

	public void OnValueChanged ()
	{
		UpdateValue ();
	}

	protected void UpdateValue ()
	{
		// A size s covers 2s+1 texture pixels (10 gives 21), scaled by the silhouette height over
		// Painter.PaintTexHeight into UI units.
		var t_size = Vector2.one * slider.value;
		t_size *= 2;
		t_size.x += 1;
		t_size.y += 1;
		t_size *= this.sihouetteImage.rectTransform.sizeDelta.y / Painter.PaintTexHeight;

		this.previewImage.rectTransform.sizeDelta = t_size;
		// Awake can run before any listener subscribes, hence the null check.
		if (onValueChanged != null)
			onValueChanged (Mathf.RoundToInt (slider.value));
	}

	internal void SetColor (Color a_color)
	{
		this.previewImage.color = a_color;
	}

	protected int UiHeight { get { return 1920; } }

	protected int UiWidth
	{
		get { return Mathf.CeilToInt (this.UiHeight * (float)Screen.width / Screen.height); }
	}
}
