using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Integer stepper tied to an InputField. Steps add a signed amount and clamp only toward the limit
/// they move to. Typed text is parsed as an integer and clamped to [min, max]. Every change
/// rewrites the field and raises onValueChanged.
/// </summary>
public class IntOldSchoolSlider : MonoBehaviour
{
	private int _value;
	internal int Value { get { return _value; } }
	public int startValue;
	public InputField editField;
	public int smallIncrement = 1;
	public int bigIncrement = 10;
	/// <summary>
	/// The decrements are added, so they must be negative.
	/// </summary>
	public int smallDec = -1;
	public int bigDec = -10;
	public int min;
	public int max = 110;
	internal IntCallback onValueChanged;

	void Awake()
	{
		// The start value is shown without clamping.
		_value = startValue;
		UpdateValue ();
	}

	public void SmallInc()
	{
		_value += smallIncrement;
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
		_value = Value + bigIncrement;
		// For example, with max 110, a value of 105 plus 10 gives 115, which is clamped to 110.
		_value = Mathf.Min (_value, max);
		UpdateValue ();
	}

	public void BigDec ()
	{
		_value += bigDec;
		_value = Mathf.Max (min, _value);
		UpdateValue ();
	}

	public void OnEndEdit()
	{
		// Text that is not an integer keeps the stored value, and UpdateValue shows it again.
		int value;
		if (int.TryParse (editField.text, out value))
			_value = Mathf.Clamp (value, min, max);
		UpdateValue ();
	}

	protected void UpdateValue()
	{
		editField.text = _value.ToString ();
		if (onValueChanged != null)
			onValueChanged (_value);
	}
}
