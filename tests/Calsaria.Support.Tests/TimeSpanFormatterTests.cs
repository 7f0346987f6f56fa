/*
 * Parses time span texts into ticks of 100 ns and formats ticks back into unit-by-unit text, with
 * and without a default unit.
 */
using Calsaria.Support.TimeFormat;
using Xunit;

namespace Calsaria.Support.Tests
{
    /// <summary>
    /// Parsing and formatting of time spans held as ticks.
    /// </summary>
    public class TimeSpanFormatterTests
    {
        [Fact]
        public void ParsesAndFormatsBack()
        {
            long ticks = TimeSpanFormatter.Parse("1d 2h 3min 4.5s");
            // 1 d 2 h 3 min 4.5 s is 93784.5 s, which is 937845000000 ticks.
            Assert.Equal(937845000000L, ticks);
            Assert.Equal("1 d 2 hr 3 min 4.5 sec", TimeSpanFormatter.ToString(ticks));
        }

        [Fact]
        public void ParseRules()
        {
            long ticks;
            // 250 ms is 2500000 ticks, and both the long and short unit names are accepted.
            Assert.True(TimeSpanFormatter.TryParse("250 millisecond", out ticks));
            Assert.Equal(2500000L, ticks);
            Assert.Equal(2500000L, TimeSpanFormatter.Parse("250 ms"));

            // A bare number is read in the given unit: 0.5 min is 30 s, which is 300000000 ticks.
            Assert.Equal(300000000L, TimeSpanFormatter.Parse("0,5", TimeUnit.Minute));
            // Without a default unit, a bare number fails.
            Assert.False(TimeSpanFormatter.TryParse("90", out ticks));

            ticks = TimeSpanFormatter.Parse("-1.5min");
            Assert.Equal(-900000000L, ticks);
            // The sign appears once, in front, and applies to every part.
            Assert.Equal("-1 min 30 sec", TimeSpanFormatter.ToString(ticks));
            Assert.Equal(ticks, TimeSpanFormatter.Parse(TimeSpanFormatter.ToString(ticks)));
            // Restricts the output to minutes and seconds.
            Assert.Equal("1 min 30 sec", TimeSpanFormatter.ToString(900000000L, TimeUnit.Minute | TimeUnit.Second, TimeUnit.None, 1, 0, false));

            Assert.Throws<TimeSpanFormatterException>(() => TimeSpanFormatter.Parse("later"));
            // The unit-taking overload also returns false on text it cannot read.
            Assert.False(TimeSpanFormatter.TryParse("later", TimeUnit.Second, out ticks));
        }
    }
}
