namespace Nokia.Media.MusicClient.ViewModels.Player
{
    /// <summary>
    /// Order is assumed to follow the pivot item order on the player page.
    /// </summary>
    public enum PlayerPivotItem { NowPlayingPivotItem, QueuePivotItem, AboutPivotItem }
}
