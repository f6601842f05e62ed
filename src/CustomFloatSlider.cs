/*
 * Float slider paired with a text field. Slider moves are rounded up to a 0.1 step and written to
 * the field, field entries are parsed and pushed into the slider, and both paths report the value
 * to onValueChanged.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class CustomFloatSlider: MonoBehaviour
{
	public Slider slider;
	public InputField inputField;
	internal FloatCallback onValueChanged;

	private float _value;
	internal float Value { get { return _value;} }

	private void Awake ()
	{
		_value = slider.value;
		UpdateValue ();
		inputField.onEndEdit.AddListener (OnInputFieldChanged);
		slider.onValueChanged.AddListener (OnValueChanged);
	}

	public void OnValueChanged (float value)
	{
		// Steps up to the next 0.1 multiple above the value: 2.34 gives 2.4, and 2.4 stays 2.4.
		_value = RoundTo (slider.value, 0.1f);
		if (!inputField.text.Equals (Value.ToString ()))
		{
			// A one-character value such as 3 prints as "3"; longer ones get one decimal, so 10
			// prints "10.0" and 2.4 prints "2.4".
			if(_value.ToString().Length < 2){
				SetText (Value.ToString ("#,0"));
			}else{
				SetText (Value.ToString ("#,0.0"));
			}
		}
		UpdateValue ();
	}

	protected void UpdateValue ()
	{
		if (onValueChanged != null)
			onValueChanged (Value);
	}

	/// <summary>
	/// Text is parsed with the invariant culture, and a parse failure only logs an error. Above
	/// maxValue, the field shows maxValue while the slider clamps.
	/// </summary>
	internal void OnInputFieldChanged (string value)
	{
		float n = -1;
		if (!float.TryParse (value, NumberStyles.Any ,CultureInfo.InvariantCulture, out n))
		{
			Debug.LogError ("This input field supports only float.");
		} else
		{
			if (n > slider.maxValue)
				SetText (slider.maxValue.ToString ());
			slider.value = n;
			UpdateValue ();
		}
	}

	private float RoundTo(float value, float to)
	{
		return value + (to - value % to) % to;
	}

	private void SetText (string text)
	{
		inputField.text = text;
	}
}
