namespace Nokia.Music.Converters
{
    using System;
    using System.Globalization;
    using Cirrious.CrossCore.Converters;
    using Nokia.Music.Features.Types.Radio;
    using Nokia.Music.Strings;

    /// <summary>
    /// Converts mix into a string indicating expiry time remaining
    /// </summary>
    public sealed class OfflineMixToExpiresTextConverter : IMvxValueConverter
    {
        #region Public methods
        /// <summary>
        /// Converts a mix to a string representing how long it has to sync before going offline
        /// </summary>
        /// <param name="value">Instance of OfflineMix</param>
        /// <param name="targetType">Parameter is ignored in this converter</param>
        /// <param name="parameter">Parameter is ignored in this converter</param>
        /// <param name="culture">Parameter is ignored in this converter</param>
        /// <returns>Non null instance of expected type</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or wrong-typed value throws here instead of mapping to a default.
            var mix = value as OfflineMix;

            if (mix == null)
            {
                throw new ArgumentNullException("value", "Parameter 'value' should be not-null and of type OfflineMix");
            }
             
            // An expired mix shows nothing, whatever its day count.
            if (mix.HasExpired)
            {
                return string.Empty;
            }
             
            // Text shows only at 10 days or fewer; above that it is empty. Example: 3 days gives
            // the expiry text followed by the plural string formatted with 3.
            if (mix.DaysRemaining <= 10)
            {
                string days;

                // Only exactly 1 uses the singular string; 0 and negative counts take the plural
                // form.
                if (mix.DaysRemaining == 1)
                {
                    days = Translation.C_OfflineExpirySingular;
                }
                else
                {
                    days = string.Format(Translation.C_OfflineExpiryPlural, mix.DaysRemaining);                 
                }

                // The two strings are joined directly, so any separating space has to come from
                // the translated text.
                return Translation.C_OfflineExpiryText + days;
            }
            else
            {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Conversion from this data type is not supported.
        /// </summary>
        /// <param name="value">Parameter is ignored in this call</param>
        /// <param name="targetType">Parameter is ignored in this call</param>
        /// <param name="parameter">Parameter is ignored in this call</param>
        /// <param name="culture">Parameter is ignored in this call</param>
        /// <exception cref="NotSupportedException">Currently data type is not supported.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
        #endregion Public methods
    }
}
