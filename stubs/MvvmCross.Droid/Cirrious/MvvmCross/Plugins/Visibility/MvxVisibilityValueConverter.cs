// Stand-in for the Visibility plugin's MvxVisibilityValueConverter: true, non-zero and non-null values are visible.
using System.Globalization;
using Cirrious.CrossCore.UI;

namespace Cirrious.MvvmCross.Plugins.Visibility
{
    public class MvxVisibilityValueConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            return IsVisible(value) ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }

        internal static bool IsVisible(object value)
        {
            switch (value)
            {
                case null: return false;
                case bool b: return b;
                case int i: return i != 0;
                case string s: return s.Length > 0;
                default: return true;
            }
        }
    }
}
