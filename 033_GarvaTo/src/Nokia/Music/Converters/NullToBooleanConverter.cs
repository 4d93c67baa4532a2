namespace Nokia.Music.Converters
{
    using System;
    using Cirrious.CrossCore.Converters;

    /// <summary>
    /// Converter which converts values == 'null' to (bool) indicating whether the value is not equal to null
    /// </summary>
    public class NullToBooleanConverter : IMvxValueConverter
    {
        #region Public methods

        /// <summary>
        /// Converter which takes a null value and returns boolean which indicates whether the passed value is not equal to null
        /// </summary>
        /// <param name="value">The value - can be anything</param> 
        /// <param name="targetType">The expected return - a boolean</param>
        /// <param name="parameter">The converter parameter - if no parameter is passed value (anything)Not equal to 'null' returns True else False.
        /// In case of the parameter being something else than 'null' in case of value being 'null' returns True else (value not equal to null) returns False</param>
        /// <param name="culture">The culture - not used</param> 
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any non-null parameter inverts the result, whatever its value. Even a parameter of
            // "false" makes a null value give true.
            if(null != parameter)
            {
                return (null == value) ? true : false;
            }

            // Default: true for any non-null value, false for null.
            return (null == value) ? false : true;
        }

        /// <summary>
        /// Converter which takes a (bool) and returns null
        /// </summary> 
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The result is null for every input.
            return null;
        }

        #endregion Public methods
    }
}
