// Stand-in for Windows.UI.Notifications.TileUpdateManager (Windows Runtime).
namespace Windows.UI.Notifications
{
    public static class TileUpdateManager
    {
        /// <summary>Host hook: the texts the app tile shows now, or null for the default tile.</summary>
        public static string CurrentTile { get; internal set; }

        public static TileUpdater CreateTileUpdaterForApplication()
        {
            return new TileUpdater();
        }
    }
}
