/*
 * Holds the options TimeSpanFormatter uses to write and read time strings: which units it may
 * print, which it must print, how many fraction digits to show, and the unit for a bare number. A
 * static constructor builds two shared presets that differ only in DefaultParseUnit. Because this
 * is a struct, every read returns a copy, so change settings by editing a copy and assigning it
 * back.
 */
using System.Timers;

namespace Calsaria.Support.TimeFormat
{
    public struct TimeSpanFormatSettings
    {

        /// <summary>
        /// Has no setter, so this preset cannot be replaced, and changes made to a copy read from
        /// it do not reach it.
        /// </summary>
        private static TimeSpanFormatSettings _defaultTimeSpanFormat;

        private static TimeSpanFormatSettings _typeConverterSettings;

        public TimeUnit AutoUnits
        {
            get;
            set;
        }

        public TimeUnit ForcedUnits
        {
            get;
            set;
        }

        public int LeadingDigits
        {
            get;
            set;
        }

        public int TrailingDigits
        {
            get;
            set;
        }

        public bool ForceTrailingDigits
        {
            get;
            set;
        }

        public TimeUnit DefaultParseUnit
        {
            get;
            set;
        }

        public static TimeSpanFormatSettings DefaultTimeSpanFormat
        {
            get
            {
                return _defaultTimeSpanFormat;
            }
        }

        public static TimeSpanFormatSettings TypeConverterSettings
        {
            get
            {
                return _typeConverterSettings;
            }
            set
            {
                _typeConverterSettings = value;
            }
        }


        static TimeSpanFormatSettings()
        {
            TimeSpanFormatSettings defaultTimeSpanFormat = new TimeSpanFormatSettings();
            // Milliseconds are not automatic, so they show only as the fraction of the last
            // printed unit.
            defaultTimeSpanFormat.AutoUnits = TimeUnit.Day | TimeUnit.Hour | TimeUnit.Minute | TimeUnit.Second;
            defaultTimeSpanFormat.ForcedUnits = TimeUnit.None;
            defaultTimeSpanFormat.LeadingDigits = 1;
            defaultTimeSpanFormat.TrailingDigits = 3;
            defaultTimeSpanFormat.ForceTrailingDigits = false;
            // None means that Parse, when given this unit, rejects a bare number with no unit
            // word.
            defaultTimeSpanFormat.DefaultParseUnit = TimeUnit.None;

            _defaultTimeSpanFormat = defaultTimeSpanFormat;

            TimeSpanFormatSettings typeConverterSettings = new TimeSpanFormatSettings();
            typeConverterSettings.AutoUnits = TimeUnit.Day | TimeUnit.Hour | TimeUnit.Minute | TimeUnit.Second;
            typeConverterSettings.ForcedUnits = TimeUnit.None;
            typeConverterSettings.LeadingDigits = 1;
            typeConverterSettings.TrailingDigits = 3;
            typeConverterSettings.ForceTrailingDigits = false;
            // With Second passed to Parse, a bare "90" is read as 90 seconds.
            typeConverterSettings.DefaultParseUnit = TimeUnit.Second;

            _typeConverterSettings = typeConverterSettings;
        }
    }
}
