namespace Nokia.Media.MusicClient.ViewModels.Player
{
    /// <summary>
    /// Order is assumed to follow the pivot item order on the player page.
    /// </summary>
    public enum PlayerPivotItem { NowPlayingPivotItem, QueuePivotItem, AboutPivotItem,

        // Members the callers name that this enum lacked, added after the existing ones (an alias where the caller means an existing member).
        StationInfoPivotItem = AboutPivotItem
    }
}
