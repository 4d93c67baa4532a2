/*
 * Stateless binding converters map nulls, counts, enum names and booleans to MvxVisibility, and
 * also format TimeSpans, translated templates, plurals and title case. The enum converters compare
 * value.ToString() with a '|'-separated list passed as the binding parameter. The text converters
 * look up templates in Translation.Get, keyed by the parameter.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using Cirrious.CrossCore.Converters;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.Plugins.Visibility;
using Nokia.Music.Types;
using GarvaTo.Features;
using GarvaTo.Features.Types;
using GarvaTo.Strings;
using GarvaTo.Features.Types.Radio;
using GarvaTo.Features.Utilities;
using Cirrious.CrossCore;
using Nokia.Music.Private.Types.Home;
using Nokia.Music.Private.Types;

namespace GarvaTo.Converters
{
    public sealed class NullToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            return value == null ? MvxVisibility.Collapsed : MvxVisibility.Visible;
        }
    }

    public sealed class InvertedNullToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            return value == null ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }

    public sealed class InvertedCountToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            value = value ?? 0;
            // A null value counts as 0, and Convert.ToInt32 accepts a numeric string parameter.
            // For example, value 3 with parameter "5" is Visible and value 6 is Collapsed. The
            // value must be a boxed int, or the unboxing cast throws.
            return (int)value <= System.Convert.ToInt32(parameter) ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }

    public sealed class InvertedEnumToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            // A null value or a null parameter collapses, even though this is the inverted
            // converter.
            if (value == null || parameter == null)
            {
                return MvxVisibility.Collapsed;
            }
            var state = value.ToString();
            // The parameter "Playing|Paused" gives two names, and the value's enum name must match
            // one of them exactly, including case.
            var states = parameter.ToString().Split('|').ToList();
            return states.Contains(state) ? MvxVisibility.Collapsed : MvxVisibility.Visible;
        }
    }

    public sealed class EnumToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                return MvxVisibility.Collapsed;
            }
            var state = value.ToString();
            var states = parameter.ToString().Split('|').ToList();
            // The match here is the same exact, case-sensitive name comparison as in the inverted
            // converter, but a hit gives Visible.
            return states.Contains(state) ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }

    public sealed class NullOrEmptyToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            // The value must be a string or null, and both null and "" collapse.
            return string.IsNullOrEmpty((string)value) ? MvxVisibility.Collapsed : MvxVisibility.Visible;
        }
    }

    public sealed class TimespanToWholeSecondsConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
			// Both a null value and a value that is not a TimeSpan throw ArgumentNullException.
			if (value == null ||false== value is System.TimeSpan )
			{
				throw new ArgumentNullException("value");
			}
			else
			{
				var totalSeconds = ((TimeSpan) value).TotalSeconds;
				// The cast to int truncates and the result is capped at int.MaxValue, so 90.7
				// seconds gives 90.
				return totalSeconds > int.MaxValue ? int.MaxValue : (int) totalSeconds;
			}
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // ConvertBack returns null instead of throwing.
            return null;
        }
    }

    public sealed class DurationConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || false == value is System.TimeSpan)
            {
                throw new ArgumentNullException("value");
            }
            var type = (TimeSpan)value;
            // TimeSpan.MaxValue and TimeSpan.MinValue are shown as zero, "0:00".
            var duration = ((type.Equals(TimeSpan.MaxValue) || type.Equals(TimeSpan.MinValue)) ? TimeSpan.Zero : (TimeSpan)value);
            // Only the Hours component is read, not Days, so 1:05:09 gives "1:05:09", 3 min 7 s
            // gives "3:07", 45 s gives "0:45", and 25 hours gives "1:00:00".
            return ((duration.Hours > 0)
                       ? String.Format("{0:##}:{1:00}:{2:00}", duration.Hours, duration.Minutes, duration.Seconds)
                       : String.Format("{0:#0}:{1:00}", duration.Minutes, duration.Seconds));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    public sealed class TitlecaseConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return ToTitleCase((string)value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The first character and any character after whitespace or '/' are upper-cased, and every
        /// other character is lower-cased using the current culture. For example, "rock/POP music"
        /// becomes "Rock/Pop Music". Null gives an empty string.
        /// </summary>
        private string ToTitleCase(string value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value.Length == 0)
            {
                return value;
            }
            var sb = new StringBuilder(value);
            sb[0] = char.ToUpper(sb[0]);
            for (var i = 1; i < sb.Length; i++)
            {
                if (char.IsWhiteSpace(sb[i - 1]) || sb[i - 1] == '/')
                {
                    sb[i] = char.ToUpper(sb[i]);
                }
                else
                {
                    sb[i] = char.ToLower(sb[i]);
                }
            }
            return sb.ToString();
        }
    }

    public sealed class InvertedBooleanToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            // The value must be a boxed bool: false is Visible and true is Collapsed.
            return ((bool)value) == false ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }

    public sealed class CountToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            int countFromString;
            // Text that will not parse counts as 0.
            int.TryParse(value.ToString(), out countFromString);

            // With no parameter the minimum is 1, so any positive count shows. A parameter that is
            // not numeric makes int.Parse throw. For example, count "3" with parameter "5" is
            // Collapsed.
            var minimumToShow = parameter != null ? int.Parse(parameter.ToString()) : 1;
            return countFromString >= minimumToShow ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }

    public sealed class ZeroCountToVisibility : MvxBaseVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            int countFromString;
            int.TryParse(value.ToString(), out countFromString);

            // With the default maximum of 1, counts 0 and 1 are visible and 2 is collapsed, and
            // anything that will not parse counts as 0 and shows.
            var maximumToShow = parameter != null ? int.Parse(parameter.ToString()) : 1;
            return countFromString <= maximumToShow ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }

    public sealed class StringFormatConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = string.Empty;
            if (value != null && parameter != null)
            {
                // The parameter is a translation key. A non-empty template gets the value placed
                // into {0}, and a missing or empty template falls back to the raw value text. A
                // null value or parameter gives an empty string.
                if (!string.IsNullOrEmpty(Translation.Get(parameter.ToString())))
                {
                    result = string.Format(Translation.Get(parameter.ToString()), value);
                }
                else
                {
                    result = value.ToString();
                }
            }

            return result;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }

    public sealed class StringPluralisationConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = string.Empty;
            if (value != null && parameter != null)
            {
                // The value must be a boxed int. With parameter "Track", a value of 1 uses the key
                // "TrackSingular" and a value of 3 uses "TrackPlural", and the value is formatted
                // into either template.
                result = string.Format((int)value == 1
                                            ? Translation.Get(parameter + "Singular")
                                            : Translation.Get(parameter + "Plural"), value);
            }

            return result;
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }

    public class CreateAMixTitleConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var viewState = (CreateRadioViewState)value;
            if (viewState == CreateRadioViewState.SearchResults)
            {
                // SearchResults shows the artist mix title, and every other state shows the main
                // title, both upper-cased with the invariant culture.
                return Translation.C_ArtistMixViewTitle.ToUpperInvariant();
            }
            return Translation.WP_GarvaToMainTitle.ToUpperInvariant();
        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class InvertedEnumToBooleanConverter : EnumToBooleanConverter
    {
        protected override bool Convert(Enum value, Type targetType, object parameter, CultureInfo culture)
        {
            // This negates EnumToBooleanConverter's result for the same value and parameter.
            return !base.Convert(value, targetType, parameter, culture);
        }
    }
}
