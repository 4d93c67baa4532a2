using GarvaTo.Features.Player;
using System;

namespace GarvaTo {
    public class ManualAdCountdown {
        /// <summary>
        /// The private constructor stops instances being created; callers use the static Convert
        /// only.
        /// </summary>
        private ManualAdCountdown() { }

        /// <summary>
        /// Part of the workaround that stops us using the system converters in .Net4, manually calculates the seconds remaining in an advert
        /// </summary>
        /// <returns/> The number of seconds remaining as a string.
        public static string Convert(TimeSpan playPosition, IPlayerDetails playerDetails)
        {
            if (playerDetails.Advert != null)
            {
                // For example, a 30 s advert at 12.4 s gives 17.6, shown as "18". Math.Round
                // rounds halves to even, so 16.5 shows "16".
                double secondsRemaining = playerDetails.Duration.TotalSeconds - playPosition.TotalSeconds;

                // If the number of seconds appears to be sensible
                if (secondsRemaining >= 0 && 
                    (playerDetails.PlayerState == PlayerState.Paused || playerDetails.PlayerState == PlayerState.Playing))
                {
                    // The timer remains visible when paused to indicate that an ad is playing.
                    return Math.Round(secondsRemaining).ToString();
                }
            }

            // An empty string is returned when there is no advert, when the position is past the
            // duration, or in any state other than paused or playing.
            return string.Empty;
        }
    }
}
