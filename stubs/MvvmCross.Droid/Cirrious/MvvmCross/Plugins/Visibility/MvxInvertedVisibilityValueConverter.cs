// Stand-in for the Visibility plugin's MvxInvertedVisibilityValueConverter.
using System.Globalization;
using Cirrious.CrossCore.UI;

namespace Cirrious.MvvmCross.Plugins.Visibility
{
    public class MvxInvertedVisibilityValueConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            return MvxVisibilityValueConverter.IsVisible(value) ? MvxVisibility.Collapsed : MvxVisibility.Visible;
        }
    }
}
