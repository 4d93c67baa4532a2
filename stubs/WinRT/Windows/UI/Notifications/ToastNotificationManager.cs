// Stand-in for Windows.UI.Notifications.ToastNotificationManager (Windows Runtime): the toast
// templates are the documented toast XML layouts.
using System.Collections.Generic;
using System.Text;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
    public static class ToastNotificationManager
    {
        private static readonly List<string> history = new List<string>();

        /// <summary>Texts of the toasts shown so far, oldest first (for the host's display).</summary>
        public static IReadOnlyList<string> History
        {
            get { lock (history) { return history.ToArray(); } }
        }

        public static ToastNotifier CreateToastNotifier()
        {
            return new ToastNotifier();
        }

        public static XmlDocument GetTemplateContent(ToastTemplateType type)
        {
            string name = type.ToString();
            bool image = name.StartsWith("ToastImageAndText");
            int texts;
            switch (name.Substring(name.Length - 2))
            {
                case "01":
                    texts = 1;
                    break;
                case "02":
                case "04":
                    texts = name.EndsWith("04") ? 3 : 2;
                    break;
                default:
                    texts = 2;
                    break;
            }

            var xml = new StringBuilder("<toast><visual><binding template=\"" + name + "\">");
            if (image)
            {
                xml.Append("<image id=\"1\" src=\"\"/>");
            }

            for (int i = 1; i <= texts; i++)
            {
                xml.Append("<text id=\"" + i + "\"></text>");
            }

            xml.Append("</binding></visual></toast>");
            var document = new XmlDocument();
            document.LoadXml(xml.ToString());
            return document;
        }

        internal static void Record(ToastNotification notification)
        {
            lock (history)
            {
                history.Add(notification.Text);
            }
        }
    }
}
