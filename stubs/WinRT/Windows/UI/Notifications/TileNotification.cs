// Stand-in for Windows.UI.Notifications.TileNotification (Windows Runtime).
using System;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
    public sealed class TileNotification
    {
        public TileNotification(XmlDocument content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            this.Content = content;
        }

        public XmlDocument Content { get; private set; }

        public DateTimeOffset? ExpirationTime { get; set; }
    }
}
