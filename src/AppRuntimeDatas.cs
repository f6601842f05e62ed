/*
 * Holds a snapshot of the patient settings and burn figures that the result displays read, and
 * formats them for display. Refresh copies the four slider values, the burn fractions and the two
 * surface values from AppManager, so it must run after the current BurnedData is set. Burn and
 * Area keep raw floats and expose each one twice: the StringType overloads return formatted text,
 * the FloatType overloads return the raw number.
 */
using System;
using System.Globalization;
using UnityEngine;
using SmartLocalization;

/// <summary>
/// StringType, FloatType and IntType carry no data; an instance only selects which getter overload
/// runs, and each access to type builds a new one.
/// </summary>
internal class StringType
{
    internal static StringType type { get { return new StringType(); } }
}
internal class FloatType
{
    internal static FloatType type { get { return new FloatType(); } }
}
internal class IntType
{
    internal static IntType type { get { return new IntType(); } }
}

public class AppRuntimeDatas
{
    private AppManager app;

    private int age;
    private int weight;
    private int height;
    private float parkland;

    internal Burn burn;
    internal Area area;

    public AppRuntimeDatas(AppManager manager)
    {
        this.app = manager;
        burn = new Burn();
        area = new Area();
    }

    /// <summary>
    /// Built anew on each access from a clone of the invariant format, so no caller edits a shared
    /// instance. With a space as group separator, 1234567 under "#,0" prints "1 234 567".
    /// </summary>
    public static NumberFormatInfo NumberFormat
    {
        get
        {
            NumberFormatInfo f = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
            f.NumberGroupSeparator = " ";
            return f;
        }
    }

    internal int Age { get { return this.age; } }
    internal int Weight { get { return this.weight; } }
    internal int Height { get { return this.height; } }
    internal float Parkland { get { return this.parkland; } }

    /// <summary>
    /// all[0], all[1] and all[2] become first, second and third degree. SurfaceBruleeTotaleCM2 is
    /// recomputed here from the current data.
    /// </summary>
    public void Refresh()
    {
        age = app.sliderAge.Value;
        weight = app.sliderWeight.Value;
        height = app.sliderHeight.Value;
        parkland = app.sliderParkland.Value;

        burn.SetTotal(app.CurrentBurnDatas.TotalBurned);
        burn.SetFirstDegree(app.CurrentBurnDatas.all[0]);
        burn.SetSecondDegree(app.CurrentBurnDatas.all[1]);
        burn.SetThirdDegree(app.CurrentBurnDatas.all[2]);

        area.SetSbtCM2(app.surfaceCalculator.SurfaceBruleeTotaleCM2(app.CurrentBurnDatas));
        area.SetSctM2(app.surfaceCalculator.SCTm2);
    }

    internal class Burn
    {
        private float total;
        private float firstDegree;
        private float secondDegree;
        private float thirdDegree;

        public Burn() { }

        internal void SetTotal(float value)
        {
            this.total = value;
        }

        internal void SetFirstDegree(float value)
        {
            this.firstDegree = value;
        }

        internal void SetSecondDegree(float value)
        {
            this.secondDegree = value;
        }

        internal void SetThirdDegree(float value)
        {
            this.thirdDegree = value;
        }

        /// <summary>
        /// Fractions become percents with one decimal, formatted in the current culture: 0.1234
        /// gives "12.3".
        /// </summary>
        internal string GetTotal(StringType type)
        {
            return AddPercent((this.total * 100f).ToString("#,0.0"));
        }

        internal string GetFirstDegree(StringType type)
        {
            return AddPercent((this.firstDegree * 100f).ToString("#,0.0"));
        }

        internal string GetSecondDegree(StringType type)
        {
            return AddPercent((this.secondDegree * 100f).ToString("#,0.0"));
        }

        internal string GetThirdDegree(StringType type)
        {
            return AddPercent((this.thirdDegree * 100f).ToString("#,0.0"));
        }

        internal float GetTotal(FloatType type)
        {
            return this.total;
        }

        internal float GetFirstDegree(FloatType type)
        {
            return this.firstDegree;
        }

        internal float GetSecondDegree(FloatType type)
        {
            return this.secondDegree;
        }

        internal float GetThirdDegree(FloatType type)
        {
            return this.thirdDegree;
        }

        /// <summary>
        /// A French culture puts the sign after the number with a space ("12.3 %"); any other
        /// culture puts it first ("% 12.3").
        /// </summary>
        private string AddPercent(string value)
        {
            if (LanguageManager.Instance.CurrentlyLoadedCulture.languageCode.Equals("fr"))
            {
                return value + " %";
            }
            else
            {
                return "% " + value;
            }
        }
    }

    internal class Area
    {
        private float SbtCM2;
        private float SctM2;

        public Area() { }

        internal void SetSbtCM2(float value)
        {
            this.SbtCM2 = value;
        }

        internal void SetSctM2(float value)
        {
            this.SctM2 = value;
        }

        /// <summary>
        /// Grouped with spaces and shown without decimals, e.g. 15234.6 gives "15 235".
        /// </summary>
        internal string GetSbtCM2(StringType type)
        {
            return SbtCM2.ToString("#,0", AppRuntimeDatas.NumberFormat);
        }

        internal float GetSbtCM2(FloatType type)
        {
            return SbtCM2;
        }

        /// <summary>
        /// Four decimals in the current culture, e.g. 1.7 gives "1.7000".
        /// </summary>
        internal string GetSctM2(StringType type)
        {
            return this.SctM2.ToString("0.0000");
        }

        internal float GetSctM2(FloatType type)
        {
            return SctM2;
        }
    }
}
