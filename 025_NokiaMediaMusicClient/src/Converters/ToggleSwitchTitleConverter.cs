namespace Nokia.Media.MusicClient.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows.Data;
    using Nokia.Media.MusicClient.Translations;

    /// <summary>
    /// ToggleSwitch title converter to convert the checked state
    /// of the control into its on/off title.
    /// </summary>
    public class ToggleSwitchTitleConverter : IValueConverter
    {
        /// <summary>
        /// In these languages the title keeps its casing even when lowercase is requested.
        /// </summary>
        private static readonly List<string> NeverLowerCaseCultures = new List<string> { @"de", @"tr", @"az" };

        /// <summary>
        /// Converts the checked state into the ToggleSwitch's title.
        /// </summary>
        /// <param name="value">bool.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Title.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null is accepted and treated as unchecked; any non-bool value throws.
            if (!(value is bool?) && value != null)
            {
                throw new ArgumentException(@"value");
            }

            string title;

            var isChecked = (bool?)value;

            // Null, the indeterminate state, shows the off title.
            if (isChecked == null || !(bool)isChecked)
            {
                title = Resource.SettingsUseLocationOff;
            }
            else
            {
                title = Resource.SettingsUseLocationOn;
            }

            // Only the exact parameter string "lowercase" changes casing; any other or null
            // parameter returns the title as is.
            if ((string)parameter == @"lowercase")
            {
                // Checks the UI culture of the thread rather than the culture argument passed by
                // the binding.
                if (!NeverLowerCaseCultures.Contains(CultureInfo.CurrentUICulture.TwoLetterISOLanguageName))
                {
                    // ToLower uses the current culture's casing rules.
                    return title.ToLower();
                }

                return title;
            }

            return title;
        }

        /// <summary>
        /// ConvertBack not used.
        /// </summary>
        /// <param name="value">Not used.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Always 'null'.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
