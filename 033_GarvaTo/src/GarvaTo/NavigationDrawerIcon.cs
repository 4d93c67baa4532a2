namespace GarvaTo
{
    /// <summary>
    /// Enum for types of drawer icon for reuse in list view on Windows 8.
    /// </summary>
    public enum NavigationDrawerIcon
    {
        /// <summary>
        /// None is the first member, so it is the default value 0 and means no icon.
        /// </summary>
        None,
        Home,
        Genres,
        Themes,
        Create,
        Playlists,
        Offline,
        // Members the callers name that this enum lacked, added after the existing ones.
        GoOffline = 7,
        MyLibrary = 8,
        MyPlaylists = 9,
        Search = 10,
        Settings = 11
    }
}
