/*
 * Holds style resource references in the @style/ form, one per theme, covering splash, waves,
 * sign-in, authentication, tour, sorry page and transparent variants. They are for places where a
 * theme is named as a string, such as an activity's Theme attribute.
 */
using Android.App;

namespace GarvaTo.Droid.Helpers
{
    public static class ThemesHelper
    {
        public const string SplashTheme = "@style/Theme.GarvaTo.Splash";
        public const string WavesTheme = "@style/Theme.GarvaTo.Waves";
        public const string SignInTheme = "@style/Theme.GarvaTo.SignInRequired";
        public const string NoUpIndicatorTheme = "@style/Theme.GarvaTo.NoUpIndicator";
        public const string TransparentActionbarTheme = "@style/Theme.GarvaTo.TransparentActionBar";
        public const string TransparentWindowTheme = "@style/Theme.GarvaTo.TransparentWindow";
        public const string FtuTourTheme = "@style/Theme.GarvaTo.FtuTour";
        public const string AuthenticationTheme = "@style/Theme.GarvaTo.Authentication";
        public const string SorryPageTheme = "@style/Theme.GarvaTo.Sorry";

   }
}
