// Stand-in for Cirrious.MvvmCross.Plugins.Visibility.MvxBaseVisibilityValueConverter (MvvmCross): a converter that
// decides an MvxVisibility and hands it to the host's IMvxNativeVisibility where one is registered.
using System;
using System.Globalization;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.UI;

namespace Cirrious.MvvmCross.Plugins.Visibility
{
    public abstract class MvxBaseVisibilityValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            MvxVisibility visibility = Convert(value, parameter, culture);
            IMvxNativeVisibility native;
            return Mvx.TryResolve(out native) && native != null ? native.ToNative(visibility) : visibility;
        }

        protected abstract MvxVisibility Convert(object value, object parameter, CultureInfo culture);
    }
}
