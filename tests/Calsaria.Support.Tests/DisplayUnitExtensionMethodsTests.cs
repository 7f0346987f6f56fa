/*
 * Checks ConvertTo and ConvertFrom for some units with known values, and checks that every unit
 * round-trips. Also checks that Parse finds a unit name at the end of a text and throws when the
 * text has no unit.
 */
using System;
using Calsaria.Support.AngleFormat;
using Xunit;

namespace Calsaria.Support.Tests
{
    /// <summary>
    /// Conversions and defaults of the display units.
    /// </summary>
    public class DisplayUnitExtensionMethodsTests
    {
        [Fact]
        public void ConvertsToAndFromEveryUnit()
        {
            Assert.Equal(180, DisplayUnit.Degree_dms.ConvertTo(Math.PI), 9);
            // π rad gives 3200, half of a 6400-unit circle.
            Assert.Equal(3200, DisplayUnit.ArtilleryPromille.ConvertTo(Math.PI), 9);
            // tan(π/4) is 1, so over a 10-inch base the value is 10.
            Assert.Equal(10, DisplayUnit.InchPerTenInch.ConvertTo(Math.PI / 4), 9);
            foreach (DisplayUnit unit in Enum.GetValues(typeof(DisplayUnit)))
            {
                // 0.3 rad must come back from every unit to 12 places.
                Assert.Equal(0.3, unit.ConvertFrom(unit.ConvertTo(0.3)), 12);
            }
        }

        [Fact]
        public void FindsMilAtTheEndAndThrowsForTextWithoutUnit()
        {
            Assert.Equal(DisplayUnit.ArtilleryPromille, DisplayUnitExtensionMethods.Parse("5 mil"));
            Assert.Throws<DisplayUnitException>(() => DisplayUnitExtensionMethods.Parse("12.5"));
        }
    }
}
