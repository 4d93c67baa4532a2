namespace Nokia.Service.Media.Types
{
    /// <summary>
    /// How much of an item is filled in when it is built from a service answer.
    /// </summary>
    public enum DataFillLevel
    {
        /// <summary>Only the summary fields (id, name, artwork, counts).</summary>
        Minimal = 0,

        /// <summary>Everything the answer holds, e.g. a station's tracks.</summary>
        Full = 1,
    }
}
