using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;
using Nokia.Music.Private.Types.Home;
using Cirrious.CrossCore.UI;
using Cirrious.MvvmCross.Plugins.Visibility;
using GarvaTo.Strings;

namespace GarvaTo.Converters
{
    /// <summary>
    /// Converters for home item tags: one picks the label text and the other decides whether the
    /// label is shown. Both treat a null tag as absent, giving null text or Collapsed.
    /// </summary>
    public class MixTagStringConverter : MvxValueConverter<HomeItemTag, string>
    {
        protected override string Convert(HomeItemTag value, Type targetType, object parameter, CultureInfo culture)
        {
            // This is an option converter, so allow it to handle nulls
            if (value == null)
                return null;

            // A tag's own Text takes precedence over its type and is upper-cased with the
            // invariant culture, while the translated type labels are returned unchanged.
            if (!string.IsNullOrEmpty(value.Text))
            {
                return value.Text.ToUpperInvariant();
            }

            switch (value.Type)
            {
                case HomeItemTagType.Recommended:
                    return Translation.C_HomeTileTitleDiscover;
                case HomeItemTagType.RecommendationUser:
                    return Translation.C_HomeTileTitlePickedForYou;
                case HomeItemTagType.ArtistMix:
                    return Translation.C_HomeTileTitleArtistMix;
                default:
                    // Any other type, including New, gives null when the tag has no Text.
                    return null;
            }
        }
    }

    public class MixTagVisibilityConverter : MvxValueConverter<HomeItemTag, MvxVisibility>
    {
        protected override MvxVisibility Convert(HomeItemTag value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return MvxVisibility.Collapsed;
            }
            switch (value.Type)
            {
                case HomeItemTagType.New:
                    // New stays hidden even when the tag carries Text.
                    return MvxVisibility.Collapsed;
                case HomeItemTagType.Recommended:
                case HomeItemTagType.RecommendationUser:
                case HomeItemTagType.ArtistMix:
                    return MvxVisibility.Visible;
                default:
                    // Tag types not listed above show only when they carry non-empty Text.
                    return string.IsNullOrEmpty(value.Text) ? MvxVisibility.Collapsed : MvxVisibility.Visible;
            }
        }
    }
}
