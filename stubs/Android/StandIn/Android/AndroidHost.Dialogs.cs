// Stand-in support: open dialogs (drawn over the top activity), toasts and status-bar notifications.
using System.Collections.Generic;
using System.Linq;
using Android.App;

namespace StandIn.Android
{
    public sealed partial class AndroidHost
    {
        private readonly List<Dialog> _dialogs = new List<Dialog>();
        private readonly Dictionary<string, Notification> _notifications = new Dictionary<string, Notification>();

        public IReadOnlyList<Dialog> OpenDialogs
        {
            get { return _dialogs.ToList(); }
        }

        internal void DialogShown(Dialog dialog)
        {
            if (!_dialogs.Contains(dialog)) _dialogs.Add(dialog);
        }

        internal void DialogDismissed(Dialog dialog)
        {
            _dialogs.Remove(dialog);
        }

        internal void ShowToast(string text)
        {
            Write("[toast] " + text);
        }

        public IReadOnlyDictionary<string, Notification> Notifications
        {
            get { return new Dictionary<string, Notification>(_notifications); }
        }

        internal void Notify(string tag, int id, Notification notification)
        {
            _notifications[(tag ?? "") + "#" + id] = notification;
            Write("[notification " + id + "] " + notification.Describe());
        }

        internal void CancelNotification(string tag, int id)
        {
            if (_notifications.Remove((tag ?? "") + "#" + id)) Write("[notification " + id + " cancelled]");
        }

        internal void CancelAllNotifications()
        {
            _notifications.Clear();
        }
    }
}
