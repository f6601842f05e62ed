using UnityEngine;

using System;
using System.Threading;

/// <summary>
/// The values index the degree dimension of the percentage and count arrays, so they must stay 0 to
/// 3.
/// </summary>
public enum EBurnDegree : int
{
    FIRST = 0,
    SECOND = 1,
    THIRD = 2,
    NO_BURNED = 3
}

/// <summary>
/// Class who calculate the percentage of burnt in each zone of a mask.
/// </summary>
public class TextureComparator : MonoBehaviour
{
    /// <summary>
    /// Zone colours match when r, g and b each differ by strictly less than this amount; alpha is
    /// ignored.
    /// </summary>
    public static float colorComparatorMarge = 0.05f;
    public static float timeToWait = 0.1f;

    public BodyParts bodyColors;
    public Masks masks;


    Color[] _zonesColor;
    Texture2D[] _masks;

    Texture2D _currentMask;

    /// <summary>
    /// Held by a running comparison, so comparisons run one at a time and a mask swap waits.
    /// </summary>
    object _comparisonLock = new object();
    
    internal Texture2D CurrentMask
    {
        get { return _currentMask; }
    }

    float[,] _zonesPercent;
    float[] _allPercent;

    int[,] _nbPixelsZones;
    int[] _nbPixelsAll;

    Color firstDegree;
    Color secondDegree;
    Color thirdDegree;

    TextureWorkingData textureDatas;
    TextureWorkingData maskDatas;

    internal BurnDataCallBack onCompareFinished;

    private void Awake()
    {
        

        // The order must follow EBodyParts and BodyPartsIndex, so zone index i means the same part
        // everywhere.
        _zonesColor = new Color[TextureManager.NB_ZONES];
        _zonesColor[BodyPartsIndex.HEAD] = bodyColors.head;
        _zonesColor[BodyPartsIndex.NECK] = bodyColors.neck;
        _zonesColor[BodyPartsIndex.HANDS] = bodyColors.hands;
        _zonesColor[BodyPartsIndex.FOREARMS] = bodyColors.forearms;
        _zonesColor[BodyPartsIndex.ARMS] = bodyColors.arms;
        _zonesColor[BodyPartsIndex.TORSO] = bodyColors.torso;
        _zonesColor[BodyPartsIndex.PELVIS] = bodyColors.pelvis;
        _zonesColor[BodyPartsIndex.THIGH] = bodyColors.thigh;
        _zonesColor[BodyPartsIndex.CALVES] = bodyColors.calves;
        _zonesColor[BodyPartsIndex.FOOT] = bodyColors.foot;

        // The order must follow EMask.
        _masks = new Texture2D[TextureManager.NB_MASKS];
        _masks[0] = masks.babyFront;
        _masks[1] = masks.babyBack;
        _masks[2] = masks.guyFront;
        _masks[3] = masks.guyBack;
    }

    /// <summary>
    /// Set the colors of the game.
    /// </summary>
    /// <param name="first"></param> the fist color.
    /// <param name="second"></param> the second color.
    /// <param name="third"></param> the third color.
    public void SetColors(Color first, Color second, Color third)
    {
        firstDegree = first;
        secondDegree = second;
        thirdDegree = third;
    }

    /// <summary>
    /// Set the mask with a EMask.
    /// </summary>
    /// <param name="maskType"></param> the type of mask.
    public void SetMask(EMask maskType)
    {
        SetMask(_masks[(int)maskType]);
    }

    /// <summary>
    /// Set the mask with a Texture2D
    /// </summary>
    /// <param name="a_maskTexture"></param> the texture containing the mask.
    public void SetMask (Texture2D a_maskTexture)
    {
        // Mask and painting are read at the same x, y, so a mask of another size is refused and
        // the previous mask stays in use.
        if (IsRightSize(a_maskTexture))
        {
            if (_currentMask == null)
                _currentMask = a_maskTexture;
            else
            {
                // A swap waits while a running comparison holds the lock.
                lock (_comparisonLock)
                {
                    _currentMask = a_maskTexture;
                }
            }

            textureDatas.width = TextureManager.WIDTH;
            textureDatas.height = TextureManager.HEIGHT;

            maskDatas.width = _currentMask.width;
            maskDatas.height = _currentMask.height;
            // Mask pixels are copied to an array here, so the worker thread reads plain Color
            // arrays rather than the textures.
            maskDatas.color = _currentMask.GetPixels();
        }
        else
        {
            Debug.LogError("Given mask's size has to be " + TextureManager.WIDTH + " * " + TextureManager.HEIGHT + ", it isn't. Can't use this mask.");
        }
    }

    /// <summary>
    /// Method to begin the treatment.
    /// </summary>
    /// <param name="a_paintedTexture"></param> the texture containing the paint.
    /// <param name="a_isFaceAvant"></param> whether the painted texture is the front face.
    /// <returns></returns> value saying if the mask has been setted.
    public int Process(Texture2D a_paintedTexture, bool a_isFaceAvant)
    {
        // The return value is 0 when no mask is set and 1 when a thread has started; results
        // arrive only through onCompareFinished.
        if (_currentMask == null)
        {
            Debug.LogError("Mask hasn't been setted. Can't process texture comparator.");
            return 0;
        }
        // Painted pixels are read on the calling thread before the worker starts.
        textureDatas.color = a_paintedTexture.GetPixels();
        // The thread keeps its own copies of the painting, the mask and the face, since a later
        // Process or SetMask replaces them before a queued comparison runs.
        TextureWorkingData painted = textureDatas;
        TextureWorkingData mask = maskDatas;
        // Each call starts its own thread, and the lock in StartComparator runs the
        // comparisons one at a time.
        Thread treatmentThread = new Thread(() => StartComparator(painted, mask, a_isFaceAvant));
        treatmentThread.Start();

        return 1;
    }

    public int Process(Texture2D a_paintedTexture, EMask a_mask, bool a_isFaceAvant)
    {
        SetMask(a_mask);
        return Process(a_paintedTexture, a_isFaceAvant);
    }

    /// <summary>
    /// Treatment method.
    /// </summary>
    private void StartComparator(TextureWorkingData a_painted, TextureWorkingData a_mask, bool a_isFaceAvant)
    {
        lock (_comparisonLock)
        {
            InitTabs();
            CompareTexture(a_painted, a_mask);
            ComputeZonesPercent();
            ComputeAllPercent();

            // The callback runs on the worker thread, so it must be assigned before Process and
            // its handlers must hand work back to the main thread.
            onCompareFinished(new BurnedTextureData(_zonesPercent, _allPercent, a_isFaceAvant));
        }
    }

    private bool IsRightSize(Texture2D tex)
    {
        return tex.width == TextureManager.WIDTH && tex.height == TextureManager.HEIGHT;
    }

    /// <summary>
    /// Initialise the tabs used to store datas..
    /// </summary>
    private void InitTabs()
    {
        // Arrays are recreated on every run, so results already handed out are never overwritten.
        _zonesPercent = new float[_zonesColor.Length, 4];
        _allPercent = new float[4];

        _nbPixelsZones = new int[_zonesColor.Length, 4];
        _nbPixelsAll = new int[4];
    }

    /// <summary>
    /// Retrieving datas from the comparison mask / Painting mask.
    /// </summary>
    private void CompareTexture(TextureWorkingData a_painted, TextureWorkingData a_mask)
    {
        for (int x = 0; x < a_mask.width; ++x)
        {
            for (int y = 0; y < a_mask.height; ++y)
            {
                Color pixelMask = a_mask.GetColorAtXY(x, y);
                // Mask pixels with zero alpha lie outside the body and are counted in no zone and
                // not in the whole-body total.
                if (pixelMask.a != 0)
                    CheckablePixel(pixelMask, a_painted.GetColorAtXY(x, y));
            }
        }
    }

    /// <summary>
    /// Check pixels to see what colors are in witch zone.
    /// </summary>
    private void CheckablePixel(Color pixelMask, Color pixelPainted)
    {
        for (int i = 0; i < _zonesColor.Length; i++)
        {
            if (AreSameColors(_zonesColor[i], pixelMask))
            {
                // A pixel is counted in every zone whose colour lies within the margin of its mask
                // colour.
                _nbPixelsZones[i, (int)WhichColor(pixelPainted)]++;
            }
        }

        // The whole-body count goes up once per pixel, even when no zone colour matched.
        _nbPixelsAll[(int)WhichColor(pixelPainted)]++;
    }

    internal static bool AreSameColors (Color one, Color other)
    {
        if (Mathf.Abs(one.r - other.r) < colorComparatorMarge &&
            Mathf.Abs(one.g - other.g) < colorComparatorMarge &&
            Mathf.Abs(one.b - other.b) < colorComparatorMarge)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Get the degree of a given pixel.
    /// </summary>
    /// <param name="pixel"></param> the pixel to check.
    /// <returns></returns> the enum value of the prescibed degree.
    private EBurnDegree WhichColor(Color pixel)
    {
        // Painted pixels are compared with Color equality, not the zone margin; any other colour
        // counts as unburned.
        if (pixel == firstDegree)
            return EBurnDegree.FIRST;

        else if (pixel == secondDegree)
            return EBurnDegree.SECOND;

        else if (pixel == thirdDegree)
            return EBurnDegree.THIRD;

        else
            return EBurnDegree.NO_BURNED;
    }


    /// <summary>
    /// Calculate the percentage of burnt in the zones.
    /// </summary>
    private void ComputeZonesPercent()
    {
        for (int i = 0; i < _zonesPercent.GetLength(0); i++)
        {
            int nbPixelIfAllSkin = 0;
            nbPixelIfAllSkin += _nbPixelsZones[i, 0];
            nbPixelIfAllSkin += _nbPixelsZones[i, 1];
            nbPixelIfAllSkin += _nbPixelsZones[i, 2];
            nbPixelIfAllSkin += _nbPixelsZones[i, 3];

            for (int j = 0; j < 4; j++)
            {
                // Example: 30 first-degree, 10 third-degree and 160 unburned pixels out of 200
                // give 0.15, 0, 0.05 and 0.8. A zone with no pixels gives 0/0 as float, which is
                // NaN.
                _zonesPercent[i, j] = (float)_nbPixelsZones[i, j] / nbPixelIfAllSkin;
            }
        }
    }

    /// <summary>
    /// Calculate the percentage of burnt in the whole mask.
    /// </summary>
    private void ComputeAllPercent()
    {
        int nbPixelIfAllSkin = 0;
        nbPixelIfAllSkin += _nbPixelsAll[0];
        nbPixelIfAllSkin += _nbPixelsAll[1];
        nbPixelIfAllSkin += _nbPixelsAll[2];
        nbPixelIfAllSkin += _nbPixelsAll[3];

        for (int i = 0; i < 4; i++)
        {
            // Same division as for the zones; an empty mask gives NaN everywhere.
            _allPercent[i] = (float)_nbPixelsAll[i] / nbPixelIfAllSkin;
        }
    }

    /// <summary>
    /// Parse a zone value to a string.
    /// </summary>
    /// <param name="zone"></param> the iondex of the zone.
    /// <returns></returns> a String containing the zone name.
    private string GetZoneName(int zone)
    {
        switch (zone)
        {
            case BodyPartsIndex.HEAD:
                return "TETE";
            case BodyPartsIndex.NECK:
                return "COU";
            case BodyPartsIndex.HANDS:
                return "MAINS";
            case BodyPartsIndex.FOREARMS:
                return "AVANT-BRAS";
            case BodyPartsIndex.ARMS:
                return "BRAS";
            case BodyPartsIndex.TORSO:
                return "TORSE";
            case BodyPartsIndex.PELVIS:
                return "PELVIS";
            case BodyPartsIndex.THIGH:
                return "CUISSE";
            case BodyPartsIndex.CALVES:
                return "MOLLET";
            case BodyPartsIndex.FOOT:
                return "PIEDS";
            default:
                return string.Empty;
        }
    }
}
