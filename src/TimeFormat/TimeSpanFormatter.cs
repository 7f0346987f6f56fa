/*
 * Converts between tick counts and readable time strings such as "1 min 30.5 sec". ToString walks
 * the TimeUnit flags from Day down, takes whole counts of each selected unit from the remaining
 * ticks, and puts the leftover fraction on the last unit. Parse adds up every number followed by a
 * unit word and accepts a bare number only when given a default unit. An instance holds ticks and
 * its own copy of the default settings, and hands both to these static methods.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Calsaria.Support.TimeFormat
{
    public class TimeSpanFormatter
    {
        /// <summary>
        /// Five optional groups in fixed order: days, hours, minutes, seconds and milliseconds.
        /// Every part can be empty, so the pattern also produces empty matches; Parse skips them
        /// because empty groups fail to parse. The lookahead keeps the "m" of "ms" or "millisecond"
        /// from being read as minutes.
        /// </summary>
        private const string _parseTimeStringRegex = @"(?:([+-]?\d*[.,]?\d*)\s*d(?:ay)?)?\s*(?:([+-]?\d*[.,]?\d*)\s*h(?:ours|our|r)?)?\s*(?:([+-]?\d*[.,]?\d*)\s*(?!millisecond|ms)(?:minutes|minute|min|m))?\s*(?:([+-]?\d*[.,]?\d*)\s*s(?:econds|econd|ec)?)?\s*(?:([+-]?\d*[.,]?\d*)\s*(?:millisecond|ms))?";

        private long _ticks;
        public long Ticks
        {
            get { return _ticks; }
            set { _ticks = value; }
        }

        private TimeSpanFormatSettings _timeSpanFormat = TimeSpanFormatSettings.DefaultTimeSpanFormat;
        public TimeSpanFormatSettings TimeSpanFormat
        {
            get { return _timeSpanFormat; }
            set { _timeSpanFormat = value; }
        }

        public TimeSpanFormatter(long ticks)
        {
            _ticks = ticks;
        }

        public TimeSpanFormatter(string timeString)
        {
            // There is no default unit here, so a bare number such as "90" throws
            // TimeSpanFormatterException, and the implicit string conversion does the same.
            _ticks = Parse(timeString, TimeUnit.None);
        }

        public override string ToString()
        {
            return ToString(_ticks, _timeSpanFormat);
        }

        /// <summary>
        /// get the postfix string of a unit
        /// </summary>
        /// <param name="timeUnit"></param>
        /// <returns></returns>
        private static string GetTimeUnitPostFix(TimeUnit timeUnit)
        {
            switch (timeUnit)
            {
                case TimeUnit.Hour:
                    return " hr";
                case TimeUnit.Minute:
                    return " min";
                case TimeUnit.Second:
                    return " sec";
                case TimeUnit.Millisecond:
                    return " ms";
                // A combined flag has no single postfix; ToString passes only single flags.
                case TimeUnit.Second | TimeUnit.Millisecond:
                    return "";
                case TimeUnit.Day:
                    return " d";
                default:
                    return "";
            }
        }

        private static long GetTimeUnitTicks(TimeUnit timeUnit)
        {
            switch (timeUnit)
            {
                case TimeUnit.Hour:
                    return TimeSpan.TicksPerHour;
                case TimeUnit.Minute:
                    return TimeSpan.TicksPerMinute;
                case TimeUnit.Second:
                    return TimeSpan.TicksPerSecond;
                case TimeUnit.Millisecond:
                    return TimeSpan.TicksPerMillisecond;
                case TimeUnit.Second | TimeUnit.Millisecond:
                    // Returns zero for combined or unknown values. ToString never divides by
                    // these, because it passes only single flags.
                    return 0;
                case TimeUnit.Day:
                    return TimeSpan.TicksPerDay;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Builds a custom numeric format in which '0' forces a digit and '#' prints one only when
        /// needed. ToString asks for zero leading digits, so 3 trailing digits give ".###", or
        /// ".000" when forced, and 0.5 prints as ".5" or ".500".
        /// </summary>
        private static string GetFormatString(bool force, int leadingDigits, int trailingDigits)
        {
            StringBuilder format = new StringBuilder();

            for (int i = 0; i < leadingDigits; i++)
            {
                format.Append(force ? '0' : '#');
            }

            if (trailingDigits > 0)
            {
                format.Append('.');
            }

            for (int i = 0; i < trailingDigits; i++)
            {
                format.Append(force ? '0' : '#');
            }

            return format.ToString();
        }

        public static string ToString(long timeSpanTicks)
        {
            return ToString(timeSpanTicks, TimeSpanFormatSettings.DefaultTimeSpanFormat);
        }

        public static string ToString(long timeSpanTicks, TimeSpanFormatSettings timeSpanFormat)
        {
            return ToString(timeSpanTicks, timeSpanFormat.AutoUnits, timeSpanFormat.ForcedUnits, timeSpanFormat.LeadingDigits,
                timeSpanFormat.TrailingDigits, timeSpanFormat.ForceTrailingDigits);
        }

        /// <summary>
        /// format a given timespan made up of ticks
        /// </summary>
        /// <param name="timeSpanTicks"></param>
        /// <returns></returns>
        public static string ToString(long timeSpanTicks, TimeUnit timeUnitsAuto, TimeUnit timeUnitsForce, int leadingDigits, int trailingDigits, bool forceTrailingDigits)
        {
            StringBuilder s = new StringBuilder();

            Array values = Enum.GetValues(typeof(TimeUnit));

            bool firstunit = true;

            NumberFormatInfo numberFormat = new NumberFormatInfo();
            numberFormat.CurrencyDecimalDigits = trailingDigits;

            numberFormat.GetFormat(typeof(double));


            // Forced units are processed as well, so they need not also be listed among the
            // automatic units.
            timeUnitsAuto |= timeUnitsForce;

            // The sign is written once at the front and the rest works on the magnitude; Parse
            // undoes this by removing a leading minus.
            if (timeSpanTicks < 0)
            {
                s.Append('-');
                timeSpanTicks *= -1;
            }

            for (int i = 0; i < values.Length; i++)
            {
                // Enum.GetValues sorts by value, so walking it backwards goes Day, Hour, Minute,
                // Second, Millisecond and then None, which the mask test skips.
                TimeUnit unit = (TimeUnit)values.GetValue(values.Length - 1 - i);

                if ((timeUnitsAuto & unit) != 0)
                {
                    // Clearing the unit makes timeUnitsAuto None exactly when this is the last
                    // selected unit, which the checks below rely on.
                    timeUnitsAuto &= ~unit;

                    long value;

                    // Integer division keeps the whole count, and the remainder stays in
                    // timeSpanTicks for the smaller units.
                    value = timeSpanTicks / GetTimeUnitTicks(unit);
                    timeSpanTicks -= value * GetTimeUnitTicks(unit);

                    // A unit prints if its count is not zero, if it is forced, or if it is the
                    // last unit and nothing has printed yet, so a zero span still shows a value.
                    if (value > 0 || (timeUnitsForce & unit) != 0 ||
                        (timeUnitsAuto == TimeUnit.None && firstunit))
                    {
                        firstunit = false;

                        s.AppendFormat("{0}", value);

                        // Only the last unit gets the fraction of the leftover ticks, written with
                        // the current culture's separator. With the default settings, 905,000,000
                        // ticks give "1 min ", then 30 with 5,000,000 ticks left over shown as
                        // ".5", so the result is "1 min 30.5 sec". When the last unit is skipped,
                        // as for exactly 60 seconds, the result is "1 min " with the separator
                        // space at the end.
                        if (timeUnitsAuto == TimeUnit.None)
                        {
                            if (trailingDigits > 0)
                            {
                                s.AppendFormat("{0:" + GetFormatString(forceTrailingDigits, 0, trailingDigits) + "}",
                                  (double)timeSpanTicks / GetTimeUnitTicks(unit));
                            }
                            s.Append(GetTimeUnitPostFix(unit));

                        }
                        else
                        {

                            s.Append(GetTimeUnitPostFix(unit));
                            s.Append(' ');

                        }
                    }
                }
            }

            return s.ToString();
        }

        /// <summary>
        /// parses a string to time ticks
        /// </summary>
        /// <param name="timeString"></param>
        /// <returns></returns>
        public static long Parse(string timeString, TimeUnit defaultUnit)
        {
            // Commas become dots so text written in a comma-decimal culture reads back under
            // InvariantCulture.
            timeString = timeString.Replace(',', '.');

            // A leading minus covers the whole span, the way ToString writes it: it is taken off
            // here and the sum is negated at the end.
            bool negative = timeString.TrimStart().StartsWith("-", StringComparison.Ordinal);
            if (negative)
            {
                timeString = timeString.TrimStart().Substring(1);
            }

            // Signs on single parts still count, so "1h -30min" gives half an hour.
            MatchCollection matches = Regex.Matches(timeString, _parseTimeStringRegex,
                RegexOptions.IgnoreCase);
            long result = 0;
            double tmp;

            bool found = false;

            // Each match adds its parts. Example: "1h 30min" adds 36,000,000,000 and
            // 18,000,000,000 for 54,000,000,000 ticks, the same as "1.5 h". The cast to long drops
            // any fraction of a tick.
            foreach (Match match in matches)
            {
                if (double.TryParse(match.Groups[1].Value, System.Globalization.NumberStyles.Any,
                    CultureInfo.InvariantCulture, out tmp))
                {
                    result += (long)(tmp * GetTimeUnitTicks(TimeUnit.Day));
                    found = true;
                }
                if (double.TryParse(match.Groups[2].Value, System.Globalization.NumberStyles.Any,
                    CultureInfo.InvariantCulture, out tmp))
                {
                    result += (long)(tmp * GetTimeUnitTicks(TimeUnit.Hour));
                    found = true;
                }
                if (double.TryParse(match.Groups[3].Value, System.Globalization.NumberStyles.Any,
                    CultureInfo.InvariantCulture, out tmp))
                {
                    result += (long)(tmp * GetTimeUnitTicks(TimeUnit.Minute));
                    found = true;
                }
                if (double.TryParse(match.Groups[4].Value, System.Globalization.NumberStyles.Any,
                    CultureInfo.InvariantCulture, out tmp))
                {
                    result += (long)(tmp * GetTimeUnitTicks(TimeUnit.Second));
                    found = true;
                }
                if (double.TryParse(match.Groups[5].Value, System.Globalization.NumberStyles.Any,
                    CultureInfo.InvariantCulture, out tmp))
                {
                    result += (long)(tmp * GetTimeUnitTicks(TimeUnit.Millisecond));
                    found = true;
                }
            }

            // The whole text is tried as a plain number only when no unit part was found, and it
            // counts only with a default unit: "90" with Second gives 900,000,000 ticks, while
            // with None it fails.
            if (!found && double.TryParse(timeString, System.Globalization.NumberStyles.Any,
                    CultureInfo.InvariantCulture, out tmp))
            {
                if (defaultUnit != TimeUnit.None)
                {
                    result += (long)(tmp * GetTimeUnitTicks(defaultUnit));
                    found = true;

                }

            }

            if (!found)
            {
                // The message carries the text after the comma swap and without a leading minus,
                // not the caller's original string.
                throw new TimeSpanFormatterException("Time string ( " + timeString + " ) has no match");
            }

            return negative ? -result : result;
        }

        public static long Parse(string timeString)
        {
            return Parse(timeString, TimeUnit.None);
        }


        /// <summary>
        /// Any exception, including the one from a null string, gives false with value 0. Because 0
        /// is also a valid result, callers must check the return value.
        /// </summary>
        public static bool TryParse(string timeString, TimeUnit defaultTimeUnit, out long value)
        {
            try
            {
                value = Parse(timeString, defaultTimeUnit);
                return true;
            }
            catch (Exception)
            {

            }
            value = 0;
            return false;
        }

        public static bool TryParse(string timeString, out long value)
        {
            return TryParse(timeString, TimeUnit.None, out value);
        }



        public static implicit operator TimeSpanFormatter(string s)
        {
            return new TimeSpanFormatter(s);
        }
    }
}
