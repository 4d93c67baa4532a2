namespace Nokia.Media.MusicClient.Converters.Time
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Converter to convert a time to h:mm format (e.g. 1:02) where
    /// - hour is shown only if larger than zero and
    /// - minutes are always shown.
    /// </summary>
    public sealed class HoursAndMinutesConverter : IValueConverter
    {
        /// <summary>
        /// Converts a time to h:mm format.
        /// </summary>
        /// <param name="value">TimeSpan.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">Not used.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>Time string in h:mm format (e.g. 1:02).</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value of any other type, not only null, is rejected with ArgumentNullException.
            if (value == null || !(value is TimeSpan))
            {
                throw new ArgumentNullException(@"value");
            }

            var timeSpan = (TimeSpan)value;

            // Hours is only the hours component, so a span of one day and five minutes still
            // counts as zero hours and shows "5".
            if (timeSpan.Hours <= 0)
            {
                // The leading % makes "m" a custom format rather than a standard one; minutes are
                // not padded, so 2 minutes gives "2".
                return timeSpan.ToString(@"%m");
            }

            // 1 hour 2 minutes gives "1:02"; minutes are padded to two digits once an hour is
            // shown.
            return timeSpan.ToString(@"%h\:mm");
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
