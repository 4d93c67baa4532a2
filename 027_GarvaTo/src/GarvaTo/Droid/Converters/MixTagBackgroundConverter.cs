/*
 * Maps the tag of a home item to the icon drawable shown as its background, for use in MvvmCross
 * bindings. It switches on the tag's Type and loads the matching drawable resource through
 * ContextCompat, using the application context.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Cirrious.CrossCore.Converters;
using Nokia.Music.Private.Types.Home;

namespace GarvaTo.Droid.Converters
{
    public class MixTagBackgroundConverter : MvxValueConverter<HomeItemTag, Drawable>
    {
        protected override Drawable Convert(HomeItemTag value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing tag gives a null drawable rather than an icon.
            if (value == null)
            {
                return null;
            }

            // A value converter is not handed a view, so the application-wide context is used to
            // resolve resources.
            var context = Application.Context;
            
            switch (value.Type)
            {
                case HomeItemTagType.Award:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.icon_award);
                    
                case HomeItemTagType.New:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.icon_new);

                case HomeItemTagType.Play:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.icon_play);

                case HomeItemTagType.Premium:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.icon_premium);

                case HomeItemTagType.Remix:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.icon_remix);

                case HomeItemTagType.Repeat:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.icon_repeat);

                // The two RingStore values map to different icons, ring and store.
                case HomeItemTagType.RingStore931:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.icon_ring);

                case HomeItemTagType.RingStore940:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.icon_store);

                case HomeItemTagType.Shuffle:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.icon_shuffle);

                case HomeItemTagType.Exclusive:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.icon_exclusive);

                // Any tag type not listed above shows the same icon as Remix.
                default:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.icon_remix);
            }
        }
    }
}
