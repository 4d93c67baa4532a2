/*
 * Builds the expiry warning text for an OfflineMix: nothing once it has expired or while more than
 * ten days remain, otherwise a translated prefix followed by a singular or formatted plural day
 * count. A null or non-OfflineMix value throws ArgumentNullException.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;
using GarvaTo.Features.Types.Radio;
using GarvaTo.Strings;

namespace GarvaTo.Converters
{
    public sealed class OfflineMixToExpiresTextConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var offlineMix = value as OfflineMix;
            if (offlineMix == null)
            {
                throw new ArgumentNullException("value", "Parameter 'value' should be not-null and of type OfflineMix");
            }

            if (offlineMix.HasExpired)
            {
                return string.Empty;
            }

            // Exactly ten days still produces text, while 11 gives an empty string. A
            // DaysRemaining of zero or less on an unexpired mix also lands here and takes the
            // plural format.
            if (offlineMix.DaysRemaining <= 10)
            {
                string days;
                if (offlineMix.DaysRemaining == 1)
                {
                    days = Translation.C_OfflineExpirySingular;
                }
                else
                {
                    days = string.Format(Translation.C_OfflineExpiryPlural, offlineMix.DaysRemaining);
                }

                return Translation.C_OfflineExpiryText + days;
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
