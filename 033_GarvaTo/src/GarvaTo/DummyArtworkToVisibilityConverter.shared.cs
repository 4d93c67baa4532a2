/*
 * Maps an artwork value to visibility. It returns Visible only for a Uri whose original string
 * contains "dummy.jpg" and Collapsed for anything else.
 */
using System;
using System.Globalization;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.Plugins.Visibility;

namespace GarvaTo {
    public class DummyArtworkToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return MvxVisibility.Collapsed;
            }
            // A value that is not a Uri, such as a plain string, becomes null after the as cast
            // and is collapsed.
            var uri = value as Uri;
            if (uri == null)
            {
                return MvxVisibility.Collapsed;
            }

            return uri.OriginalString.Contains("dummy.jpg") ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }
}
