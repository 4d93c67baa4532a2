using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using Nokia.Music.Private.Types.Inbox;

namespace Nokia.Entertainment.Music.Client.Models.Inbox
{
    /// <summary>
    /// The user's inbox as the home hub and the inbox page show it: the unread count and the
    /// messages.
    /// </summary>
    internal interface IInbox : INotifyPropertyChanged
    {
        int UnreadMessageCount { get; }

        bool HasUnreadMessages { get; }

        ObservableCollection<InboxMessage> Messages { get; }

        /// <summary>
        /// Asks the service how many messages are unread.
        /// </summary>
        Task RefreshUnreadMessageCount();

        /// <summary>
        /// Fetches the messages and marks them seen (here and on the service).
        /// </summary>
        Task LoadAsync();

        /// <summary>
        /// Forgets the fetched messages.
        /// </summary>
        void ClearCache();
    }
}
