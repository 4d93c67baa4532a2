using System;
using System.Globalization;
using Cirrious.CrossCore.Converters;
using GarvaTo.Features.Player;

namespace GarvaTo.Converters
{
    /// <summary>
    /// Gives a countdown from your current position in an advert to the end. The player
    /// details are passed in as the parameter.
    /// 
    /// For example if current play position was at 4s, and the advert is 15s, converting
    /// this will yield 11.
    /// </summary>
    public class AdCountdownConverter : IMvxValueConverter
    {
        /// <summary>
        /// Converts a timespan value to a descending second count, if there is an ad, and the player is playing or paused.
        /// </summary>
        /// <param name="value">A TimeSpan value.</param>
        /// <param name="targetType">Not used.</param>
        /// <param name="parameter">The PlayerDetailsModel instance.</param>
        /// <param name="culture">Not used.</param>
        /// <returns>If there is a Playlist item, of type advert, in position 0, the playing time will be presented in form of seconds left to play. If no ad, default is returned.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Both checks must pass or the call throws. The countdown itself comes only from the
            // parameter's Duration and PlayPosition.
            if (!(value is TimeSpan) || !(parameter is IPlayerDetails))
            {
                throw new InvalidOperationException("Invalid value passed to converter");
            }

            var details = (IPlayerDetails)parameter;
            if (details.Advert != null)
            {
                var diff = details.Duration - details.PlayPosition;
                // The cast truncates toward zero. For example, 15s minus 4.7s is 10.3s, which
                // shows 10, and an overrun of 0.5s truncates to 0 and still shows.
                int diffInSeconds = (int) diff.TotalSeconds;

                // The count appears only while playing or paused and while the result is zero or
                // more. Otherwise it falls through to empty text.
                if (diffInSeconds >= 0 && (details.PlayerState == PlayerState.Playing || details.PlayerState == PlayerState.Paused))
                {
                    return diffInSeconds;
                }
            }

            // An empty string, not a number, is returned, so the bound target receives both int
            // and string values.
            return string.Empty;
        }

        /// <summary>
        /// Conversion not supported.
        /// </summary>
        /// <param name="value">Ignored.</param>
        /// <param name="targetType">Ignored.</param>
        /// <param name="parameter">Ignored.</param>
        /// <param name="culture">Ignored.</param>
        /// <returns>Nothing, will throw an exception if called.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
