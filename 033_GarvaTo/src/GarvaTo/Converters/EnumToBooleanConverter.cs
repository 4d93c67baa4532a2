using System;
using System.Globalization;
using System.Linq;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Converters
{
    /// <summary>
    /// This converter accepts a parameter and returns a boolean if the input is equal to that unique parameter.
    /// The parameter can be multiple (separated by a |), in which case the boolean is TRUE if any of the parameters match the input.
    /// </summary>
    public class EnumToBooleanConverter : MvxValueConverter<Enum, bool>
    {
        /// <summary>
        /// Converts an enum value to a boolean indicating whether it matches any of the parameter values.
        /// </summary>
        /// <param name="value">The enum value, if null False is returned.</param>
        /// <param name="targetType">Ignored.</param>
        /// <param name="parameter">The values to match, separated by |.</param>
        /// <param name="culture">Ignored.</param>
        /// <returns>Returns a boolean value </returns>
        protected override bool Convert(Enum value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or null parameter gives false.
            if (parameter == null || value == null)
            {
                return false;
            }

            // Matching is by member name, exact and case-sensitive, with no trimming, so "Playing|
            // Paused" never matches Paused. Renaming a member silently breaks bindings that name
            // it.
            var valueString = value.ToString();

            //the values to match against
            var parameterList = parameter.ToString().Split('|').ToList();

            //return true if value matches one of the paramters passed (lets us add multiple types)
            return parameterList.Contains(valueString);
        }
    }
}
