/*
 * Computes body surface area from the AppManager's height and weight sliders and scales a burned
 * fraction into square metres or square centimetres.
 */
using UnityEngine;

public class SurfacesCalculator
{
    internal AppManager manager;

    internal SurfacesCalculator(AppManager a_manager)
    {
        manager = a_manager;
    }

    private int Poids
    {
        get
        {
            return manager.sliderWeight.Value;
        }
    }

    private int Taille
    {
        get
        {
            return manager.sliderHeight.Value;
        }
    }

    private int Age
    {
        get
        {
            return manager.sliderAge.Value;
        }
    }

    public float SCTm2
    {
        get
        {
            // Only the Du Bois result is exposed.
            return FormuleDubois;
        }
    }

    public float SCTcm2
    {
        get
        {
            return SCTm2 * 10000f;
        }
    }

    //Formule Dubois & Dubois (met en jeu le poids et la taille)
    private float FormuleDubois
    {
        get
        {
            // With height 170 and weight 70: 0.007184 × 41.4 × 6.08 ≈ 1.81 m².
            return 0.007184f * Mathf.Pow(Taille, 0.725f) * Mathf.Pow(Poids, 0.425f);
        }
    }

    //Formule Boyd (met en jeu le poids et la taille)
    private float FormuleBoyd
    {
        get
        {
            return 0.0332965f * Mathf.Pow(Taille, 0.3f) * Mathf.Pow(Poids,
                0.6157f - 0.0816474f * Mathf.Log(Poids));
        }
    }

    //Formule Mosteller
    private float FormuleMosteller
    {
        get
        {
            return Mathf.Sqrt(Taille * Poids / 3600f);
        }
    }

    //Formule Pédiatrique (met en jeu le poids)
    private float FormulePediatrique
    {
        get
        {
            return (4f * Poids + 7f) / (Poids + 90f);
        }
    }

    internal float SurfaceBruleeTotaleCM2(BurnedData data)
    {
        // A TotalBurned of 0.15 with 1.81 m² gives about 2,700 cm².
        return data.TotalBurned * SCTcm2;
    }

    internal float SurfaceBruleeTotaleM2(BurnedData data)
    {
        return data.TotalBurned * SCTm2;
    }
}
