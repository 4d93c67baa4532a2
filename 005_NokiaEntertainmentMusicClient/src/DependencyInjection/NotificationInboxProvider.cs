/*
 * Creates a new NotificationInbox on each call, wired to the kernel's music client, account and
 * dispatcher.
 */
using Nokia.Music.Features.Notifications;

namespace Nokia.Entertainment.Music.Client.DependencyInjection
{
    internal sealed class NotificationInboxProvider
    {
        public NotificationInbox Create()
        {
            return new NotificationInbox(Kernel_MusicClient.Get(), Kernel_Account.Get(), Kernel_Dispatcher.Get());
        }
    }
}
