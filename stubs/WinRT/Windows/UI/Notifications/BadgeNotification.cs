// Stand-in for Windows.UI.Notifications.BadgeNotification (Windows Runtime).
using System;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
    public sealed class BadgeNotification
    {
        public BadgeNotification(XmlDocument content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            this.Content = content;
        }

        public XmlDocument Content { get; private set; }
    }
}
