/*
 * Defines the mask and body-part enums, the inspector-set texture and color groups, and the
 * burn-ratio containers. TextureManager ties the pages, the painters and the comparator together.
 * Choosing page 1 or 2 loads the front or back mask, for kid or adult, into the comparator and the
 * matching painter. Each painter texture change is sent to the comparator. Its finished callback
 * runs on the comparator's worker thread, stores that face's ratios and recalculates. The result
 * only reaches the app in Update, on the main thread.
 */
using UnityEngine;

/// <summary>
/// The order matters: TextureComparator turns the value into an index into its four-slot mask
/// array, 0 being babyFront and 3 guyBack.
/// </summary>
public enum EMask
{
    BABY_FRONT,
    BABY_BACK,
    GUY_FRONT,
    GUY_BACK
};

/// <summary>
/// Same order as BodyPartsIndex, so a cast EBodyParts value and the matching constant select the
/// same zone row, HEAD 0 through FOOT 9.
/// </summary>
public enum EBodyParts
{
    HEAD,
    NECK,
    HANDS,
    FOREARMS,
    ARMS,
    TORSO,
    PELVIS,
    THIGH,
    CALVES,
    FOOT
};

[System.Serializable]
public struct Masks
{
    public Texture2D babyFront;
    public Texture2D babyBack;
    public Texture2D guyFront;
    public Texture2D guyBack;
};

[System.Serializable]
public struct BodyParts
{
    public Color head;
    public Color neck;
    public Color hands;
    public Color forearms;
    public Color arms;
    public Color torso;
    public Color pelvis;
    public Color thigh;
    public Color calves;
    public Color foot;
};

public struct BodyPartsIndex
{
    public const int HEAD = 0;
    public const int NECK = 1;
    public const int HANDS = 2;
    public const int FOREARMS = 3;
    public const int ARMS = 4;
    public const int TORSO = 5;
    public const int PELVIS = 6;
    public const int THIGH = 7;
    public const int CALVES = 8;
    public const int FOOT = 9;
}

/// <summary>
/// Rows of zones are body zones and columns follow EBurnDegree, 0 to 2 for the burn degrees and 3
/// for unburned; all holds the same four ratios for the whole mask.
/// </summary>
public struct BurnedData
{
    public static BurnedData Empty
    {
        get
        {
            var datas = new BurnedData();
            datas.Init();
            return datas;
        }
    }

    public float[,] zones;
    public float[] all;
    
    /// <summary>
    /// Starts every zone and the total as fully unburned, with column 3 set to 1 and the degree
    /// columns left at 0.
    /// </summary>
    public void Init()
    {
        zones = new float[TextureManager.NB_ZONES, 4];
        all = new float[4];
        for (int i = 0; i < TextureManager.NB_ZONES; ++i)
        {
            zones[i, 3] = 1.0f;
        }
        all[3] = 1.0f;

    }

    /// <summary>
    /// Sums only the three burn degrees, so all = {0.10, 0.05, 0, 0.85} gives 0.15.
    /// </summary>
    public float TotalBurned
    {
        get
        {
            return all[0] + all[1] + all[2];
        }
    }


}

public delegate void BurnDataCallBack(BurnedTextureData datas);

public struct BurnedTextureData
{
    BurnedData datas;
    private bool isFaceAvant;

    /// <summary>
    /// The arrays are stored by reference, not copied.
    /// </summary>
    public BurnedTextureData(float[,] zonesPercent, float[] allPercent, bool front)
    {
        datas = new BurnedData();
        datas.zones = zonesPercent;
        datas.all = allPercent;
        isFaceAvant = front;
    }

    public bool IsFront
    {
        get
        {
            return isFaceAvant;
        }
    }

    public float GetRatioZone(EBodyParts bodyPart, EBurnDegree burnDegree)
    {
        return datas.zones[(int)bodyPart, (int)burnDegree];
    }

    public float GetRatioZone(int zoneIndex, int degreeIndex)
    {
        return datas.zones[zoneIndex, degreeIndex];
    }

    public float GetRatioAll(EBurnDegree burnDegree)
    {
        return datas.all[(int)burnDegree];
    }

    public float GetRatioAll(int index)
    {
        return datas.all[index];
    }

    /// <summary>
    /// Gives this instance fresh, fully unburned arrays. Since this is a struct, only the variable
    /// it is called on changes.
    /// </summary>
    public void Reset()
    {
        datas.Init();
    }
}

/// <summary>
/// Where all masks are treated.
/// </summary>
public class TextureManager : MonoBehaviour
{
    public const int NB_ZONES = 10;
    public const int NB_MASKS = 4;

    public TextureComparator textureComparator;
    public AppManager appManager;
    public PageSelection pageSelection;
    public BrulureCalculator brulureCalculator;


    private BurnedTextureData frontPixelPercent;
    private BurnedTextureData backPixelPercent;
    private BurnedData burnedDatas;
    private bool _processFinished;

    internal static int WIDTH
    {
        get
        {
            return Painter.PaintTexWidth;
        }
    }
    internal static int HEIGHT
    {
        get
        {
            return Painter.PaintTexHeight;
        }
    }

    private void Awake()
    {
        pageSelection.onPageSelection += OnPageSelection;
        textureComparator.onCompareFinished += OnComparationFinished;
        textureComparator.SetColors(appManager.colorSelectionGroup.firstDegreeColor,
            appManager.colorSelectionGroup.secondDegreeColor,
            appManager.colorSelectionGroup.thirdDegreeColor);

        foreach (var painter in appManager.painters)
        {
            painter.onTextureChanged += OnTextureChanged;
        }

        // Ensures Calculate receives non-null, unburned data for a face that has not been compared
        // yet.
        frontPixelPercent.Reset();
        backPixelPercent.Reset();
    }

    /// <summary>
    /// The calculation runs on the comparator's thread and only sets a flag; the result is handed
    /// to appManager here, on the main thread.
    /// </summary>
    private void Update()
    {
        if (_processFinished)
        {
            _processFinished = false;
            appManager.SetResult(burnedDatas);
        }
    }

    /// <summary>
    /// Page 1 loads the front mask into painters[0] and page 2 loads the back mask into
    /// painters[1]; any other page leaves the mask unchanged.
    /// </summary>
    private void OnPageSelection(int index) {
        switch (index)
        {
            case 0:
                break;
            case 1:
                textureComparator.SetMask((appManager.IsKid ? EMask.BABY_FRONT : EMask.GUY_FRONT));
                appManager.painters[0].SetMaskTexture(textureComparator.CurrentMask);
                break;
            case 2:
                textureComparator.SetMask((appManager.IsKid ? EMask.BABY_BACK : EMask.GUY_BACK));
                appManager.painters[1].SetMaskTexture(textureComparator.CurrentMask);
                break;
            default:
                break;
        }
    }

    private void OnTextureChanged(Texture2D texture, bool isFaceAvant)
    {
        textureComparator.Process(texture, isFaceAvant);
    }

    /// <summary>
    /// Keeps the latest result for each face and recalculates from both, so a back result is
    /// combined with the last stored front.
    /// </summary>
    private void OnComparationFinished(BurnedTextureData textureData)
    {
        if (textureData.IsFront)
        {
            frontPixelPercent = textureData;
        }
        else
        {
            backPixelPercent = textureData;
        }

        CallCalculator();
    }

    internal void CallCalculator()
    {
        burnedDatas = brulureCalculator.Calculate(frontPixelPercent, backPixelPercent, appManager.sliderAge.Value);
        _processFinished = true;
    }

    /// <summary>
    /// Only resets the stored ratios; burnedDatas keeps its value until the next CallCalculator.
    /// </summary>
    internal void Clear()
    {
        frontPixelPercent.Reset();
        backPixelPercent.Reset();
    }
}
