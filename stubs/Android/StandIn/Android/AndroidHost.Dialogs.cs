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

        /// <summary>The open dialogs that are on screen: those of the top activity (a dialog belongs to the activity it was made with).</summary>
        public IReadOnlyList<Dialog> OpenDialogs
        {
            get
            {
                var top = TopActivity;
                return _dialogs.Where(d => !(OwnerOf(d) is Activity owner) || owner == top).ToList();
            }
        }

        private static Activity OwnerOf(Dialog dialog)
        {
            var context = dialog.Context;
            while (context is global::Android.Content.ContextWrapper wrapper && !(context is Activity))
            {
                context = wrapper.BaseContext;
            }

            return context as Activity;
        }

        /// <summary>A destroyed activity's dialogs go with its window.</summary>
        internal void DropDialogsOf(Activity activity)
        {
            _dialogs.RemoveAll(d => OwnerOf(d) == activity);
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
