using Android.OS;

namespace GarvaTo.Droid.BackgroundAudio.Helpers
{
    /// <summary>
    /// Settings for the car's media screen, passed in the media session's extras.
    /// </summary>
    public static class CarHelper
    {
        private const string SlotReservationQueue = "com.google.android.gms.car.media.ALWAYS_RESERVE_SPACE_FOR.ACTION_QUEUE";
        private const string SlotReservationSkipToNext = "com.google.android.gms.car.media.ALWAYS_RESERVE_SPACE_FOR.ACTION_SKIP_TO_NEXT";
        private const string SlotReservationSkipToPrevious = "com.google.android.gms.car.media.ALWAYS_RESERVE_SPACE_FOR.ACTION_SKIP_TO_PREVIOUS";

        /// <summary>
        /// Keeps the car screen's places for the queue, next and previous buttons free even while
        /// those actions are not available, so the other buttons do not move.
        /// </summary>
        public static void SetSlotReservationFlags(Bundle extras, bool reservePlaylist, bool reserveSkipToNextSlot, bool reserveSkipToPrevSlot)
        {
            extras.PutBoolean(SlotReservationQueue, reservePlaylist);
            extras.PutBoolean(SlotReservationSkipToNext, reserveSkipToNextSlot);
            extras.PutBoolean(SlotReservationSkipToPrevious, reserveSkipToPrevSlot);
        }
    }
}
