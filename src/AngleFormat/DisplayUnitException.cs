using System;

namespace Calsaria.Support.AngleFormat
{
    /// <summary>
    /// Exception that is thrown if the requested functional is not yet implemented
    /// </summary>
    public class DisplayUnitException : Exception
    {
        /// <summary>
        /// Thrown for unknown units and for units that have no defaults or conversion.
        /// </summary>
        public DisplayUnitException(string message)
            : base(message)
        {
        }
    }
}
