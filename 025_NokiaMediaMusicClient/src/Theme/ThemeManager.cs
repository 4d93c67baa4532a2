/*
 * Merges one language-specific resource dictionary into the application resources, chosen from the
 * two-letter language code of the current UI culture. Eight codes get the NonLatin overrides,
 * three get the RightToLeft overrides, and every other language returns without adding anything.
 * Each call appends a new dictionary, so calling it twice merges the same file twice.
 */
using System;
using System.Globalization;
using System.Windows;
using Nokia.Music;
namespace Nokia.Media.MusicClient.Theme
{
    [CoverageExcludeAttribute]
    public sealed class ThemeManager
    {
        public void ApplyTheme()
        {
            string languageResourceDictionaryPath;
            // For example, culture ja-JP gives ja and selects NonLatin.xaml, while en-US gives en
            // and hits the default.
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "zh":
                case "ko":
                case "ja":
                case "vi":
                case "hi":
                case "sq":
                case "th":
                case "kk":
                    {
                        languageResourceDictionaryPath = "/Nokia.Media.MusicClient;component/Theme/ThemeOverrides/NonLatin.xaml";
                        break;
                    }
                case "ar":
                case "fa":
                case "he":
                    {
                        languageResourceDictionaryPath = "/Nokia.Media.MusicClient;component/Theme/ThemeOverrides/RightToLeft.xaml";
                        break;
                    }
                default:
                    {
                        return;
                    }
            }
            // The dictionary added last takes precedence for keys that the earlier merged
            // dictionaries also define.
            Application.Current.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(languageResourceDictionaryPath, UriKind.Relative) });
        }
    }
}
