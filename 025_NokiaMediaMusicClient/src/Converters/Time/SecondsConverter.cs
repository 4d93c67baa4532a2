namespace Nokia.Media.MusicClient.Converters.Time
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Converter to convert a time to :ss format (e.g. :02) where
    /// - seconds are always shown.
    /// </summary>
    public sealed class SecondsConverter : IValueConverter
    {
        /// <summary>
        /// Converts a time to :ss format.
        /// </summary>
        /// <param name="value">TimeSpan.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>Time string in :ss format (e.g. :02).</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value of any other type, not only null, is rejected with ArgumentNullException.
            if (value == null || !(value is TimeSpan))
            {
                throw new ArgumentNullException(@"value");
            }

            var timeSpan = (TimeSpan)value;

            // The colon must be escaped in a TimeSpan custom format; 62 seconds gives ":02"
            // because only the seconds component is shown.
            return timeSpan.ToString(@"\:ss");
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
