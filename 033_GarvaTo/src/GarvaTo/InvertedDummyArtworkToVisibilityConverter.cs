/*
 * Inverts the base converter's result: Visible becomes Collapsed, and any other visibility it
 * returns becomes Visible.
 */
using Cirrious.CrossCore.UI;

namespace GarvaTo
{
    public class InvertedDummyArtworkToVisibilityConverter : DummyArtworkToVisibilityConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, System.Globalization.CultureInfo culture)
        {
            return (base.Convert(value, parameter, culture) == MvxVisibility.Visible) ? MvxVisibility.Collapsed : MvxVisibility.Visible;
        }
    }
}
