/*
 * Shows the explicit-lyrics marker only when the current store configuration has ParentalAdvisory
 * set and the bound value is true; every other case collapses it.
 */
namespace Nokia.Music.Converters
{
    using System;
    using System.Globalization;
    using Cirrious.CrossCore;
    using Cirrious.MvvmCross.Plugins.Visibility;
    using Nokia.Music.Features.Environment;

    using Cirrious.CrossCore.UI;

    /// <summary>
    /// Converter specific for whether to display the explicit lyrics text or not
    /// </summary>
    public sealed class ExplicitLyricsConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            // The configuration is resolved afresh on every conversion rather than cached.
            ICurrentStoreConfiguration config = Mvx.Resolve<ICurrentStoreConfiguration>();

            if (config.ParentalAdvisory)
            {
                // The unboxing cast throws for a null or non-boolean value, but only once
                // ParentalAdvisory is on.
                if (!(bool)value)
                {
                    return MvxVisibility.Collapsed;  
                }

                return MvxVisibility.Visible;
            }

            return MvxVisibility.Collapsed;
        }
    }
}
