using System;

namespace Calsaria.Support.AngleFormat
{
    /// <summary>
    /// This structure defines the way a value is presented
    /// as text. 
    /// </summary>
    public struct FormatSettings
    {
        /// <summary>
        /// Format string used to output the leading digits.
        /// </summary>
        private string _leadingFormatString;

        /// <summary>
        /// Format string used to output the trailing digits.
        /// </summary>
        private string _trailingFormatString;

        /// <summary>
        /// Gets the format string for leading digits.
        /// </summary>
        public string LeadingDigitsFormatString
        {
            get { return _leadingFormatString; }
        }

        /// <summary>
        /// Gets the format string for trailing digits.
        /// </summary>
        public string TrailingDigitsFormatString
        {
            get { return _trailingFormatString; }
        }

        /// <summary>
        /// Gets the full format string (=leading + trailing).
        /// </summary>
        public string FullFormatString
        {
            get { return _leadingFormatString + _trailingFormatString; }
        }

        /// <summary>
        /// Private field for property LeadingDigits.
        /// </summary>
        private int _leadingDigits;

        /// <summary>
        /// Sets or gets the number of leading digits.
        /// The maximum number of leading digits is theoretically not limited.
        /// </summary>
        public int LeadingDigits
        {
            get { return _leadingDigits; }
            set
            {
                // Negative values are clamped to 0, which gives an empty leading format string.
                _leadingDigits = Math.Max(value, 0);
                _leadingFormatString = "";
                for (int i = 0; i < _leadingDigits; i++)
                {
                    _leadingFormatString += "0";
                }
            }
        }

        /// <summary>
        /// Private field for property TrailingDigits.
        /// </summary>
        private int _trailingDigits;

        /// <summary>
        /// Sets or gets the number of trailing digits.
        /// The maximum number of trailing digits is 15.
        /// </summary>
        public int TrailingDigits
        {
            get { return _trailingDigits; }
            set
            {
                // The value is clamped to the range 0..15, which is about the precision of a
                // double.
                _trailingDigits = Math.Min(value, 15);
                _trailingDigits = Math.Max(_trailingDigits, 0);
                _trailingFormatString = "";
                // With zero decimals no "." is added, so whole numbers are shown without a decimal
                // point.
                if (_trailingDigits > 0)
                {
                    _trailingFormatString = ".";
                    for (int i = 0; i < _trailingDigits; i++)
                    {
                        _trailingFormatString += "0";
                    }
                }
            }
        }

        /// <summary>
        /// Constructor of the format settings.
        /// </summary>
        /// <param name="leadingDigits">The leading digits.</param>
        /// <param name="trailingDigits">The trailing digits.</param>
        public FormatSettings(int leadingDigits, int trailingDigits)
            : this()
        {
            this.LeadingDigits = leadingDigits;
            // Both setters must run here so that the format strings are built; a default struct
            // leaves them null.
            this.TrailingDigits = trailingDigits;
        }
    }
}
