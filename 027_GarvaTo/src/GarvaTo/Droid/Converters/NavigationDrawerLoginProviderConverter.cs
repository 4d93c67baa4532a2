/*
 * Picks the drawable for the sign-in provider named by a string, matching the name without regard
 * to case. Unknown, null or empty names all get the same unknown-provider icon.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using Cirrious.CrossCore.Converters;

namespace GarvaTo.Droid.Converters
{
    public class NavigationDrawerLoginProviderConverter : MvxValueConverter<string, Drawable>
    {
        protected override Drawable Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            var context = Application.Context;
            
            // This check must come first because ToLowerInvariant below would throw on null.
            if (string.IsNullOrEmpty(value))
            {
                return ContextCompat.GetDrawable(context, Resource.Drawable.ic_login_provider_icon_unknown);
            }

            // Lower-casing makes the match case-insensitive, so "Facebook" and "FACEBOOK" both
            // reach the "facebook" case.
            switch (value.ToLowerInvariant())
            {
                case "facebook":
                    return ContextCompat.GetDrawable(context, Resource.Drawable.ic_login_provider_icon_facebook);
                // Both names share the live icon.
                case "microsoft":
                case "live":
                    return ContextCompat.GetDrawable(context, Resource.Drawable.ic_login_provider_icon_live);
                case "google":
                    return ContextCompat.GetDrawable(context, Resource.Drawable.ic_login_provider_icon_google);
                case "weibo":
                    return ContextCompat.GetDrawable(context, Resource.Drawable.ic_login_provider_icon_weibo);
                case "garvato":
                    return ContextCompat.GetDrawable(context, Resource.Drawable.ic_login_provider_icon_garvato);
                // Any other provider name falls back to the unknown icon, the same one used for
                // empty input.
                default:
                    return ContextCompat.GetDrawable(context, Resource.Drawable.ic_login_provider_icon_unknown);
            }
        }
    }
}
