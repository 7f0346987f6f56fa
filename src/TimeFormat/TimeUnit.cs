/*
 * Flags for time units, with Day the highest bit so that formatting walks from large units to
 * small ones.
 */
using System;

namespace Calsaria.Support.TimeFormat
{
    [Flags]
    public enum TimeUnit
    {
        Day = 1 << 4,
        Hour = 1 << 3,
        Minute = 1 << 2,
        Second = 1 << 1,
        Millisecond = 1 << 0,
        None=0
    }
}
