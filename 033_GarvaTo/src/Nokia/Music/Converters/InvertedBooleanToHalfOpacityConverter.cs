namespace Nokia.Music.Converters
{
    using System;
    using Cirrious.CrossCore.Converters;

    /// <summary>
    /// Converter to convert a boolean to an half/full opacity value
    /// (true => full opacity, false => half opacity)
    /// </summary>
    public sealed class InvertedBooleanToHalfOpacityConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The unboxing cast throws for null or non-bool values. True gives 1 and false gives
            // 0.5, as float.
            return (bool)value ? 1f : 0.5f;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
