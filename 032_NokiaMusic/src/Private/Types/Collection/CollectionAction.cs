namespace Nokia.Music.Private.Types.Collection
{
    /// <summary>
    /// Whether a collection change adds items to or removes them from the user's collection.
    /// </summary>
    public enum CollectionAction
    {
        Add,
        Remove,
    }
}
