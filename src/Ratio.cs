/*
 * Gives each body zone's share of RatioTotal for an age, as decimals, with separate front and back
 * values for the pelvis. Head, Thigh and Calves change by age band, while the other zones are
 * fixed. Get maps an EBodyParts index to its share, and BrulureCalculator weights texture
 * fractions by it.
 */
using UnityEngine;

public class Ratio
{
    private int age;

    private decimal neck = 0.01m;
    private decimal hands = 0.025m;
    private decimal forearms = 0.03m;
    private decimal arms = 0.04m;
    private decimal torso = 0.13m;
    private decimal perinee = 0.01m;
    private decimal fesses = 0.05m;
    private decimal foot = 0.035m;

    public Ratio(int age){
        this.age = age;
    }

    /// <summary>
    /// Bands are checked from the oldest down, so 14 gets 0.045 and anything under 1, including
    /// negative ages, gets 0.095.
    /// </summary>
    public decimal Head{
        get {
            if(age >= 18)
                return 0.035m;
            else if(age >= 14)
                return 0.045m;
            else if(age >= 10)
                return 0.055m;
            else if(age >= 5)
                return 0.065m;
            else if(age >= 1)
                return 0.085m;
            else
                return 0.095m;
        }
    }

    public decimal Neck{
        get { return neck;}
    }

    public decimal Hands{
        get { return hands;}
    }

    public decimal Forearms{
        get { return forearms;}
    }

    public decimal Arms{
        get { return arms;}
    }

    public decimal Torso{
        get { return torso;}
    }

    public decimal Pelvis(bool isFront){
        return isFront ? perinee : fesses;
    }

    public decimal Thigh{
        get { 
            if(age >= 18)
                return 0.095m;
            else if(age >= 14)
                return 0.09m;
            else if(age >= 10)
                return 0.085m;
            else if(age >= 5)
                return 0.08m;
            else if(age >= 1)
                return 0.065m;
            else
                return 0.055m;
        }
    }

    /// <summary>
    /// There is no separate band under 1: every age below 5 gets 0.05.
    /// </summary>
    public decimal Calves{
        get { 
            if(age >= 18)
                return 0.07m;
            else if(age >= 14)
                return 0.065m;
            else if(age >= 10)
                return 0.06m;
            else if(age >= 5)
                return 0.055m;
            else
                return 0.05m;
        }
    }

    public decimal Foot{
        get { return foot;}
    }

    /// <summary>
    /// The pelvis counts once (perinee plus fesses), while every other zone counts twice, for front
    /// and back. In each age band Head, Thigh and Calves sum to 0.2 (adult 0.035 + 0.095 + 0.07),
    /// so the total is 1.00 for every age.
    /// </summary>
    public decimal RatioTotal{
        get{return Head * 2 + Neck * 2 + Hands * 2 + Forearms * 2 + Arms * 2 + Torso * 2 + perinee + fesses + Thigh * 2 + Calves * 2 + Foot * 2;}
    }

    /// <summary>
    /// Indices outside the listed EBodyParts values return 0, so such a zone adds nothing.
    /// </summary>
    public decimal Get(int zone, bool isFront){
        switch (zone){
            case(int)EBodyParts.HEAD:
                return Head;
            case (int)EBodyParts.NECK:
                return Neck;
            case (int)EBodyParts.HANDS :
                return Hands;
            case (int)EBodyParts.FOREARMS :
                return Forearms;
            case (int)EBodyParts.ARMS :
                return Arms;
            case (int)EBodyParts.TORSO :
                return Torso;
            case (int)EBodyParts.PELVIS :
                return Pelvis(isFront);
            case (int)EBodyParts.THIGH :
                return Thigh;
            case (int)EBodyParts.CALVES :
                return Calves;
            case (int)EBodyParts.FOOT :
                return Foot;
            default:
                return 0;
        }
    }
}
