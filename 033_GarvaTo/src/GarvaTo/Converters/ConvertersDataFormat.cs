/*
 * Value converters for data binding. They turn a date into a day name plus a short date, a
 * download percentage into a visibility, and a sequence of artists into a single string of their
 * names.
 */
using System;
using System.Globalization;
using System.Linq;
using Cirrious.CrossCore.Converters;
using Cirrious.MvvmCross.Plugins.Visibility;
using Nokia.Music.Types;
using GarvaTo.Strings;

namespace GarvaTo.Converters
{
    public sealed class DateToStringConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var date = (DateTime)value;
            // string.Format is called without the culture argument, so the current culture sets
            // the day name and the short-date pattern; a Monday gives "Monday  -  " followed by
            // the short date.
            return string.Format("{0:dddd}  -  {0:d}", date);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public sealed class DownloadToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override Cirrious.CrossCore.UI.MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            int percentFromString;
            // The TryParse result is ignored, so text that will not parse counts as 0 and is
            // collapsed.
            int.TryParse(value.ToString(), out percentFromString);
            // For example, "45" and "150" are visible, while "0" and "100" are collapsed.
            return (percentFromString == 0 || percentFromString == 100) ? Cirrious.CrossCore.UI.MvxVisibility.Collapsed : Cirrious.CrossCore.UI.MvxVisibility.Visible;
        }
    }

    public class ArtistNamesConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value or one that is not a sequence of Artist gives an empty string.
            var items = value as System.Collections.Generic.IEnumerable<Artist>;
            if (items == null)
            {
                return string.Empty;
            }

            var artists = items.ToArray();
            // Names are joined with the translated separator, and an empty sequence gives an empty
            // string.
            return string.Join(Translation.C_ArtistMixArtistSeparator, artists.Select(a => a.Name));
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
