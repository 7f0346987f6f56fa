/*
 * Fetches type converters the way a property grid does, through TypeDescriptor, and checks
 * text-to-value and value-to-text conversion. Covers TimeSpanTextBox.Value in ticks,
 * AngleTextBox.MinimumValue in radians through DoubleTypeConverter, and AngleFormatter itself. On
 * text that does not parse, the time and AngleFormatter converters throw, while the angle limit
 * converter returns NaN.
 */
using System;
using System.ComponentModel;
using Calsaria.Support.AngleFormat;
using Calsaria.Support.AngleFormat.TypeConversion;
using Calsaria.Support.Controls;
using Calsaria.Support.TimeFormat;
using Xunit;

namespace Calsaria.Support.Tests
{
    /// <summary>
    /// The type converters as a property grid finds and uses them.
    /// </summary>
    public class TypeConverterTests
    {
        [Fact]
        public void TimeSpanTextBoxValueTakesAndShowsTimeText()
        {
            TypeConverter converter = TypeDescriptor.GetProperties(typeof(TimeSpanTextBox))["Value"].Converter;
            // 1 h 30 min is 5400 s, which is 54000000000 ticks.
            Assert.Equal(54000000000L, converter.ConvertFromString("1h 30min"));
            // A bare number is read as seconds.
            Assert.Equal(900000000L, converter.ConvertFromString("90"));
            Assert.Equal("1 min 30 sec", converter.ConvertToString(900000000L));
            Assert.Throws<TimeSpanFormatterException>(() => converter.ConvertFromString("soon"));
        }

        [Fact]
        public void AngleTextBoxMinimumValueTakesAndShowsAngleText()
        {
            TypeConverter converter = TypeDescriptor.GetProperties(typeof(AngleTextBox))["MinimumValue"].Converter;
            Assert.IsType<DoubleTypeConverter>(converter);
            Assert.Equal(-Math.PI / 2, (double)converter.ConvertFromString("-90 deg"), 12);
            // A bare number is read as degrees: 45 becomes π/4.
            Assert.Equal(Math.PI / 4, (double)converter.ConvertFromString("45"), 12);
            Assert.Equal(double.NaN, converter.ConvertFromString("none"));
            // The value is shown back in DMS with the unit.
            Assert.Equal("+45°00'00\" [deg]", converter.ConvertToString(Math.PI / 4));
        }

        [Fact]
        public void AngleFormatterTakesAndShowsItsText()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(AngleFormatter));
            // The unit found in the text is kept, and the value is shown with two decimals.
            AngleFormatter angle = (AngleFormatter)converter.ConvertFromString("10 gon");
            Assert.Equal(DisplayUnit.Gradian, angle.DisplayUnit);
            Assert.Equal("+10.00 [gon]", converter.ConvertToString(angle));
            Assert.Throws<AngleFormatterParseException>(() => converter.ConvertFromString("none"));
        }
    }
}
