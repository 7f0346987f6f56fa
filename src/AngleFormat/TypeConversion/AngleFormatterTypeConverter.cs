using System;
using System.ComponentModel;
using System.Globalization;

namespace Calsaria.Support.AngleFormat.TypeConversion
{
    /// <summary>
    /// Used by the designer to turn text typed into a property grid into an AngleFormatter and back
    /// again.
    /// </summary>
    public class AngleFormatterTypeConverter : TypeConverter
    {
        /// <summary>
        /// Gets a value indicating whether this converter can
        /// convert an object in the given source type to the native type of the converter
        /// using the context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="sourceType">The source type.</param>
        /// <returns><strong>True</strong> if conversion is possible, otherwise <strong>false</strong>.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
            {
                // String input is accepted without a check; a parse failure shows up in the
                // AngleFormatter constructor instead.
                return true; // Yes you can, if it's a string!
            }

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given object to the converter's native type.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
        /// <param name="value">The <see cref="AngleFormatter"/> to convert.</param>
        /// <returns>An <see cref="AngleFormatter" /> that represents the converted value.</returns>
        /// <exception cref="T:System.NotSupportedException">The conversion cannot be performed.</exception>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // The text is parsed by the AngleFormatter constructor.
                return new AngleFormatter((string)value);
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"/>. If <c>null</c> is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="AngleFormatter"/> to convert.</param>
        /// <param name="destinationType">The <see cref="string" /> of the desired value. Usually this is <strong>typeof(string)</strong></param>
        /// <returns>The given formatter text as a string.</returns>
        /// <exception cref="T:System.ArgumentNullException">The <paramref name="destinationType"/> parameter is null.</exception>
        /// <exception cref="T:System.NotSupportedException">The conversion cannot be performed.</exception>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // The value is turned into text with its own ToString, so a null value throws
                // here.
                return value.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
