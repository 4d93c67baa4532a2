namespace Nokia.Music.Types
{
    /// <summary>
    /// Defines seed identifier types.
    /// </summary>
    public enum SeedType
    {
        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Artist name.
        /// </summary>
        ArtistName = 0,
        
        /// <summary>
        /// Artist identifier.
        /// </summary>
        ArtistId = 1,
        
        /// <summary>
        /// User identifier.
        /// </summary>
        UserId = 2,
        
        /// <summary>
        /// Mix identifier.
        /// </summary>
        MixId = 3,

        /// <summary>
        /// File identifier.
        /// </summary>
        FileId = 4,
        // Members the callers name that this enum lacked, added after the existing ones.
        PlayMe = 5,
        Playme = PlayMe,
        User = 6,
        Artist = 7,
        ArtistGarvaTo = 8,
        DynamicStream = 9,
        Mix = 10,
        PersonalisedMix = 11
    }
}
