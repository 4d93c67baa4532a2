namespace Nokia.Entertainment.Music.Client.Models.Application
{
    /// <summary>
    /// Tells a page how it was reached, so it can decide whether to reload its data.
    /// </summary>
    public enum PageLoadMode
    {
        Forward, // Page is being navigated to
        Back, // Page is being navigated back to
        Refresh, // Page is being refreshed
    }
}
