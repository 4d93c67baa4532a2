namespace Nokia.Media.MusicClient.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    /// <summary>
    /// Turns a flag into a number, e.g. an opacity: TrueValue (1) for true, FalseValue (0.5) for
    /// false or no value.
    /// </summary>
    public class BooleanToDoubleConverter : IValueConverter
    {
        public BooleanToDoubleConverter()
        {
            TrueValue = 1.0;
            FalseValue = 0.5;
        }

        public double TrueValue { get; set; }

        public double FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool && (bool)value ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is double && Math.Abs((double)value - TrueValue) < double.Epsilon;
        }
    }
}
