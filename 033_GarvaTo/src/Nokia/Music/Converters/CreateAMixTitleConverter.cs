namespace Nokia.Music.Converters
{
    using System;
    using System.Globalization;
    using Cirrious.CrossCore.Converters;
    using Nokia.Music.Features.Types.Radio;
    using Translation = Nokia.Music.Strings.Translation;

    /// <summary>
    /// Converter used to convert the view state of the pane to a text,
    /// whether it is the artist mix title or the garvato title
    /// </summary>
    public class CreateAMixTitleConverter : IMvxValueConverter
    {
        /// <summary>
        /// Converts view state of the pane to text
        /// </summary>
        /// <param name="value">
        /// current view state of the pane
        /// </param>
        /// <param name="targetType">
        /// the target to be converted to string
        /// </param>
        /// <param name="parameter">
        /// the parameter to be converted
        /// </param>
        /// <param name="culture">
        /// the specified culture
        /// </param>
        /// <returns>
        /// the text for the corresponding view state of the pane
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cast throws if value is null or not a CreateRadioViewState, so this converter
            // must only be bound to that enum.
            if ((CreateRadioViewState)value == CreateRadioViewState.SearchResults)
            {
                // Only the search results state gets the artist mix title; every other state,
                // including SearchNoResults, gets the main title.
                return Translation.C_ArtistMixViewTitle.ToUpperInvariant();
            }
            
            return Translation.WP_GarvaToMainTitle.ToUpperInvariant();
        }

        /// <summary>
        /// Converts back not supported
        /// </summary>
        /// <param name="value">
        /// the value from view
        /// </param>
        /// <param name="targetType">
        /// the target to be converted to string
        /// </param>
        /// <param name="parameter">
        /// the parameter to be converted
        /// </param>
        /// <param name="culture">
        /// the specified culture
        /// </param>
        /// <returns>
        /// the value not supported
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one way; binding this converter two way throws.
            throw new NotImplementedException();
        }
    }
}
