using System;
using System.Globalization;
using Windows.UI.Xaml.Data;

namespace Nokia.Entertainment.Music.Client.Converters
{
    /// <summary>
    /// Multiplies a number by Factor (or by the converter parameter when one is given), e.g. to
    /// move a background by a fraction of a scroll offset.
    /// </summary>
    internal sealed class MultiplicationConverter : IValueConverter
    {
        public MultiplicationConverter()
        {
            Factor = 1.0;
        }

        public double Factor { get; set; }

        public object Convert(object value, Type targetType, object parameter, string language)
        {
            double factor = Factor;
            if (parameter != null)
            {
                factor = System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
            }

            return value == null ? 0d : System.Convert.ToDouble(value, CultureInfo.InvariantCulture) * factor;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            double factor = parameter != null ? System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture) : Factor;
            return value == null || factor == 0 ? 0d : System.Convert.ToDouble(value, CultureInfo.InvariantCulture) / factor;
        }
    }
}
