namespace Nokia.Media.AudioAgent.Core.Extensions
{
    public static class RadioErrorExtensions
    {
        /// <summary>
        /// Whether playback may pick up again where it stopped after this error: failures of the player, the
        /// network or the service are passing; an unplayable or unavailable station is not.
        /// </summary>
        public static bool IsRecoverable(this RadioError error)
        {
            switch (error)
            {
                case RadioError.BackgroundAudioError:
                case RadioError.NetworkUnavailable:
                case RadioError.NetworkLimited:
                case RadioError.NetworkFailure:
                case RadioError.DeviceOffline:
                case RadioError.ServiceUnavailable:
                    return true;
                default:
                    return false;
            }
        }
    }
}
