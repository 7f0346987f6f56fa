using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using Calsaria.Support.AngleFormat.TypeConversion;

namespace Calsaria.Support.AngleFormat
{
    /// <summary>
    /// Provides methods for formatting angle type values according to their unit.
    /// </summary>
    [TypeConverter(typeof(AngleFormatterTypeConverter))]
    public class AngleFormatter
    {
        private double _value;
        private DisplayUnit _displayUnit;
        private int _stepSize;
        private FormatSettings _formatSettings;

        /// <summary>
        /// Gets or sets the value in SI-unit Radian.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// Gets or sets the display unit.
        /// </summary>
        public DisplayUnit DisplayUnit
        {
            get { return _displayUnit; }
            set { _displayUnit = value; }
        }

        /// <summary>
        /// Gets or sets the size of the step.
        /// </summary>
        /// <value>
        /// The size of the step.
        /// </value>
        public int StepSize
        {
            get { return _stepSize; }
            // Clamped to at least 1 because Round divides by the step size; zero or negative
            // becomes 1.
            set { _stepSize = Math.Max(value, 1); }
        }

        /// <summary>
        /// Gets or sets the format settings.
        /// </summary>
        /// <value>
        /// The format settings.
        /// </value>
        public FormatSettings FormatSettings
        {
            get { return _formatSettings; }
            set { _formatSettings = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the -/+ sign is always shown.
        /// </summary>
        public bool AlwaysShowSign
        {
            get { return _alwaysShowSign; }
            set { _alwaysShowSign = value; }
        }
        bool _alwaysShowSign = true;
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AngleFormatter"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="displayUnit">The display unit.</param>
        public AngleFormatter(double value, DisplayUnit displayUnit)
        {
            Value = value;
            DisplayUnit = displayUnit;
            StepSize = 1;
            // Reads the property just set, so the format defaults follow the chosen unit.
            FormatSettings = DisplayUnit.GetDefaultFormatSettings();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AngleFormatter"/> class.
        /// </summary>
        /// <param name="valueString">The value string.</param>
        /// <exception cref="Calsaria.Support.AngleFormat.AngleFormatterParseException">Error while parsing value string: + valueString</exception>
        public AngleFormatter(string valueString)
        {
            // Unit and value are written straight into the fields; radian is the fallback when the
            // string names no unit.
            if (TryParse(valueString, DisplayUnit.Radian, out _displayUnit, out _value))
            {
                StepSize = 1;
                FormatSettings = DisplayUnit.GetDefaultFormatSettings();
            }
            else
            {
                throw new AngleFormatterParseException("Error while parsing value string: " + valueString);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AngleFormatter"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="preset">The preset.</param>
        public AngleFormatter(double value, AngleFormatPreset preset)
        {
            Value = value;
            // The preset copies unit, step, digits and sign onto this instance; a null preset
            // throws.
            preset.SetupAngleFormatter(this);
        } 
        #endregion

        /// <summary>
        /// Rounds the specified round me.
        /// </summary>
        /// <param name="roundMe">The round me.</param>
        /// <param name="formatSettings">The format settings.</param>
        /// <param name="stepSize">Size of the step.</param>
        /// <returns></returns>
        private static double Round(double roundMe, FormatSettings formatSettings, int stepSize)
        {
            // Rounds to a multiple of stepSize at the shown precision: 12.37 with step 5 and one
            // digit becomes 2.474 rounded to 2.5, times 5 is 12.5.
            return Math.Round(roundMe / stepSize, formatSettings.TrailingDigits) * stepSize;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return AngleFormatter.ToString(_value, _displayUnit, _formatSettings, _stepSize, _alwaysShowSign, true);
        }

        /// <summary>
        /// To the string.
        /// </summary>
        /// <param name="appendPostfix">if set to <c>true</c>, the postfix is appended.</param>
        /// <returns></returns>
        public string ToString(bool appendPostfix)
        {
            return AngleFormatter.ToString(_value, _displayUnit, _formatSettings, _stepSize, _alwaysShowSign, appendPostfix);
        }

        /// <summary>
        /// Converts the given value into a formatted string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="appendPostfix">if set to <c>true</c>, the postfix is appended.</param>
        /// <returns></returns>
        public string ToString(double value, bool appendPostfix)
        {
            return AngleFormatter.ToString(value, _displayUnit, _formatSettings, _stepSize, _alwaysShowSign, appendPostfix);
        }

        /// <summary>
        /// Converts the given value into a formatted string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="preset">The preset.</param>
        /// <param name="appendPostfix">if set to <c>true</c>, the postfix is appended.</param>
        /// <returns></returns>
        public static string ToString(double value, AngleFormatPreset preset, bool appendPostfix)
        {
            return ToString(value, preset.DisplayUnit, new FormatSettings(preset.LeadingDigits, preset.TrailingDigits), preset.StepSize, preset.AlwaysShowSign, appendPostfix);
        }

        /// <summary>
        /// To the string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="displayUnit">The display unit.</param>
        /// <param name="formatSettings">The format settings.</param>
        /// <param name="stepSize">Size of the step.</param>
        /// <param name="alwaysShowSign">The always show sign.</param>
        /// <param name="appendPostfix">if set to <c>true</c>, the postfix is appended.</param>
        /// <returns></returns>
        public static string ToString(double value, DisplayUnit displayUnit, FormatSettings? formatSettings, int stepSize, bool alwaysShowSign, bool appendPostfix)
        {
            StringBuilder toBuild = new StringBuilder();
            // A null formatSettings falls back to the unit's defaults, so callers can pass null
            // instead of building settings.
            FormatSettings effectiveFormatSettings = formatSettings.HasValue ? formatSettings.Value : displayUnit.GetDefaultFormatSettings();

            // NaN and values beyond one full turn either way print a placeholder of fill
            // characters shaped like the number, keeping column width.
            if (double.IsNaN(value))
            {
                toBuild.Append(' ');
                toBuild.Append(PrintNoNumber(displayUnit, effectiveFormatSettings, '◊'));
            }
            else if (value > 2 * Math.PI)
            {
                toBuild.Append(' ');
                toBuild.Append(PrintNoNumber(displayUnit, effectiveFormatSettings, '˄'));
            }
            else if (value < -2 * Math.PI)
            {
                toBuild.Append(' ');
                toBuild.Append(PrintNoNumber(displayUnit, effectiveFormatSettings, '˅'));
            }
            else
            {
                // The sign is written once here and the magnitude used below, so every unit
                // formats only non-negative numbers.
                toBuild.Append(Math.Sign(value) < 0 ? '-' : (alwaysShowSign ? '+' : ' '));
                value = Math.Abs(value);

                switch (displayUnit)
                {
                    case DisplayUnit.Radian: toBuild.Append(Round(value, effectiveFormatSettings, stepSize).ToString(effectiveFormatSettings.FullFormatString)); break;
                    case DisplayUnit.MicroRadian: toBuild.Append(Round(value * 1E6, effectiveFormatSettings, stepSize).ToString(effectiveFormatSettings.FullFormatString)); break;
                    case DisplayUnit.Degree: toBuild.Append(Round((value * 180d) / Math.PI, effectiveFormatSettings, stepSize).ToString(effectiveFormatSettings.FullFormatString)); break;
                    case DisplayUnit.Degree_dms:
                        // Converts radians to whole arc seconds; 0.01 rad gives about 2062.65
                        // seconds, shown as 0°34'23" with no trailing digits.
                        DMS dms = new DMS((value * 60 * 60 * 180) / Math.PI);
                        toBuild.Append(dms.Degrees.ToString(effectiveFormatSettings.LeadingDigitsFormatString));
                        toBuild.Append("°");
                        toBuild.Append(dms.Minutes.ToString("00"));
                        toBuild.Append("'");
                        toBuild.Append(dms.Seconds.ToString("00" + effectiveFormatSettings.TrailingDigitsFormatString));
                        toBuild.Append("\"");
                        break;
                    case DisplayUnit.Degree_seconds: toBuild.Append(Round((((value * 60 * 60 * 180) / Math.PI)), effectiveFormatSettings, stepSize).ToString(effectiveFormatSettings.FullFormatString)); toBuild.Append("\""); break;
                    case DisplayUnit.MilliMeterPerMeter:
                        // Tangent based, so these ratio units grow without limit near a quarter
                        // turn; 0.001 rad gives about 1.000 mm/m.
                        double mmPerM = 1000 * Math.Tan(value);
                        toBuild.Append(Round(mmPerM,effectiveFormatSettings, stepSize).ToString(effectiveFormatSettings.FullFormatString)); break;
                    case DisplayUnit.MicroMeterPerMeter:
                        double μmPerM = 1e6 * Math.Tan(value);
                        toBuild.Append(Round(μmPerM, effectiveFormatSettings, stepSize).ToString(effectiveFormatSettings.FullFormatString)); break;
                    case DisplayUnit.InchPerTenInch:
                        double inchPerTenInch = Math.Tan(value) * 10;
                        toBuild.Append(Round(inchPerTenInch, effectiveFormatSettings, stepSize).ToString(effectiveFormatSettings.FullFormatString)); break;
                    case DisplayUnit.InchPerTwelveInch:
                        double  inchPerTwelveInch= Math.Tan(value) * 12;
                        toBuild.Append(Round(inchPerTwelveInch, effectiveFormatSettings, stepSize).ToString(effectiveFormatSettings.FullFormatString)); break;
                    case DisplayUnit.Gradian: toBuild.Append(Round((((value * 200d) / Math.PI)), effectiveFormatSettings, stepSize).ToString(effectiveFormatSettings.FullFormatString)); break;
                    case DisplayUnit.Gradian_dms:
                        // Same split as degrees but in gradian units of 200 per pi; the degree,
                        // minute and second symbols are reused.
                        DMS dmsGrad = new DMS((value * 60 * 60 * 200) / Math.PI);
                        toBuild.Append(dmsGrad.Degrees.ToString(effectiveFormatSettings.LeadingDigitsFormatString));
                        toBuild.Append("°");
                        toBuild.Append(dmsGrad.Minutes.ToString(effectiveFormatSettings.LeadingDigitsFormatString));
                        toBuild.Append("'");
                        toBuild.Append(dmsGrad.Seconds.ToString(effectiveFormatSettings.LeadingDigitsFormatString + effectiveFormatSettings.TrailingDigitsFormatString));
                        toBuild.Append("\"");
                        break;
                    case DisplayUnit.Promille: toBuild.Append(Round(Math.Tan(value) * 1000, effectiveFormatSettings, stepSize).ToString(effectiveFormatSettings.FullFormatString)); break;
                    // 3200 per pi gives 6400 units per full turn.
                    case DisplayUnit.ArtilleryPromille: toBuild.Append(Round((value * 3200) / Math.PI, effectiveFormatSettings, stepSize).ToString(effectiveFormatSettings.FullFormatString)); break;
                }
            }

            // The postfix is preceded by a space so the number and unit stay separate when later
            // parsed.
            if (appendPostfix)
            {
                toBuild.Append(" ");
                toBuild.Append(displayUnit.GetPostfix());
            }

            return toBuild.ToString();
        }

        /// <summary>
        /// Prints a unit char where there is no value (NaN, Infinity).
        /// </summary>
        /// <param name="displayUnit">The display unit.</param>
        /// <param name="formatSettings">The format settings.</param>
        /// <param name="fillCharacter">The fill character.</param>
        /// <returns></returns>
        private static string PrintNoNumber(DisplayUnit displayUnit, FormatSettings? formatSettings, char fillCharacter)
        {
            StringBuilder toBuild = new StringBuilder();
            FormatSettings effectiveFormatSettings = formatSettings.HasValue ? formatSettings.Value : displayUnit.GetDefaultFormatSettings();

            switch (displayUnit)
            {
                case DisplayUnit.Degree_dms:
                case DisplayUnit.Gradian_dms:
                    // Each zero placeholder in the format becomes the fill character, so the
                    // placeholder matches the digit count of a real value.
                    toBuild.Append(effectiveFormatSettings.LeadingDigitsFormatString.Replace('0', fillCharacter));
                    toBuild.Append('°');
                    toBuild.Append(effectiveFormatSettings.LeadingDigitsFormatString.Replace('0', fillCharacter));
                    toBuild.Append('\'');
                    toBuild.Append(effectiveFormatSettings.FullFormatString.Replace('0', fillCharacter));
                    toBuild.Append('\"');
                    break;
                default:
                    toBuild.Append(effectiveFormatSettings.FullFormatString.Replace('0', fillCharacter));
                    break;
            }

            return toBuild.ToString();
        }

        /// <summary>
        /// Tries the parse the value from the string.
        /// </summary>
        /// <param name="valueString">The value string.</param>
        /// <returns></returns>
        public bool TryParseFrom(string valueString)
        {
            // Uses the current unit as fallback; on failure the stored value stays as it was.
            double parsedValue;
            if (TryParse(valueString, _displayUnit, out parsedValue))
            {
                _value = parsedValue;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Parses a number without knowing the unit.
        /// </summary>
        /// <param name="valueString">The value string.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        static bool ParseNumberFromString(string valueString, out double value)
        {
            // Commas become points so both decimal separators parse under the invariant culture.
            valueString = valueString.Replace(',', '.');
            // Takes the first signed number in the string and ignores any unit text around it;
            // with no digits the match is empty and parsing fails.
            Match match = Regex.Match(valueString, @"[+-]?\s*\d+([.,]\d+)?");
            return double.TryParse(match.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Parses a degree minute second string
        /// </summary>
        /// <param name="valueString">The value string.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        static bool ParseNumberFromDmsString(string valueString, out double value)
        {
            valueString = valueString.Replace(',', '.');

            double result;
            
            // Sign and each of the degree, minute and second parts are optional; groups 3, 5 and 7
            // hold the three numbers.
            Match ddmmssMatch = Regex.Match(valueString, @"\s*([+-]?)(([\d.]+)°)?\s*(([\d.]+)')?\s*(([\d.]+)[""])?");

            //If simple double, return it.
            // The commas are points by now, so the invariant culture reads them as decimal points.
            if (double.TryParse(valueString, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
            {
                return true;
            }
            value = double.NaN;

            //Parse degrees
            if (double.TryParse(ddmmssMatch.Groups[3].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                // NaN marks that no part was found yet; the first part found starts the sum from
                // zero.
                if (double.IsNaN(value))
                {
                    value = 0;
                }

                value += result;
            }

            //Parse minutes
            if (double.TryParse(ddmmssMatch.Groups[5].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                if (double.IsNaN(value))
                {
                    value = 0;
                }

                // Minutes and seconds add fractions of a degree: 10°30'36" gives 10 + 0.5 + 0.01 =
                // 10.51.
                value += result / 60d;
            }

            //Parse seconds
            if (double.TryParse(ddmmssMatch.Groups[7].Value, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                if (double.IsNaN(value))
                {
                    value = 0;
                }

                value += result / 60d / 60d;
            }

            // The sign is applied after summing so it covers all parts, not only the degrees.
            if (ddmmssMatch.Groups[0].Value.Contains("-"))
            {
                value = value * -1;
            }

            return double.IsNaN(value) == false;
        }

        /// <summary>
        /// Parses the specified value string.
        /// </summary>
        /// <param name="valueString">The value string.</param>
        /// <returns></returns>
        public static double Parse(string valueString)
        {
            DisplayUnit parsedDisplayUnit;
            double parsedValue;
            if (TryParse(valueString, DisplayUnit.Radian, out parsedDisplayUnit, out parsedValue))
            {
                return parsedValue;
            }
            else{
                throw new AngleFormatterParseException("Error while parsing value string:" + valueString);
            }
        }

        /// <summary>
        /// Tries the parsing the string.
        /// </summary>
        /// <param name="valueString">The value string.</param>
        /// <param name="preferredDisplayUnit">The preferred display unit.</param>
        /// <param name="parsedValue">The parsed value.</param>
        /// <returns></returns>
        public static bool TryParse(string valueString, DisplayUnit preferredDisplayUnit, out double parsedValue)
        {
            DisplayUnit parsedDisplayUnit = preferredDisplayUnit;
            return TryParse(valueString, preferredDisplayUnit, out parsedDisplayUnit, out parsedValue);
        }

        /// <summary>
        /// Tries the parsing the string.
        /// </summary>
        /// <param name="valueString">The value string.</param>
        /// <param name="preferredDisplayUnit">The preferred display unit.</param>
        /// <param name="parsedDisplayUnit">The parsed display unit.</param>
        /// <param name="parsedValue">The parsed value.</param>
        /// <returns></returns>
        public static bool TryParse(string valueString, DisplayUnit preferredDisplayUnit, out DisplayUnit parsedDisplayUnit, out double parsedValue)
        {
            parsedValue = double.NaN;
            parsedDisplayUnit = preferredDisplayUnit;

            //Parse display unit
            try
            {
                // A recognised unit in the string overrides the preferred unit; otherwise the
                // preferred one stays.
                parsedDisplayUnit = DisplayUnitExtensionMethods.Parse(valueString);
            }
            catch (DisplayUnitException)
            {
                //OK, leave parsedDisplayUnit with the default value
            }

            //Parse number
            switch (parsedDisplayUnit)
            {
                case DisplayUnit.Radian:
                case DisplayUnit.MicroRadian:
                case DisplayUnit.Degree:
                case DisplayUnit.Degree_seconds:
                case DisplayUnit.MilliMeterPerMeter:
                case DisplayUnit.MicroMeterPerMeter:
                case DisplayUnit.InchPerTenInch:
                case DisplayUnit.InchPerTwelveInch:
                case DisplayUnit.Promille:
                case DisplayUnit.ArtilleryPromille:
                case DisplayUnit.Gradian:
                    if (ParseNumberFromString(valueString, out parsedValue))
                    {
                        // The number is in the display unit and is converted to radians before
                        // returning.
                        parsedValue = parsedDisplayUnit.ConvertFrom(parsedValue);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case DisplayUnit.Degree_dms:
                case DisplayUnit.Gradian_dms:
                    if (ParseNumberFromDmsString(valueString, out parsedValue))
                    {
                        parsedValue = parsedDisplayUnit.ConvertFrom(parsedValue);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                default: return false;
            }
        }

        /// <summary>
        /// Adds a step.
        /// </summary>
        public void AddStep()
        {
            AddStep(1);
        }
        /// <summary>
        /// Adds multiple steps.
        /// </summary>
        public void AddStep(int numberOfSteps)
        {
            //For linear units, we can simply add a constant factor
            if (this.DisplayUnit.GetUnitType() == DisplayUnitType.Linear)
            {
                // Linear units step by a fixed radian amount: one base step scaled down by the
                // shown precision, times step size and count.
                Value = Value + (this.DisplayUnit.GetBaseStep() / Math.Pow(10, this.FormatSettings.TrailingDigits)) * this.StepSize * numberOfSteps;
            }
            else
            {
                // Non-linear units step in their own unit, so a step is one digit in the last
                // shown place, and the result is converted back.
                double baseStep = Math.Pow(10, -this.FormatSettings.TrailingDigits);
                double valueInDisplayUnit = this.DisplayUnit.ConvertTo(Value);
                Value = this.DisplayUnit.ConvertFrom(valueInDisplayUnit + (baseStep * this.StepSize*numberOfSteps));
            }
        }

        /// <summary>
        /// Subtracts a step.
        /// </summary>
        public void SubtractStep()
        {
            SubtractStep(1);
        }

        /// <summary>
        /// Subtracts multiple steps.
        /// </summary>
        /// <param name="numberOfSteps">The number of steps.</param>
        public void SubtractStep(int numberOfSteps)
        {
            //For linear units, we can simply subtract a constant factor
            if (this.DisplayUnit.GetUnitType() == DisplayUnitType.Linear)
            {
                Value = Value - (this.DisplayUnit.GetBaseStep() / Math.Pow(10, this.FormatSettings.TrailingDigits)) * this.StepSize * numberOfSteps;
            }
            else
            {
                double baseStep = Math.Pow(10, -this.FormatSettings.TrailingDigits);
                double valueInDisplayUnit = this.DisplayUnit.ConvertTo(Value);
                Value = this.DisplayUnit.ConvertFrom(valueInDisplayUnit - (baseStep * this.StepSize*numberOfSteps));
            }
        }

        /// <summary>
        /// Adds the specified value with the given format and displayUnit.
        /// </summary>
        /// <param name="that">The that.</param>
        public void Add(AngleFormatter that)
        {
            if (this.DisplayUnit.GetUnitType() == DisplayUnitType.Linear)
            {
                this._value += that._value;
            }
            else
            {
                // Tangent based units add their ratios: the tangents are summed and turned back
                // into an angle.
                this._value = AddNonLinear(this._value, that._value);
            }
        }

        /// <summary>
        /// Subtracts the specified value with the given format and displayUnit.
        /// </summary>
        /// <param name="that">The that.</param>
        public void Subtract(AngleFormatter that)
        {
            if (this.DisplayUnit.GetUnitType() == DisplayUnitType.Linear)
            {
                this._value -= that._value;
            }
            else
            {
                this._value = SubtractNonLinear(this._value, that._value);
            }        }

        /// <summary>
        /// Adds the non linear.
        /// </summary>
        /// <param name="valueA">The value A.</param>
        /// <param name="valueB">The value B.</param>
        /// <returns></returns>
        public static double AddNonLinear(double valueA, double valueB)
        {
            // The result always lies strictly between minus and plus a quarter turn, whatever the
            // inputs.
            return Math.Atan(Math.Tan(valueA) + Math.Tan(valueB));
        }

        /// <summary>
        /// Subtracts the non linear.
        /// </summary>
        /// <param name="valueA">The value A.</param>
        /// <param name="valueB">The value B.</param>
        /// <returns></returns>
        public static double SubtractNonLinear(double valueA, double valueB)
        {
            return Math.Atan(Math.Tan(valueA) - Math.Tan(valueB));
        }

        /// <summary>
        /// Lets a string be used where a formatter is expected; a string that fails to parse throws
        /// AngleFormatterParseException.
        /// </summary>
        public static implicit operator AngleFormatter(string s)
        {
            return new AngleFormatter(s);
        }
    }

    /// <summary>
    /// Splits a count of seconds into whole degrees, minutes and seconds after rounding to the
    /// nearest second.
    /// </summary>
    internal struct DMS
    {
        public double SecondsExact;

        public int Degrees
        {
            get
            {
                // Integer division; 3725.6 seconds rounds to 3726, giving 1 degree, 2 minutes, 6
                // seconds.
                return TotalSeconds / 60 / 60;
            }
        }

        public int Minutes
        {
            get
            {
                return (TotalMinutes % 60);
            }
        }

        public int Seconds
        {
            get
            {
                return TotalSeconds % 60;
            }
        }

        public double Rest
        {
            get
            {
                // Difference between the exact and the rounded seconds, between minus and plus one
                // half.
                return SecondsExact - TotalSeconds;
            }
        }

        public int TotalMinutes
        {
            get
            {
                return TotalSeconds / 60;
            }
        }

        public int TotalSeconds
        {
            get
            {
                return (int)Math.Round(SecondsExact);
            }
        }

        public DMS(double seconds)
        {
            SecondsExact = seconds;
        }
    }
}
