/*
 * Writes burn figures from runtime data into four labels, one per degree plus a summary line. The
 * summary joins the total, the burned surface in cm², a localized label looked up by key, and the
 * total body surface in m².
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class ResultBurnZone : MonoBehaviour
{
	public Text surfaceBurnedLabel;
	public Text resultFirstDegres;
	public Text resultSecondDegres;
	public Text resultThirdDegres;

	public void SetResult( AppRuntimeDatas data)
	{
		resultFirstDegres.text = data.burn.GetFirstDegree (StringType.type);
		resultSecondDegres.text = data.burn.GetSecondDegree (StringType.type);
		resultThirdDegres.text = data.burn.GetThirdDegree (StringType.type);
		surfaceBurnedLabel.text = string.Format ("{0} {1} cm² ({2} : {3} m²)",
		                                         data.burn.GetTotal(StringType.type),
		                                         data.area.GetSbtCM2 (StringType.type),
		                                         LanguageManager.Instance.GetTextValue ("PAGE_ONE_TOTALBODYSURFACE"),
		                                         data.area.GetSctM2 (StringType.type)	);
	}

}
