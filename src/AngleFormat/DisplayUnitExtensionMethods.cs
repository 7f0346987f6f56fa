using System;
using System.Text.RegularExpressions;

namespace Calsaria.Support.AngleFormat
{
    /// <summary>
    /// Extension methods to determine all kind of properties and settings on the <see cref="DisplayUnit"/>.
    /// </summary>
    public static class DisplayUnitExtensionMethods
    {
        #region Constant labels for the regular expressions for detransforming angle texts
        /// <summary>
        /// The lookbehind keeps "urad", "µrad", "microrad" and "grad" from counting as plain
        /// radians, so micro-radian and gradian texts fall through to their own checks.
        /// </summary>
        private const string _findRadianRegex = @"[+-]?(\d|[.])+\s*[[]?(?<!u|µ|micro|g)(\s*(radian|rad))[]]?";
        private const string _findMicroRadianRegex = @"[+-]?(\d|[.])+\s*[[]?(micro|u|µ|μ)\s*(radian|rad)[]]?";
        /// <summary>
        /// The negative lookahead rejects texts written in degree/minute/second form, which are
        /// left to the DMS pattern checked before this one.
        /// </summary>
        private const string _findDegreeRegex = @"(\d|[.]|\s)*[[]?^((?!\d°(\d'(\d[""])?)?).)*(degree|deg)[]]?";
        /// <summary>
        /// The unit word may be empty, so a bare 12°30' or 45" is accepted as degrees; the
        /// lookbehind stops a trailing "gon" or "gradian" from being read as degrees.
        /// </summary>
        private const string _findDegreeDMSRegex = @"[+-]?((\d|\d[.])+\s*°\s*|\d+\s*[']\s*|(\d|\d[.])+\s*[""]\s*){1,3}[[]?(?<!gon|gradian)(degree|deg|)[]]?$";
        private const string _findMillimeterPerMeterRegex = @"(\d|[.]|\s)*[[]?(mm[/\\]?m?|milli[ ]?meter)[]]?";
        private const string _findMicrometerPerMeterRegex = @"(\d|[.]|\s)*[[]?([uµμ]m[/\\]?m?|(µ|μ|micro)[ ]?meter)[]]?";
        private const string _findInchPerTenInchRegex = @"(\d|[.]|\s)*[[]?(([""]|inch|in)\s?[/\\]?\s?(10|ten)\s?([""]|inch|in))[]]?";
        private const string _findInchPerTwelveInchRegex = @"(\d|[.]|\s)*[[]?(([""]|inch|in)\s?[/\\]?\s?(12|twelve)\s?([""]|inch|in))[]]?";
        private const string _findPromilleRegex = @"(\d|[.])+\s*[[]?(promille|‰)[]]?";
        /// <summary>
        /// "mil" only counts as a whole word, so it does not swallow "milli meter" or
        /// "millimeter".
        /// </summary>
        private const string _findArtilleryPromilleRegex = @"(\d|[.])+\s*[[]?(A *promille|(angular *)?mil\b|A *‰)[]]?";
        private const string _findGradianRegex = @"(\d|[.])+\s*[[]?(gradian|gon)[]]?";
        private const string _findGradianDMSRegex = @"\d+°\s*\d+[']\s*(\d|\d[.])+[""]\s*[[]?(gradian|gon)[]]?";
        #endregion

        #region Determine unit type

        /// <summary>
        /// Determines the unit type for the given display unit.
        /// </summary>
        /// <param name="displayUnit">The display unit.</param>
        /// <returns>The applicable unit type.</returns>
        public static DisplayUnitType GetUnitType(this DisplayUnit displayUnit)
        {
            // Linear units differ from radians only by a constant factor; the others are
            // tangent-based slopes.
            switch (displayUnit)
            {
                case DisplayUnit.Radian:
                case DisplayUnit.MicroRadian:
                case DisplayUnit.Degree:
                case DisplayUnit.Degree_dms:
                case DisplayUnit.Degree_seconds:
                case DisplayUnit.ArtilleryPromille:
                case DisplayUnit.Gradian:
                case DisplayUnit.Gradian_dms:
                    return DisplayUnitType.Linear;   // Those are linear and just have to be transformed to radian.

                case DisplayUnit.MilliMeterPerMeter:
                case DisplayUnit.MicroMeterPerMeter:
                case DisplayUnit.InchPerTenInch:
                case DisplayUnit.InchPerTwelveInch:
                case DisplayUnit.Promille:
                    return DisplayUnitType.NonLinear; // These are non-linear and should not be transformed to radian

                default:
                    // Unknown units are treated as non-linear, so no scaling to radians is assumed
                    // for them.
                    return DisplayUnitType.NonLinear; // We don't know why it should be linear, so it is non linear.
            }
        }

        #endregion

        #region Postfix
        /// <summary>
        /// Gets a default postfix for the unit.
        /// </summary>
        /// <param name="displayUnit">The display unit.</param>
        /// <returns>The postfix.</returns>
        public static string GetPostfix(this DisplayUnit displayUnit)
        {
            switch (displayUnit)
            {
                case DisplayUnit.Radian:
                    return "[rad]";

                case DisplayUnit.MicroRadian:
                    return "[μrad]";

                case DisplayUnit.Degree:
                case DisplayUnit.Degree_dms:
                case DisplayUnit.Degree_seconds:
                    return "[deg]";

                case DisplayUnit.Gradian:
                case DisplayUnit.Gradian_dms:
                    return "[gon]";

                case DisplayUnit.InchPerTenInch:
                    // Shows as ["\10"], that is inch per ten inch.
                    return "[\"\\10\"]";

                case DisplayUnit.InchPerTwelveInch:
                    return "[\"\\12\"]";

                case DisplayUnit.MicroMeterPerMeter:
                    return "[μm/m]";

                case DisplayUnit.MilliMeterPerMeter:
                    return "[mm/m]";

                case DisplayUnit.Promille:
                    return "[‰]";

                case DisplayUnit.ArtilleryPromille:
                    return "[mil]";

                default:
                    return "[noUnit]";
            }
        }

        #endregion

        #region Parse string

        /// <summary>
        /// Parses the given string and determines the display unit used within the string. It throws an exception if 
        /// the string doesn't contain a unit reference.
        /// </summary>
        /// <param name="valueString">The string.</param>
        /// <returns>The display unit.</returns>
        public static DisplayUnit Parse(string valueString)
        {
            // Let's see if we can find a unit reference in the string.
            if (Regex.Matches(valueString, _findRadianRegex, RegexOptions.IgnoreCase).Count > 0)
            {
                return DisplayUnit.Radian;
            }

            if (Regex.Matches(valueString, _findMicroRadianRegex, RegexOptions.IgnoreCase).Count > 0)
            {
                return DisplayUnit.MicroRadian;
            }

            // The inch patterns come before the DMS pattern, which would take a trailing 10" as arc
            // seconds.
            if (Regex.Matches(valueString, _findInchPerTenInchRegex, RegexOptions.IgnoreCase).Count > 0)
            {
                return DisplayUnit.InchPerTenInch;
            }

            if (Regex.Matches(valueString, _findInchPerTwelveInchRegex, RegexOptions.IgnoreCase).Count > 0)
            {
                return DisplayUnit.InchPerTwelveInch;
            }

            // A DMS match with neither ° nor ' can only be a seconds-only value such as 30", which
            // is kept apart as Degree_seconds.
            if (Regex.Matches(valueString, _findDegreeDMSRegex, RegexOptions.IgnoreCase).Count > 0)
            {
                // Second add that the value string doesn't contain "°" or "'".
                if (!valueString.Contains("°") && !valueString.Contains("'"))
                {
                    return DisplayUnit.Degree_seconds;
                }
                return DisplayUnit.Degree_dms;
            }

            if (Regex.Matches(valueString, _findDegreeRegex, RegexOptions.IgnoreCase).Count > 0)
            {
                return DisplayUnit.Degree;
            }

            if (Regex.Matches(valueString, _findMillimeterPerMeterRegex, RegexOptions.IgnoreCase).Count > 0)
            {
                return DisplayUnit.MilliMeterPerMeter;
            }

            if (Regex.Matches(valueString, _findMicrometerPerMeterRegex, RegexOptions.IgnoreCase).Count > 0)
            {
                return DisplayUnit.MicroMeterPerMeter;
            }

            if (Regex.Matches(valueString, _findPromilleRegex, RegexOptions.IgnoreCase).Count > 0)
            {
                return DisplayUnit.Promille;
            }

            if (Regex.Matches(valueString, _findArtilleryPromilleRegex, RegexOptions.IgnoreCase).Count > 0)
            {
                return DisplayUnit.ArtilleryPromille;
            }

            if (Regex.Matches(valueString, _findGradianRegex, RegexOptions.IgnoreCase).Count > 0)
            {
                return DisplayUnit.Gradian;
            }

            if (Regex.Matches(valueString, _findGradianDMSRegex, RegexOptions.IgnoreCase).Count > 0)
            {
                return DisplayUnit.Gradian_dms;
            }

            // Reached for empty input or text with no unit; callers must be ready for this
            // exception.
            throw new DisplayUnitException("Could not find a reference to a display unit in: " + valueString);
        }
        #endregion

        #region These methods return default values for certain parameters of certain units.

        /// <summary>
        /// Returns the base step for the given display unit.
        /// </summary>
        public static double GetBaseStep(this DisplayUnit displayUnit)
        {
            // The step is in radians, e.g. one arc second is PI / 648000, about 4.85e-6 rad.
            switch (displayUnit)
            {
                case DisplayUnit.Radian: return 1;
                case DisplayUnit.MicroRadian: return 0.000001;
                case DisplayUnit.Degree: return Math.PI / 180;
                case DisplayUnit.Degree_dms:
                case DisplayUnit.Degree_seconds: return Math.PI / 180 / 60 / 60;
                case DisplayUnit.Gradian: return Math.PI / 200;
                case DisplayUnit.Gradian_dms: return Math.PI / 200 / 60 / 60;
                case DisplayUnit.ArtilleryPromille: return Math.PI / 3200;

                case DisplayUnit.MilliMeterPerMeter:
                case DisplayUnit.MicroMeterPerMeter:
                case DisplayUnit.InchPerTenInch:
                case DisplayUnit.InchPerTwelveInch:
                case DisplayUnit.Promille:
                    // Slope units have no constant radian step, so NaN marks that no base step
                    // exists.
                    return double.NaN;

                default: return double.NaN;
            }
        }

        /// <summary>
        /// Gets the default format settings for the given unit.
        /// </summary>
        /// <param name="displayUnit">The display unit.</param>
        /// <returns>The default format settings.</returns>
        /// <exception cref="DisplayUnitException">Thrown if default values are missing for the unit.</exception>
        public static FormatSettings GetDefaultFormatSettings(this DisplayUnit displayUnit)
        {
            // The first number is the count of leading digits and the second the count of
            // decimals; Degree_dms uses two leading digits and no decimals.
            switch (displayUnit)
            {
                case DisplayUnit.Radian: return new FormatSettings(1, 3);
                case DisplayUnit.Degree: return new FormatSettings(1, 2);
                case DisplayUnit.Degree_dms: return new FormatSettings(2, 0);
                case DisplayUnit.Gradian: return new FormatSettings(1, 2);
                case DisplayUnit.Gradian_dms: return new FormatSettings(2, 0);
                case DisplayUnit.Degree_seconds: return new FormatSettings(1, 0);
                case DisplayUnit.InchPerTenInch: return new FormatSettings(1, 3);
                case DisplayUnit.InchPerTwelveInch: return new FormatSettings(1, 3);
                case DisplayUnit.MicroMeterPerMeter: return new FormatSettings(1, 1);
                case DisplayUnit.MicroRadian: return new FormatSettings(1, 1);
                case DisplayUnit.MilliMeterPerMeter: return new FormatSettings(1, 3);
                case DisplayUnit.Promille: return new FormatSettings(1, 1);
                case DisplayUnit.ArtilleryPromille: return new FormatSettings(1, 1);
                default:
                    throw new DisplayUnitException("Default format settings for unit " + displayUnit + " missing");
            }
        }
        #endregion

        #region Convert from / to


        /// <summary>
        /// Transforms the given value given in rad into this display unit.
        /// </summary>
        /// <param name="valueInRad">The value in rad.</param>
        /// <param name="displayUnit">The display unit.</param>
        /// <returns>The value of the given angle in the particular display unit.</returns>
        /// <exception cref="DisplayUnitException">Thrown if the conversion for this unit is not yet implemented.</exception>
        public static double ConvertTo(this DisplayUnit displayUnit, double valueInRad)
        {
            switch (displayUnit)
            {
                case DisplayUnit.Radian:
                    return valueInRad;
                case DisplayUnit.MicroRadian:
                    return valueInRad * 1e6;

                case DisplayUnit.Degree:
                case DisplayUnit.Degree_dms:
                    return valueInRad * 180 / Math.PI;

                case DisplayUnit.Degree_seconds:
                    // Example: 1 rad gives 3600 * 180 / PI, about 206265 arc seconds.
                    return valueInRad * 60 * 60 * 180 / Math.PI;

                case DisplayUnit.Gradian:
                case DisplayUnit.Gradian_dms:
                    return valueInRad * 200 / Math.PI;

                case DisplayUnit.MilliMeterPerMeter:
                    // Slope units use the tangent, so the value grows without bound near +/-PI/2.
                    return Math.Tan(valueInRad) * 1000;

                case DisplayUnit.MicroMeterPerMeter:
                    return Math.Tan(valueInRad) * 1e6;

                case DisplayUnit.Promille:
                    return Math.Tan(valueInRad) * 1E3; // 1‰

                case DisplayUnit.ArtilleryPromille:
                    // Example: PI rad gives 3200 mil, so a full circle is 6400.
                    return valueInRad * 3200 / Math.PI; // An artillerie promille is 1/3200 of a full circle.

                case DisplayUnit.InchPerTenInch:
                    return Math.Tan(valueInRad) * 10;

                case DisplayUnit.InchPerTwelveInch:
                    return Math.Tan(valueInRad) * 12;
                
                default:
                    // The message names ConvertTo because that is the method that failed.
                    throw new DisplayUnitException("ConvertTo() for unit " + displayUnit + " missing");
            }
        }

        /// <summary>
        /// Transforms a display unit value into the base angle unit (radian).
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="displayUnit">The display unit.</param>
        /// <returns>The value in radian.</returns>
        /// <exception cref="DisplayUnitException">Thrown if the requested conversion is not yet supported.</exception>
        public static double ConvertFrom(this DisplayUnit displayUnit, double value)
        {
            switch (displayUnit)
            {
                case DisplayUnit.Radian:
                    return value;
                case DisplayUnit.MicroRadian:
                    return value / 1E6;

                case DisplayUnit.Degree:
                case DisplayUnit.Degree_dms:
                    return value * Math.PI / 180.0;

                case DisplayUnit.Degree_seconds:
                    return value * Math.PI / 180.0 / 60.0 / 60.0;

                case DisplayUnit.Gradian:
                case DisplayUnit.Gradian_dms:
                    return value * Math.PI / 200.0;

                case DisplayUnit.MilliMeterPerMeter:
                    // Atan2 with a positive divisor returns the same angle as Atan(value / 1000),
                    // within (-PI/2, PI/2).
                    return Math.Atan2(value, 1E3); // 1mm/m

                case DisplayUnit.MicroMeterPerMeter:
                    return Math.Atan2(value, 1E6); // 1µm/m

                case DisplayUnit.Promille:
                    return Math.Atan2(value, 1E3); // 1‰

                case DisplayUnit.ArtilleryPromille:
                    return value * Math.PI / 3200.0; // An artillerie promille is 1/3200 of a full circle.

                case DisplayUnit.InchPerTenInch:
                    return Math.Atan2(value, 10.0); // 1 "\10"

                case DisplayUnit.InchPerTwelveInch:
                    return Math.Atan2(value, 12.0); // 1 "\12"

                default:
                    // The message also says ConvertTo although this is ConvertFrom.
                    throw new DisplayUnitException("ConvertTo() for unit " + displayUnit + " missing");
            }
        }
        #endregion
    }
}
