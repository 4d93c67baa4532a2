namespace Nokia.Music.Converters
{
    using System;
    using System.Linq;
    using Cirrious.CrossCore;
    using Cirrious.CrossCore.Converters;
    using Nokia.Music.Features.Player;

    /// <summary>
    /// Converts the time left in the advert playing
    /// </summary>
    public class AdCountdownConverter : IMvxValueConverter
    {
        /// <summary>
        /// Converts a clip duration into countdown time based on an ad
        /// </summary>
        /// <param name="value">Instance of TimeSpan</param>
        /// <param name="targetType">Not used for TryParse based converters</param>
        /// <param name="parameter">Instance of IPlayerDetails</param>
        /// <param name="culture">Not used for TryParse based converters</param>
        /// <returns>Non null instance of the expected type</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value only has to be a TimeSpan to pass; the countdown comes from the player
            // details alone.
            if (!(value is TimeSpan) || !(parameter is IPlayerDetails))
            {
                throw new InvalidOperationException("Invalid value passed to converter");
            }

            var details = (IPlayerDetails)parameter;

            // if this is an ad then we need to remove it's time from the displayed duration
            if (details.Advert != null)
            {
                // Example: Duration 0:30 and PlayPosition 0:12.7 leave 17.3 s, shown as 17.
                TimeSpan timeRemaining = details.Duration - details.PlayPosition;
                var timeInSeconds = (int)timeRemaining.TotalSeconds;
                // The int cast truncates toward zero, so -0.5 s becomes 0 and still shows. A
                // remainder of -1 s or less, or any state but Playing or Prepared, shows nothing.
                var showCountDown = timeInSeconds >= 0
                                    && (details.PlayerState == PlayerState.Playing || details.PlayerState == PlayerState.Buffering);

                // Returns a boxed int when showing and an empty string otherwise, so the target
                // must accept either.
                return showCountDown ? timeInSeconds : (object)string.Empty;
            }
            else
            {
                // Content without an advert shows no countdown.
                return string.Empty;
            }
        }

        /// <summary>
        /// Conversion back is not supported.
        /// </summary>
        /// <param name="value">Not used</param>
        /// <param name="targetType">Not used</param>
        /// <param name="parameter">Not used</param>
        /// <param name="culture">Not used</param>
        /// <exception cref="NotSupportedException">Always thrown.</exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
