/*
 * Builds a fixed French text from runtime data when the object is constructed. It has an identity
 * block with age, weight, height and total body surface, then a block with the total burn surface
 * and the first-, second- and third-degree figures, separated by a blank line. The text is
 * computed only once, so later data changes are not reflected.
 */
using SmartLocalization;

public class Descriptor
{
	string _value;
	public string Text { get { return _value; } }
	AppRuntimeDatas _data;

	public Descriptor (AppRuntimeDatas data)
	{
		_data = data;
		SetValue ();
	}

	void SetValue()
	{
		_value = IdentityBloc () + "\n\n" + BrulureBloc ();
	}

	string IdentityBloc()
	{
		return "<b>Identité :</b>" + 
		"\nAge\t:" + _data.Age.ToString() + " ans." + 
		"\nPoids\t:" + _data.Weight.ToString () + " kg." +
		"\nTaille\t" + _data.Height.ToString () + " cm." +
		"\n" + 
		"\n" + "Surface corporelle totale : " + _data.area.GetSctM2 (StringType.type) + " m²." +
		"\n";

	}

	string BrulureBloc()
	{
		return "<b>Surface brulée totale\t:</b>" + _data.area.GetSbtCM2 (StringType.type) + " cm² (" + _data.burn.GetTotal (StringType.type) + ")"+
		"\n1er degré\t:" + _data.burn.GetFirstDegree (StringType.type) +
		"\n2ème degré\t:" + _data.burn.GetSecondDegree (StringType.type) +
		"\n3ème degré\t:" + _data.burn.GetThirdDegree (StringType.type);
	}

}
