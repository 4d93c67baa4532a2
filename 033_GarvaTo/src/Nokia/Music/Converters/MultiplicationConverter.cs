namespace Nokia.Music.Converters
{
    using System;
    using Cirrious.CrossCore.Converters;

    /// <summary>
    /// Converter to multiply a value based on some parameter
    /// </summary>
    public sealed class MultiplicationConverter : IMvxValueConverter
    {
        private const double DefaultFactor = -0.05d;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // double.Parse throws on an unparsable parameter, read with the invariant culture. With
            // no parameter the factor is -0.05, so 200 becomes -10. A non-double value gives 0.
            double parameterValue = parameter != null ? double.Parse((string)parameter, System.Globalization.CultureInfo.InvariantCulture) : DefaultFactor;
            return value is double ? (double)value * parameterValue : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns the value unchanged; it is not divided back.
            return value;
        }
    }
}
