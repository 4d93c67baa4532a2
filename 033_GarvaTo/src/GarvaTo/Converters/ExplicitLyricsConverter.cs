/*
 * Shows or hides an item by its bool flag, depending on the store configuration resolved from Mvx
 * on every conversion. With ParentalAdvisory on, true collapses and false shows; with it off,
 * every value shows.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.Plugins.Visibility;
using GarvaTo.Features.Environment;

namespace GarvaTo.Converters
{
    public sealed class ExplicitLyricsConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            if (Mvx.Resolve<ICurrentStoreConfiguration>().ParentalAdvisory)
            {
                return !(bool) value ? MvxVisibility.Visible : MvxVisibility.Collapsed;
            }
            return MvxVisibility.Visible;
        }
    }
}
