namespace Nokia.Music.Private.Types
{
    public enum ClientType
    {
        /// <summary>
        /// NotSet is 0, the default for any unassigned field of this enum.
        /// </summary>
        NotSet = 0, MusicScanner = 1, WindowsPhone8 = 2, Windows8 = 3, Windows8Tablet = 4,
        // Members the callers name that this enum lacked, added after the existing ones.
        Android = 5
    }
}
