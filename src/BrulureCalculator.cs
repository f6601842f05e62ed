/*
 * Turns the burned fractions read from the front and back textures into a BurnedData, weighting
 * each zone and degree by that zone's body share for the given age.
 */
using UnityEngine;

public class BrulureCalculator : MonoBehaviour
{
    private Ratio ratios;

    public BrulureCalculator(){}

    /// <summary>
    /// zones[x, y] is the weighted front plus back value for zone x and degree y, and all[y] sums
    /// it over all zones. Each all entry is then divided by RatioTotal and rounded to four
    /// decimals, e.g. 0.123456 becomes 0.1235.
    /// </summary>
    public BurnedData Calculate(BurnedTextureData frontTexture, BurnedTextureData backTexture, int age)
    {
        ratios = new Ratio (age);
		BurnedData data = new BurnedData ();
		data.Init ();
		float[] front;
		float[] back;
        for (int x = 0; x < data.zones.GetLength (0); x++) {
            front = GetPercentZone (frontTexture, x);
            back = GetPercentZone (backTexture, x);
            for (int y = 0; y < data.zones.GetLength (1); y++) {
                data.zones [x, y] = front [y] + back [y];
                data.all [y] += data.zones [x, y];
            }
        }
        for (int x = 0; x < data.all.GetLength (0); x++) {
            data.all [x] = Mathf.RoundToInt((float)((decimal)data.all [x] * 10000 / ratios.RatioTotal))/10000f;
        }
        return data;
    }

    /// <summary>
    /// Returns four entries, one per degree index; each is the zone's share times the texture's
    /// ratio for that zone and degree.
    /// </summary>
    private float[] GetPercentZone(BurnedTextureData texture, int zoneIndex)
    {
        float[] datas = new float[4];
        for (int i = 0; i < 4; i++)
        {
            datas[i] = (float)(ratios.Get(zoneIndex, texture.IsFront) * (decimal)texture.GetRatioZone(zoneIndex, i));
        }
        return datas;
    }
}
