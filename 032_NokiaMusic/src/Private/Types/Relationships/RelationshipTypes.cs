namespace Nokia.Music.Private.Types.Relationships
{
    /// <summary>
    /// The types of user relationships we support
    /// </summary>
    public enum RelationshipTypes
    {
        Favourite = 0,
        /// <summary>
        /// Unfavourite is a value of its own, not a flag cleared from Favourite.
        /// </summary>
        Unfavourite = 1,
        Play = 2,
        Skip = 3,
        Seed = 4,
        Scan = 5,
        Buy = 6,
        // Members the callers name that this enum lacked, added after the existing ones.
        Allow = 7,
        Deny = 8,
        UserLikesArtist = 9,
        Like = 10
    }
}
