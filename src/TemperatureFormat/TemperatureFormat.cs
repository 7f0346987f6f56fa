/*
 * Holds a temperature in Kelvin together with a display unit and digit counts, and converts
 * between that value and text. Each constructor sets every field, choosing the unit from the
 * current region or from a unit named in the parsed text, so the field initializers are replaced.
 * Formatting converts Kelvin to the display unit and builds a custom numeric format from the digit
 * counts. Parsing swaps commas for dots, looks for a unit name in the text and reads the first
 * number.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Calsaria.Support.TemperatureFormat
{
    public class TemperatureFormat
    {
        /// <summary>
        /// Optional sign, optional integer digits, optional dot, at least one digit and an optional
        /// exponent. Parse uses only the first match, so "-12.5 °C" yields -12.5.
        /// </summary>
        private const string _RegexNumber = @"[-+]?[0-9]*\.?[0-9]+([eE][-+]?[0-9]+)?";

        /// <summary>
        /// The value is held in Kelvin, and Temperature and formatting convert it through
        /// _temperatureUnit on each read. Changing the unit changes what is shown but not this
        /// value.
        /// </summary>
        private double _temperatureKelvin;
        private int _leadingDigits = 1;
        private int _trailingDigits = 2;
        private TemperatureUnit _temperatureUnit = TemperatureUnit.Celsius;
        private bool _appendPostfix = true;

        /// <summary>
        /// Created at type load with the current region's unit. The setter turns null into a fresh
        /// instance, so the getter never returns null.
        /// </summary>
        private static TemperatureFormat _defaultTemperatureFormat = new TemperatureFormat();
        /// <summary>
        /// set the default temperature format
        /// </summary>
        public static TemperatureFormat DefaultTemperatureFormat
        {
            get { return TemperatureFormat._defaultTemperatureFormat; }
            set { TemperatureFormat._defaultTemperatureFormat = value ?? new TemperatureFormat(); }
        }

        /// <summary>
        /// create a temperatureformat object that holds a value in the default temperature unit set in regionalsettings
        /// </summary>
        public TemperatureFormat()
        {
            this._temperatureUnit = TemperatureUnitExtensionMethods.ByRegionInfo(RegionInfo.CurrentRegion);
            this._temperatureKelvin = this._temperatureUnit.ToKelvin(0);
            this._leadingDigits = _temperatureUnit.DefaultLeadingDigits();
            this._trailingDigits = _temperatureUnit.DefaultTrailingDigigs();
            this._appendPostfix = true;
        }

        /// <summary>
        /// create a temperatureformat object by parsing a valuestring
        /// </summary>
        /// <param name="valueString">the string to parse</param>
        public TemperatureFormat(string valueString)
        {
            // A unit named in the text wins over the region's unit, and that unit is then passed
            // to Parse as its fallback, so both calls agree. A null string throws, and text with
            // no number leaves the value NaN.
            this._temperatureUnit = TemperatureUnitExtensionMethods.ByRegionInfo(RegionInfo.CurrentRegion).Parse(valueString);
            this._temperatureKelvin = Parse(valueString, _temperatureUnit);
            this._leadingDigits = _temperatureUnit.DefaultLeadingDigits();
            this._trailingDigits = _temperatureUnit.DefaultTrailingDigigs();
            this._appendPostfix = true;
        }

        public TemperatureFormat(double temperatureKelvin)
        {
            this._temperatureUnit = TemperatureUnitExtensionMethods.ByRegionInfo(RegionInfo.CurrentRegion);
            this._temperatureKelvin = temperatureKelvin;
            this._leadingDigits = _temperatureUnit.DefaultLeadingDigits();
            this._trailingDigits = _temperatureUnit.DefaultTrailingDigigs();
            this._appendPostfix = true;
        }

        public double TemperatureKelvin
        {
            get { return this._temperatureKelvin; }
            set { this._temperatureKelvin = value; }
        }

        /// <summary>
        /// Reads and writes in the current display unit, going through Kelvin: with Celsius,
        /// setting 20 stores 293.15.
        /// </summary>
        public double Temperature
        {
            get { return this._temperatureUnit.FromKelvin(this._temperatureKelvin); }
            set { this._temperatureKelvin = this._temperatureUnit.ToKelvin(value); }
        }

        public int LeadingDigits
        {
            get { return this._leadingDigits; }
            set { this._leadingDigits = value; }
        }

        public int TrailingDigits
        {
            get { return this._trailingDigits; }
            set { this._trailingDigits = value; }
        }

        public TemperatureUnit TemperatureUnit
        {
            get { return this._temperatureUnit; }
            set { this._temperatureUnit = value; }
        }

        public bool AppendPostfix
        {
            get { return this._appendPostfix; }
            set { this._appendPostfix = value; }
        }

        public override string ToString()
        {
            return ToString(this._temperatureKelvin, this._temperatureUnit, this._leadingDigits, this._trailingDigits, this._appendPostfix);
        }

        /// <summary>
        /// Formats another Kelvin value with this instance's unit and digit counts; the bool
        /// overload replaces only AppendPostfix.
        /// </summary>
        public string ToString(double temperatureKelvin)
        {
            return ToString(temperatureKelvin, this);
        }

        public string ToString(double temperatureKelvin, bool appendPostfix)
        {
            return ToString(temperatureKelvin, this, appendPostfix);
        }

        /// <summary>
        /// formats a temperaturevalue to a string
        /// </summary>
        /// <param name="temperatureKelvin">value in Kelvin</param>
        /// <returns></returns>
        public static string ToString(double temperatureKelvin, TemperatureFormat temperatureFormat)
        {
            return ToString(temperatureKelvin, temperatureFormat.TemperatureUnit, temperatureFormat.LeadingDigits, temperatureFormat.TrailingDigits, temperatureFormat.AppendPostfix);
        }

        public static string ToString(double temperatureKelvin, TemperatureFormat temperatureFormat, bool appendPostfix)
        {
            return ToString(temperatureKelvin, temperatureFormat.TemperatureUnit, temperatureFormat.LeadingDigits, temperatureFormat.TrailingDigits, appendPostfix);
        }

        public static string ToString(double temperatureKelvin, TemperatureUnit unit, bool appendPostfix)
        {
            return ToString(temperatureKelvin, unit, unit.DefaultLeadingDigits(), unit.DefaultTrailingDigigs(), appendPostfix);
        }


        public static string ToString(double temperatureKelvin, TemperatureUnit unit, int leadingDigits, int trailingDigits, bool appendPostfix)
        {
            // The counts are clamped so the format keeps at least one integer digit and never asks
            // for a negative fraction length.
            if (leadingDigits < 1)
            {
                leadingDigits = 1;
            }
            if (trailingDigits < 0)
            {
                trailingDigits = 0;
            }

            // Capacity and maximum capacity are both leading+trailing+1, so the loop writes
            // exactly that many zeros and the dot overwrites the character after the integer part.
            // For example, 1 and 2 give "0000" and then "0.00"; 3 and 2 give "000.00", which pads
            // 5.2 to 005.20.
            StringBuilder format = new StringBuilder(leadingDigits + trailingDigits + 1, leadingDigits + trailingDigits + 1);
            for (int i = 0; i < format.Capacity; i++)
            {
                format.Append('0');
            }
            format[leadingDigits] = '.';

            // String.Format uses the current culture, so the decimal separator may be a comma,
            // which Parse accepts. Example: 300 K shown in Celsius with the defaults gives "26.85
            // °C".
            return String.Format("{0:" + format + "}", unit.FromKelvin(temperatureKelvin))
                + (appendPostfix ? " " + unit.GetPostfix() : String.Empty);
        }

        /// <summary>
        /// Any exception from Parse, including a null string, becomes false with NaN, and so does
        /// text with no number.
        /// </summary>
        public static bool TryParse(out double temperatureKelvin, string valueString, TemperatureUnit defaultUnit)
        {
            try
            {
                temperatureKelvin = Parse(valueString, defaultUnit);
                return !double.IsNaN(temperatureKelvin);
            }
            catch (Exception)
            {
                temperatureKelvin = double.NaN;
                return false;
            }
        }


        /// <summary>
        /// parse a string containing a temperature value to value in kelvin
        /// </summary>
        /// <param name="valueString"></param>
        /// <returns></returns>
        public static double Parse(string valueString, TemperatureUnit defaultUnit)
        {
            valueString = valueString.Replace(',', '.');

            // The unit is looked for in the whole text. Units are checked in enum order (Kelvin,
            // Celsius, Farenheit, Rankine), the first match wins, and defaultUnit applies only
            // when none matches.
            TemperatureUnit usedUnit = defaultUnit.Parse(valueString);

            // ckeck first number value

                Match match = Regex.Match(valueString, _RegexNumber);
                if (match.Success)
                {
                    // Example: "98.6 F" matches Farenheit and gives (98.6 + 459.67) * 5 / 9 =
                    // 310.15 K. InvariantCulture reads the dot-only text left by the comma swap.
                    return usedUnit.ToKelvin(double.Parse(match.Value, CultureInfo.InvariantCulture));
                }

            // Text without a number returns NaN and does not throw; TryParse reports false for it.
            return double.NaN;
        }

        /// <summary>
        /// Falls back to the current region's unit, so a bare "20" means 20 °C or 20 °F depending
        /// on the region.
        /// </summary>
        public static implicit operator TemperatureFormat(string valueString)
        {
            return new TemperatureFormat(valueString);
        }

        /// <summary>
        /// The double is taken as Kelvin, not as a value in the display unit.
        /// </summary>
        public static implicit operator TemperatureFormat(double valueKelvin)
        {
            return new TemperatureFormat(valueKelvin);
        }

        /// <summary>
        /// Returns Kelvin whatever the display unit is; a null reference throws
        /// NullReferenceException.
        /// </summary>
        public static implicit operator double(TemperatureFormat temperatureFormat)
        {
            return temperatureFormat.TemperatureKelvin;
        }
    }
}
