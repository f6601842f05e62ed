using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Multiplies parkland, weight and the burned ratio times 100 (rounded to one decimal), then
/// divides half over 8 and half over 16. For example, ratio 0.2346 becomes 23.5; with parkland 4
/// and weight 70 the total is 6580, and the other two values are 411 and 206.
/// </summary>
public class ResultParkland : MonoBehaviour
{
	// Les 3 champs de texte pour finalement afficher les résultats du calcul
	public Text h0_h8;
	public Text h8_h24;
	public Text total;

	public void SetResult(int weight, float burnedRatio, float parkland)
	{
		float roundedRatio =  Mathf.Round(burnedRatio*1000)/10;
		float totalVolume = parkland * weight * roundedRatio;
		float hourlyH0H8 = totalVolume / 2 / 8;
		float hourlyH8H24 = totalVolume / 2 / 16;

		h0_h8.text = hourlyH0H8.ToString ("#,0", AppRuntimeDatas.NumberFormat);
		h8_h24.text = hourlyH8H24.ToString ("#,0", AppRuntimeDatas.NumberFormat);
		total.text = totalVolume.ToString ("#,0", AppRuntimeDatas.NumberFormat);
	}
}
