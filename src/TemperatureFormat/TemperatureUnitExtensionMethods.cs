using System;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Calsaria.Support.TemperatureFormat
{
    /// <summary>
    /// Conversions, postfixes and parse patterns for each TemperatureUnit; every switch throws on a
    /// value it does not list, so a new enum member needs a case in each one.
    /// </summary>
    public static class TemperatureUnitExtensionMethods
    {
        /// <summary>
        /// Get the postfix string for the selected unit
        /// </summary>
        /// <param name="temperatureUnit"></param>
        /// <returns></returns>
        public static string GetPostfix(this TemperatureUnit temperatureUnit)
        {
            switch (temperatureUnit)
            {
                case TemperatureUnit.Kelvin:
                    return "°K";
                case TemperatureUnit.Celsius:
                    return "°C";
                case TemperatureUnit.Farenheit:
                    return "°F";
                case TemperatureUnit.Rankine:
                    return "°R";
                default:
                    throw new Exception("All units in TemperatureUnit must be implemented: " + temperatureUnit);
            }
        }

        /// <summary>
        /// Get the regex string to match for the selected unit
        /// </summary>
        /// <param name="temperatureUnit"></param>
        /// <returns></returns>
        public static string GetRegex(this TemperatureUnit temperatureUnit)
        {
            // Each pattern allows an optional degree sign and the full unit name, for example
            // "°C", "c" or "Celsius".
            switch (temperatureUnit)
            {
                case TemperatureUnit.Kelvin:
                    return @"[°]?(?<![a-z])K(elvin)?";
                case TemperatureUnit.Celsius:
                    return @"[°]?C(elsius)?";
                case TemperatureUnit.Farenheit:
                    return @"[°]?F(arenheit)?";
                case TemperatureUnit.Rankine:
                    return @"[°]?R(ankine)?";
                default:
                    throw new Exception("All units in TemperatureUnit must be implemented: " + temperatureUnit);
            }
        }

        /// <summary>
        /// check if the string valueString contains a valid unit postfix for the unit
        /// </summary>
        /// <param name="temperatureUnit"></param>
        /// <param name="valueString"></param>
        /// <returns></returns>
        public static bool MatchesRegex(this TemperatureUnit temperatureUnit, string valueString)
        {
            // The match is unanchored and ignores case, so any letter C, F or R anywhere in the
            // text counts, including inside other words; a K counts only where no letter is before
            // it, so the k in "Rankine" does not.
            return Regex.IsMatch(valueString, temperatureUnit.GetRegex(), RegexOptions.IgnoreCase);
        }


        /// <summary>
        /// converts a value in defined unit to kelvin
        /// </summary>
        /// <param name="temperatureUnit">unit of temperature</param>
        /// <param name="value">temperature value in unit</param>
        /// <returns></returns>
        public static double ToKelvin(this TemperatureUnit temperatureUnit, double value)
        {
            switch (temperatureUnit)
            {
                case TemperatureUnit.Kelvin:
                    return value;
                case TemperatureUnit.Celsius:
                    return value + 273.15;
                case TemperatureUnit.Farenheit:
                    // Example: 32 °F gives (32 + 459.67) * 5 / 9 = 273.15 K.
                    return (value + 459.67) * 5.0 / 9.0;
                case TemperatureUnit.Rankine:
                    return value * 5.0 / 9.0;
                default:
                    throw new Exception("All units in TemperatureUnit mus be implemented: " + temperatureUnit);
            }
        }

        /// <summary>
        /// converts a kelvin value to the unit
        /// </summary>
        /// <param name="temperatureKelvin">kelvin value</param>
        /// <returns></returns>
        public static double FromKelvin(this TemperatureUnit temperatureUnit, double temperatureKelvin)
        {
            switch (temperatureUnit)
            {
                case TemperatureUnit.Kelvin:
                    return temperatureKelvin;
                case TemperatureUnit.Celsius:
                    return temperatureKelvin - 273.15;
                case TemperatureUnit.Farenheit:
                    // Example: 273.15 K gives 273.15 * 9 / 5 - 459.67 = 32 °F.
                    return temperatureKelvin * 9.0 / 5.0 - 459.67;
                case TemperatureUnit.Rankine:
                    return temperatureKelvin * 9.0 / 5.0;
                default:
                    throw new Exception("All units in TemperatureUnit mus be implemented: " + temperatureUnit);
            }
        }

        /// <summary>
        /// the default value for LeadingDigits when formatting
        /// </summary>
        /// <param name="temperatureUnit"></param>
        /// <returns></returns>
        public static int DefaultLeadingDigits(this TemperatureUnit temperatureUnit)
        {
            switch (temperatureUnit)
            {
                case TemperatureUnit.Kelvin:
                case TemperatureUnit.Celsius:
                case TemperatureUnit.Farenheit:
                case TemperatureUnit.Rankine:
                    return 1;
                default:
                    throw new Exception("All units in TemperatureUnit mus be implemented: " + temperatureUnit);
            }
        }

        /// <summary>
        /// the default value for TrailingDigits when formatting
        /// </summary>
        /// <param name="temperatureUnit"></param>
        /// <returns></returns>
        public static int DefaultTrailingDigigs(this TemperatureUnit temperatureUnit)
        {
            switch (temperatureUnit)
            {
                case TemperatureUnit.Kelvin:
                case TemperatureUnit.Celsius:
                case TemperatureUnit.Farenheit:
                case TemperatureUnit.Rankine:
                    return 2;
                default:
                    throw new Exception("All units in TemperatureUnit mus be implemented: " + temperatureUnit);
            }
        }

        /// <summary>
        /// tries to parse a string containing a temperature, using defaultUnit as fallback to find the postfix unit
        /// </summary>
        /// <param name="defaultTemperatureUnit"></param>
        /// <param name="valueString"></param>
        /// <returns></returns>
        public static TemperatureUnit Parse(this TemperatureUnit defaultTemperatureUnit, string valueString)
        {
            // Units are tried in enum order, Kelvin first, so the first one found wins when a
            // string holds several unit letters.
            foreach (TemperatureUnit unit in Enum.GetValues(typeof(TemperatureUnit)))
            {
                if (unit.MatchesRegex(valueString))
                {
                    return unit;
                }
            }

            // Returned when no unit pattern matches, including for a string with only a number.
            return defaultTemperatureUnit;
        }

        /// <summary>
        /// chose a default unit depending on regioninfo
        /// </summary>
        /// <param name="region"></param>
        /// <returns></returns>
        public static TemperatureUnit ByRegionInfo(RegionInfo region)
        {
            // Region names are two-letter codes; these eight select Fahrenheit and any other
            // region gets Celsius.
            switch (region.Name)
            {
                case "BS":
                case "BZ":
                case "KY":
                case "PW":
                case "US":
                case "PR":
                case "GU":
                case "VI":
                    // Farenheit
                    return TemperatureUnit.Farenheit;

                default:
                    // Celsius
                    return TemperatureUnit.Celsius;

            }
        }

    }
}
