/*
 * Argument-less callback used to signal that the user changed or was reset.
 */
namespace Nokia.Media.MusicClient.Models.Account
{
    public delegate void UserChangedDelegate();
}
