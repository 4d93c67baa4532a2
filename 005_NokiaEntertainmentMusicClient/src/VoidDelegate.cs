namespace Nokia.Entertainment.Music.Client
{
    /// <summary>
    /// A parameterless notification (e.g. an offline station was added or removed).
    /// </summary>
    public delegate void VoidDelegate();
}
