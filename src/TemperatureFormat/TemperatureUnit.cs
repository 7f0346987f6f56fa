/*
 * Temperature scales that TemperatureFormat converts Kelvin through for display.
 */
namespace Calsaria.Support.TemperatureFormat
{
    public enum TemperatureUnit
    {
        Kelvin,
        Celsius,
        Farenheit,
        Rankine
    }
}
