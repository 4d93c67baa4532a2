namespace Nokia.Entertainment.Music.Client
{
    /// <summary>
    /// Something shown by its name (a search result, a station, a group of results).
    /// </summary>
    internal interface INamed
    {
        string Name { get; }
    }
}
