namespace Nokia.Music.Private.Types.Relationships
{
    /// <summary>
    /// How the user relates to a genre.
    /// </summary>
    public enum GenreRelationshipType
    {
        None,
        Favourite,
        Ban,
    }
}
