namespace Nokia.Service.Media.Types.Radio
{
    /// <summary>
    /// Extension methods for <see cref="MusicSourceType"/>.
    /// </summary>
    public static class MusicSourceTypeExtensions
    {
        /// <summary>
        /// Determines whether the source type is built dynamically.
        /// </summary>
        /// <param name="type">The source type.</param>
        /// <returns><c>true</c> for play me and artist sources; otherwise, <c>false</c>.</returns>
        public static bool IsDynamicType(this MusicSourceType type)
        {
            // Dynamic types are a subset of radio types: every true result here is also true in
            // IsRadioType.
            return type == MusicSourceType.PlayMe || type == MusicSourceType.Artist;
        }

        /// <summary>
        /// Determines whether the source type is a radio.
        /// </summary>
        /// <param name="type">The source type.</param>
        /// <returns><c>true</c> if the source type is a radio; otherwise, <c>false</c>.</returns>
        public static bool IsRadioType(this MusicSourceType type)
        {
            // Types not listed return false, so a new radio kind must be added here.
            switch (type)
            {
                case MusicSourceType.Discovery:
                case MusicSourceType.Artist:
                case MusicSourceType.Preview:
                case MusicSourceType.PlayMe:
                    return true;
                default:
                    return false;
            }
        }
    }
}
