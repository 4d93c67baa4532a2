namespace Nokia.Media.MusicClient.Models.Environment
{
    // CoverageExclude causes a false picture when calculating product coverage
    [CoverageExclude]
    public static class StoreSettingsDebug
    {
        /// <summary>
        /// Body is empty, so messages are discarded.
        /// </summary>
        public static void WriteLine(string message)
        {
        }
    }
}
