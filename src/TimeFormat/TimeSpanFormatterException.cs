/*
 * Exception that TimeSpanFormatter.Parse throws when a time string yields no value.
 */
using System;
using System.Timers;

namespace Calsaria.Support.TimeFormat
{
    public class TimeSpanFormatterException : Exception
    {
        public TimeSpanFormatterException(string message)
            : base(message)
        {

        }
    }
}
