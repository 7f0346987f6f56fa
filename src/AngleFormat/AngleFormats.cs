/*
 * Two enums that name the angle units offered for display and sort a unit into linear or
 * non-linear; they hold no conversion logic.
 */
namespace Calsaria.Support.AngleFormat
{
    public enum DisplayUnit
    {
        Radian,
        MicroRadian,
        Degree,
        Degree_dms,
        Degree_seconds,
        MilliMeterPerMeter,
        MicroMeterPerMeter,
        InchPerTenInch,
        InchPerTwelveInch,
        Promille,
        ArtilleryPromille,
        Gradian,
        Gradian_dms
    }

    public enum DisplayUnitType
    {
        Linear, 
        NonLinear
    }
    
}
