using System;
using System.ComponentModel;
using System.Globalization;

namespace Calsaria.Support.TimeFormat.TypeConversion
{
    /// <summary>
    /// Lets the designer show and enter time spans held as ticks in a long as time texts, using the
    /// type converter settings.
    /// </summary>
    public class LongTypeConversion : TypeConverter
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
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given object to the converter's native type.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">The <see cref="T:System.Globalization.CultureInfo"/> to use as the current culture.</param>
        /// <param name="value">The value to convert, represented as a string.</param>
        /// <returns>The time span in ticks.</returns>
        /// <exception cref="TimeSpanFormatterException">The text holds no time span.</exception>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // A bare number is read in the settings' default parse unit.
                return TimeSpanFormatter.Parse((string)value, TimeSpanFormatSettings.TypeConverterSettings.DefaultParseUnit);
            }

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">An <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">A <see cref="T:System.Globalization.CultureInfo"/>. If <c>null</c> is passed, the current culture is assumed.</param>
        /// <param name="value">The ticks to convert.</param>
        /// <param name="destinationType">The <see cref="T:System.Type"/> to convert the <paramref name="value"/> parameter to.</param>
        /// <returns>An <see cref="T:System.Object"/> that represents the converted value.</returns>
        /// <exception cref="T:System.NotSupportedException">The conversion cannot be performed.</exception>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // The value must be a boxed long; the cast throws for any other type.
                return TimeSpanFormatter.ToString((long)value, TimeSpanFormatSettings.TypeConverterSettings);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
