/*
 * Numeric stepper tied to an InputField. The four step methods add a signed amount and clamp only
 * against the limit in that direction. Typed text is parsed and clamped to [min, max]. Every
 * change rewrites the field with one decimal and raises onValueChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatOldSchoolSlider : MonoBehaviour
{
	protected float _value;
	internal float Value { get { return _value; } }
	public float startingValue;
	public InputField editField;
	public float smallIncrement = 1f;
	public float bigIncrement = 10f;
	/// <summary>
	/// The decrements are added, not subtracted, so they must be negative.
	/// </summary>
	public float smallDec = -1f;
	public float bigDec = -10f;
	public float min;
	public float max = 15;
	internal FloatCallback onValueChanged;

	void Awake()
	{
		// The starting value is shown without clamping.
		_value = startingValue;
		UpdateValue ();
	}

	public void SmallInc()
	{
		_value += smallIncrement;
		// For example, 14 + 1 with max 15 gives 15, and 14 + 10 also gives 15.
		_value = Mathf.Min (_value, max);
		UpdateValue ();
	}

	public void SmallDec()
	{
		_value += smallDec;
		_value = Mathf.Max (min, _value);
		UpdateValue ();
	}

	public void BigInc()
	{
		_value += bigIncrement;
		_value = Mathf.Min (_value, max);
		UpdateValue ();
	}

	public void BigDec()
	{
		_value += bigDec;
		_value = Mathf.Max (min, _value);
		UpdateValue ();
	}

	public void OnEndEdit()
	{
		// Text that is not a number keeps the stored value, and UpdateValue shows it again.
		float value;
		if (float.TryParse (editField.text, out value))
			_value = Mathf.Clamp (value, min, max);
		UpdateValue ();
	}

	void UpdateValue()
	{
		editField.text = _value.ToString("0.0");
		if(onValueChanged!=null)
			onValueChanged (_value);
	}
}
