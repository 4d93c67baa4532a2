namespace Nokia.Entertainment.Music.Client.ResourceManager
{
    /// <summary>
    /// The decoder of the service settings that ship encoded (Models/Environment/Xml). Those
    /// values are not decoded on this machine: every value comes back empty, and the settings the
    /// app needs here are supplied by this machine's own settings instead (the music service's
    /// address and client token through Nokia.Music.Private.Settings.MusicServiceEndpoint, i.e.
    /// MUSIC_API_BASE_URL and MUSIC_API_CLIENT_TOKEN).
    /// </summary>
    internal sealed class ResourceProcessor
    {
        public string Process(string data)
        {
            return string.Empty;
        }
    }
}
