/*
 * Exercises AngleFormatter, which holds angles in radians and formats them per display unit.
 * Covers the sign, step and out-of-range rules, and stepping and adding in linear units against
 * tangent (slope) units. Also covers parsing with and without a unit in the text, under another
 * culture, and in inch-ratio form.
 */
using System;
using System.Globalization;
using System.Threading;
using Calsaria.Support.AngleFormat;
using Xunit;

namespace Calsaria.Support.Tests
{
    /// <summary>
    /// Formatting, parsing and stepping of AngleFormatter.
    /// </summary>
    public class AngleFormatterTests
    {
        /// <summary>
        /// Converts test inputs to radians, for example 12.37 degrees to about 0.2159.
        /// </summary>
        private static double Degrees(double degrees)
        {
            return degrees * Math.PI / 180;
        }

        [Fact]
        public void ToStringFormatsEachKindOfUnit()
        {
            // By default Degree shows two decimals, always shows the sign and adds the unit in
            // brackets.
            Assert.Equal("+30.00 [deg]", new AngleFormatter(Math.PI / 6, DisplayUnit.Degree).ToString());
            // 0.01 rad is 0.572958 degrees, which is 34' plus 22.65", so it rounds to 34'23".
            Assert.Equal("+00°34'23\" [deg]", new AngleFormatter(0.01, DisplayUnit.Degree_dms).ToString());
            // For mm/m, tan(-0.001) times 1000 is about -1.0000003, shown with three decimals.
            Assert.Equal("-1.000 [mm/m]", new AngleFormatter(-0.001, DisplayUnit.MilliMeterPerMeter).ToString());
            // The preset shows four decimals; the last argument adds the unit text, which
            // ToString(false) leaves off.
            Assert.Equal("+45.0000 [deg]", AngleFormatter.ToString(Math.PI / 4, AngleFormatPreset.Default_Degree, true));
        }

        [Fact]
        public void ToStringRules()
        {
            AngleFormatter angle = new AngleFormatter(Math.PI / 6, DisplayUnit.Degree);
            // Without the sign, a positive value gets a space in the sign's place.
            angle.AlwaysShowSign = false;
            Assert.Equal(" 30.00", angle.ToString(false));
            Assert.Equal("-30.00", angle.ToString(-Math.PI / 6, false));

            // Step size 5 at one decimal: 12.37 becomes 12.5.
            angle.FormatSettings = new FormatSettings(1, 1);
            angle.StepSize = 5;
            Assert.Equal(" 12.5", angle.ToString(Degrees(12.37), false));

            // NaN prints ◊ in every digit place and keeps the unit's layout.
            Assert.Equal(" ◊.◊◊ [deg]", AngleFormatter.ToString(double.NaN, DisplayUnit.Degree, null, 1, true, true));
            // 7 and -7 rad print ˄ and ˅ markers in place of digits, in the layout of the unit.
            Assert.Equal(" ˄.˄˄ [deg]", AngleFormatter.ToString(7, DisplayUnit.Degree, null, 1, true, true));
            Assert.Equal(" ˅˅°˅˅'˅˅\" [deg]", AngleFormatter.ToString(-7, DisplayUnit.Degree_dms, null, 1, true, true));
        }

        [Fact]
        public void StepsInLinearAndTangentUnits()
        {
            AngleFormatter linear = new AngleFormatter(Degrees(10), DisplayUnit.Degree);
            // Each step is one unit of the last shown digit, 0.01 degrees here, so three steps
            // turn 10.00 into 10.03.
            linear.AddStep(3);
            Assert.Equal("+10.03 [deg]", linear.ToString());
            // Without an argument, one step is taken.
            linear.SubtractStep();
            Assert.Equal("+10.02 [deg]", linear.ToString());

            // ConvertFrom turns a slope of 500 mm/m into radians, atan(0.5).
            AngleFormatter tangent = new AngleFormatter(DisplayUnit.MilliMeterPerMeter.ConvertFrom(500), DisplayUnit.MilliMeterPerMeter);
            // In a tangent unit, the step of 0.001 mm/m is added to the slope, not to the angle.
            tangent.AddStep();
            Assert.Equal("+500.001 [mm/m]", tangent.ToString());
            // 500.001 minus two steps of 0.001 is 499.999.
            tangent.SubtractStep(2);
            Assert.Equal("+499.999 [mm/m]", tangent.ToString());
        }

        [Fact]
        public void AddsAndSubtractsInLinearAndTangentUnits()
        {
            AngleFormatter linear = new AngleFormatter(Degrees(10), DisplayUnit.Degree);
            // Degree values add as plain angles: 10 + 20 = 30.
            linear.Add(new AngleFormatter(Degrees(20), DisplayUnit.Degree));
            Assert.Equal("+30.00 [deg]", linear.ToString());
            linear.Subtract(new AngleFormatter(Degrees(5), DisplayUnit.Degree));
            Assert.Equal("+25.00 [deg]", linear.ToString());

            // Slopes add as ratios: 500 + 500 mm/m is 1000 mm/m, where adding the angles would
            // give 1333.333.
            double halfSlope = DisplayUnit.MilliMeterPerMeter.ConvertFrom(500);
            AngleFormatter tangent = new AngleFormatter(halfSlope, DisplayUnit.MilliMeterPerMeter);
            tangent.Add(new AngleFormatter(halfSlope, DisplayUnit.MilliMeterPerMeter));
            Assert.Equal("+1000.000 [mm/m]", tangent.ToString());
            tangent.Subtract(new AngleFormatter(halfSlope, DisplayUnit.MilliMeterPerMeter));
            Assert.Equal("+500.000 [mm/m]", tangent.ToString());
        }

        [Fact]
        public void ParsesUnitsAndNumbers()
        {
            DisplayUnit unit;
            double value;
            // A unit in the text overrides the default unit passed in, and the out parameter
            // reports the unit found.
            Assert.True(AngleFormatter.TryParse("45 deg", DisplayUnit.Degree_dms, out unit, out value));
            Assert.Equal(DisplayUnit.Degree, unit);
            Assert.Equal(Math.PI / 4, value, 12);

            // The °, ' and " marks select DMS; -12°30'36" is -(12 + 30/60 + 36/3600) = -12.51
            // degrees.
            Assert.True(AngleFormatter.TryParse("-12°30'36\"", DisplayUnit.Radian, out unit, out value));
            Assert.Equal(DisplayUnit.Degree_dms, unit);
            Assert.Equal(Degrees(-12.51), value, 12);

            // A comma is read as the decimal mark here.
            Assert.Equal(1.5, AngleFormatter.Parse("1,5 rad"), 12);
            // A bare number is read in the default unit: 100 gon is π/2.
            Assert.True(AngleFormatter.TryParse("100", DisplayUnit.Gradian, out value));
            Assert.Equal(Math.PI / 2, value, 12);
            // Parse throws where TryParse would return false.
            Assert.Throws<AngleFormatterParseException>(() => AngleFormatter.Parse("no angle"));

            // Where the point groups thousands, a plain DMS number still reads as decimal degrees.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True(AngleFormatter.TryParse("1.5", DisplayUnit.Degree_dms, out value));
                Assert.Equal(Degrees(1.5), value, 12);
            }
            finally
            {
                // The culture is restored in finally so that later tests see the original culture
                // even when an assert fails.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ParsesEachUnitsOwnText()
        {
            // Formats -0.05 rad in every unit and reads the text back through the string
            // constructor; unit and text must both survive.
            foreach (DisplayUnit unit in Enum.GetValues(typeof(DisplayUnit)))
            {
                AngleFormatter shown = new AngleFormatter(-0.05, unit);
                AngleFormatter parsed = new AngleFormatter(shown.ToString());
                Assert.Equal(unit, parsed.DisplayUnit);
                Assert.Equal(shown.ToString(), parsed.ToString());
            }
        }

        [Fact]
        public void TextWithNoNumberFailsToParse()
        {
            double value;
            Assert.False(AngleFormatter.TryParse("abc", DisplayUnit.Degree_dms, out value));
            Assert.False(AngleFormatter.TryParse("", DisplayUnit.Degree_dms, out value));
            // A unit name with no number still fails.
            Assert.False(AngleFormatter.TryParse("deg", DisplayUnit.Radian, out value));
        }

        [Fact]
        public void FailedParseKeepsTheHeldValue()
        {
            AngleFormatter angle = new AngleFormatter(0.5, DisplayUnit.Degree);
            // A failed parse leaves Value unchanged under both a decimal unit and a DMS unit.
            Assert.False(angle.TryParseFrom("xyz"));
            Assert.Equal(0.5, angle.Value);

            angle.DisplayUnit = DisplayUnit.Degree_dms;
            Assert.False(angle.TryParseFrom("xyz"));
            Assert.Equal(0.5, angle.Value);

            Assert.True(angle.TryParseFrom("10 gon"));
            // 10 gon is 10·π/200 = π/20 rad.
            Assert.Equal(Math.PI / 20, angle.Value, 12);
        }

        [Fact]
        public void ParsesInchTexts()
        {
            DisplayUnit unit;
            double value;
            // 3"/10" is a ratio, so the angle is atan(3/10) and the unit is InchPerTenInch.
            Assert.True(AngleFormatter.TryParse("3\"/10\"", DisplayUnit.Degree_dms, out unit, out value));
            Assert.Equal(DisplayUnit.InchPerTenInch, unit);
            Assert.Equal(Math.Atan(0.3), value, 12);

            // The "in" spelling with a base of 12 gives atan(3/12).
            Assert.True(AngleFormatter.TryParse("3 in/12in", DisplayUnit.Degree_dms, out unit, out value));
            Assert.Equal(DisplayUnit.InchPerTwelveInch, unit);
            Assert.Equal(Math.Atan(0.25), value, 12);
        }
    }
}
