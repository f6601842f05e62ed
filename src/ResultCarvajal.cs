/*
 * Computes a total as 2000·SCTm2 + 5000·SCBm2, then divides half of it over 8 and half over 16,
 * and shows all three values rounded to whole numbers. For example, SCTm2 1.5 and SCBm2 0.3 give
 * 4500, then 281 and 141.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultCarvajal : MonoBehaviour
{

	public HorizontalLayoutGroup layoutParent;

	// Les 3 champs de texte pour finalement afficher les résultats du calcul
	public Text h0_h8;
	public Text h8_h24;
	public Text total;

	public void SetResult(float SCTm2, float SCBm2)
	{
		float totalVolume = 2000 * SCTm2 + 5000 * SCBm2;

		float hourlyH0H8 = totalVolume / 2 / 8;
		float hourlyH8H24 = totalVolume / 2 / 16;

		h0_h8.text = hourlyH0H8.ToString ("#,0", AppRuntimeDatas.NumberFormat);
		h8_h24.text = hourlyH8H24.ToString ("#,0", AppRuntimeDatas.NumberFormat);
		total.text = totalVolume.ToString ("#,0", AppRuntimeDatas.NumberFormat);
	}

	public void Active(bool active)
	{
		// Toggles only on a real change, then forces a canvas rebuild so the layout updates at
		// once.
		bool mustActivate = active && !gameObject.activeSelf;
		bool mustDeactivate = !active && gameObject.activeSelf;
		if(mustActivate || mustDeactivate)
		{
			gameObject.SetActive (active);
			Canvas.ForceUpdateCanvases();
		}
	}

}
