using System;

namespace Calsaria.Support.AngleFormat
{
    /// <summary>
    /// Exception for errors while parsing strings containing angle information
    /// </summary>
    public class AngleFormatterParseException: Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AngleFormatterParseException" /> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public AngleFormatterParseException(string message):base(message)
        {
        }
    }
}
