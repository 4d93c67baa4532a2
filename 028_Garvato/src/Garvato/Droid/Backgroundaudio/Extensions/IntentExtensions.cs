/*
 * Carries navigation targets between components as string extras on an Intent, and maps media
 * button key codes to playback command strings. Both getters consume their extra: a non-empty
 * value is removed once read, so a second read of the same intent yields null.
 */
using Android.OS;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.BackgroundAudio.Extensions
{
    public static class IntentExtensions
    {
        public const string SubNavigationKey = "subnavigation";
        public const string IndentedNavigationKey = "intendednavigation";

        public static string GetSubNavigationInfo(this Android.Content.Intent intent)
        {
            if (intent != null)
            {
                string subNavigationInfo = intent.GetStringExtra(SubNavigationKey);
                // Removal happens only for a non-empty value; an empty string stays on the intent
                // and is returned as is.
                if (!string.IsNullOrEmpty(subNavigationInfo))
                {
                    intent.RemoveExtra(SubNavigationKey);
                }
                return subNavigationInfo;
            }

            return null;
        }

        public static string GetIntendedNavigation(this Android.Content.Intent intent)
        {
            // A null intent yields null, and the empty check below then skips RemoveExtra, so no
            // null dereference occurs.
            string intendedNavigation = intent != null ? intent.GetStringExtra(IndentedNavigationKey) : null;

            if(!string.IsNullOrEmpty(intendedNavigation))
            {
                intent.RemoveExtra(IndentedNavigationKey);
            }
            return intendedNavigation;
        }

        public static void PutSubNavigationInfo(this Android.Content.Intent intent, string fragmentTypeName)
        {
            // There is no null guard here, unlike the getters, so the intent must not be null.
            intent.PutExtra(SubNavigationKey, fragmentTypeName);
        }

        public static void PutIndentedNavigationInfo(this Android.Content.Intent intent, string typeName)
        {
            intent.PutExtra(IndentedNavigationKey, typeName);
        }

        public static string MediaButtonKeyCodeToCommand(this Android.Views.Keycode keyCode)
        {
            // Play, pause and the headset play/pause key all map to the same toggle command; any
            // other key is logged and returns null.
            switch (keyCode)
            {
                case Android.Views.Keycode.MediaPlayPause: //headphone
                    return "togglepause";
                case Android.Views.Keycode.MediaNext:
                    return "next";
                case Android.Views.Keycode.MediaPrevious:
                    return "previous";
                case Android.Views.Keycode.MediaStop:
                    return "stop";
                case Android.Views.Keycode.MediaPlay:
                case Android.Views.Keycode.MediaPause:
                    return "togglepause";
            }
            Logger.Info(null, "Received remote control event - Keycode = {0}", keyCode);
            return null;
        }
    }
}
