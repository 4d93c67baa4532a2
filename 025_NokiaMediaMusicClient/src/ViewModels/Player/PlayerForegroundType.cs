/*
 * Three player foreground kinds; HighQuality comes first and so is the default.
 */
namespace Nokia.Media.MusicClient.ViewModels.Player
{
    public enum PlayerForegroundType { HighQuality, Offline, Standard }
}
