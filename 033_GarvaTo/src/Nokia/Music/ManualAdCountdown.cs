namespace Nokia.Music
{
    using System;
    using Nokia.Music.Features.Player;

    /// <summary>
    /// Manual ad countdown timer.
    /// </summary>
    public class ManualAdCountdown
    {
        /// <summary>
        /// Convert a timespan and ad marker indication to countdown text displayed.
        /// </summary>
        /// <param name="playPosition">The current playback position.</param>
        /// <param name="playerDetails">The current playback details.</param>
        /// <returns>The countdown string.</returns>
        public static string Convert(TimeSpan playPosition, IPlayerDetails playerDetails)
        {
            if (playerDetails.Advert != null)
            {
                // Time left in the advert; for example, a 30 s duration at 12.4 s gives 17.6.
                var secondsRemaining = playerDetails.Duration.TotalSeconds - playPosition.TotalSeconds;

                // Past the end of the advert the text is empty rather than negative.
                if (secondsRemaining >= 0)
                {
                    if (playerDetails.PlayerState == PlayerState.Playing || playerDetails.PlayerState == PlayerState.Paused)
                    {
                        // Math.Round uses banker's rounding, so 17.5 shows as 18 but 16.5 shows as
                        // 16.
                        var remainderNumber = Math.Round(secondsRemaining);
                        return remainderNumber.ToString();
                    }
                }
            }

            return string.Empty;
        }
    }
}
