/*
 * Shows a dialog with content, a title and any number of commands, and returns a Task the caller
 * can await.
 */
using System.Threading.Tasks;

namespace Nokia.Entertainment.Music.Client.Models.Notification
{
    internal interface IMessageDialog
    {
        Task ShowAsync(string content, string title, params MessageDialogCommand[] commands);
    }

    /// <summary>
    /// The command kinds a dialog can offer; Close is zero, so it is the default.
    /// </summary>
    public enum MessageDialogCommandType
    {
        Close,
        Ok,
        Cancel,
        NotNow,
        Confirm,
        Settings,
        Subscribe,
        SignOut,
        FindOutMore,
        Clear,
        FreeTrial,
        Yes,
        No,
        FAQ,
        Retry
    }
}
