/*
 * Integer version of the paired slider and text field: Value is the slider value rounded to the
 * nearest int, kept in step with the field text and reported to onValueChanged.
 */
using UnityEngine;
using System.Globalization;
using UnityEngine.UI;

public class CustomIntSlider : MonoBehaviour
{
	public Slider slider;
	public InputField inputField;
	internal IntCallback onValueChanged;

	internal int Value { get { return Mathf.RoundToInt (slider.value);} }

	private void Awake ()
	{
		UpdateValue ();
		inputField.onEndEdit.AddListener (OnInputFieldChanged);
		slider.onValueChanged.AddListener (OnValueChanged);
	}

	public void OnValueChanged (float value)
	{
		if (!inputField.text.Equals (Value.ToString ()))
		{
			inputField.text = Value.ToString ();
		}
		UpdateValue ();
	}

	protected void UpdateValue ()
	{
		if (onValueChanged != null)
			onValueChanged (Value);
	}

	/// <summary>
	/// Parsed with the invariant culture; non-integers only log an error, and entries above
	/// maxValue show maxValue in the field.
	/// </summary>
	internal void OnInputFieldChanged (string value)
	{
		int n = -1;
		if (!int.TryParse (value, NumberStyles.Any, CultureInfo.InvariantCulture, out n))
		{
			Debug.LogError ("This input field supports only integer.");
		} else
		{
			if (n > slider.maxValue)
				inputField.text = slider.maxValue.ToString ();
			slider.value = n;
			UpdateValue ();
		}
	}
}
