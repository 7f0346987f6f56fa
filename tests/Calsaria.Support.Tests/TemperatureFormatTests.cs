/*
 * Parses temperature texts into Kelvin and formats Kelvin values in a chosen unit. xUnit makes a
 * new instance for each test, so the constructor sets the invariant culture before every test, and
 * the expected strings can use '.' as the decimal mark. The culture is not set back afterwards.
 */
using System.Globalization;
using System.Threading;
using Calsaria.Support.TemperatureFormat;
using Xunit;

namespace Calsaria.Support.Tests
{
    /// <summary>
    /// Parsing temperatures to Kelvin and formatting them in a unit.
    /// </summary>
    public class TemperatureFormatTests
    {
        public TemperatureFormatTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void ParsesToKelvinAndFormatsBack()
        {
            // The unit in the text wins over the default Kelvin, and the comma is read as the
            // decimal mark: 21.5 + 273.15 = 294.65.
            double celsius = TemperatureFormat.TemperatureFormat.Parse("21,5 C", TemperatureUnit.Kelvin);
            Assert.Equal(294.65, celsius, 9);
            // True adds " °C"; the value is shown with two decimals.
            Assert.Equal("21.50 °C", TemperatureFormat.TemperatureFormat.ToString(celsius, TemperatureUnit.Celsius, true));

            double fahrenheit;
            // 70 °F is (70 − 32)·5/9 = 21.111 °C, which is 294.2611 K.
            Assert.True(TemperatureFormat.TemperatureFormat.TryParse(out fahrenheit, "70 F", TemperatureUnit.Celsius));
            Assert.Equal(294.261111, fahrenheit, 5);
            Assert.Equal("70.00 °F", TemperatureFormat.TemperatureFormat.ToString(fahrenheit, TemperatureUnit.Farenheit, true));
        }

        [Fact]
        public void FormatAndParseRules()
        {
            // A text without a unit is read in the default unit.
            Assert.Equal(300, TemperatureFormat.TemperatureFormat.Parse("300", TemperatureUnit.Kelvin), 9);
            // 300 K is 26.85 °C; with zero decimals that rounds to 27, and the "026.850" case pads
            // to three leading digits.
            Assert.Equal("27", TemperatureFormat.TemperatureFormat.ToString(300, TemperatureUnit.Celsius, 0, 0, false));
            Assert.Equal("026.850 °C", TemperatureFormat.TemperatureFormat.ToString(300, TemperatureUnit.Celsius, 3, 3, true));
            // Parse returns NaN for text it cannot read; it does not throw.
            Assert.Equal(double.NaN, TemperatureFormat.TemperatureFormat.Parse("warm", TemperatureUnit.Celsius));
            // The k in the name is not Kelvin.
            Assert.Equal(500 * 5 / 9.0, TemperatureFormat.TemperatureFormat.Parse("500 Rankine", TemperatureUnit.Celsius), 9);

            double kelvin;
            // Null text fails instead of throwing.
            Assert.False(TemperatureFormat.TemperatureFormat.TryParse(out kelvin, null, TemperatureUnit.Celsius));
            Assert.False(TemperatureFormat.TemperatureFormat.TryParse(out kelvin, "warm", TemperatureUnit.Celsius));
        }
    }
}
