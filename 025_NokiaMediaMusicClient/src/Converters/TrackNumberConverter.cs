/*
 * Turns a positive track number into a prefix string such as "7. " and shows nothing for zero or
 * negative numbers.
 */
namespace Nokia.Media.MusicClient.Converters
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Windows.Data;

    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Ignore this rule for this file.")]
    [SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1625:ElementDocumentationMustNotBeCopiedAndPasted", Justification = "This converter is simple and obvious.")]
    public class TrackNumberConverter : IValueConverter
    {
        /// <summary>
        /// The unboxing cast needs a boxed int. Null throws NullReferenceException, and any other
        /// type throws InvalidCastException, before the check below runs.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int trackNumber = (int)value;

            // Zero and negative values give an empty string. For example, 0 shows nothing, while
            // 12 becomes "12. " through the concatenation below.
            if (trackNumber <= 0)
            {
                return string.Empty;
            }

            return trackNumber + @". ";
        }

        /// <summary>
        /// ConvertBack not used.
        /// </summary>
        /// <param name="value">Not used.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>Always 'null'.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
