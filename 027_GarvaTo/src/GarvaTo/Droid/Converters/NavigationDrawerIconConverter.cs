/*
 * Turns a navigation drawer entry's icon value into its drawable by switching on the enum and
 * loading the matching nav_ resource through the application context.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Droid.Converters
{
    public class NavigationDrawerIconConverter : MvxValueConverter<NavigationDrawerIcon, Drawable>
    {
        protected override Drawable Convert(NavigationDrawerIcon value, Type targetType, object parameter, CultureInfo culture)
        {
            var context = Application.Context;

            // The value is an enum, so no null check is needed before the switch.
            switch (value)
            {
                case NavigationDrawerIcon.Home:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.nav_home);
                case NavigationDrawerIcon.MyLibrary:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.nav_mylibrary);
                case NavigationDrawerIcon.MyPlaylists:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.nav_playlist);
                case NavigationDrawerIcon.Search:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.nav_search);
                case NavigationDrawerIcon.Settings:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.nav_settings);
                case NavigationDrawerIcon.GoOffline:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.nav_offline);
                // A value not listed above binds to a null drawable, so that entry shows no icon.
                default:
                    return null;
            }
        }
    }
}
