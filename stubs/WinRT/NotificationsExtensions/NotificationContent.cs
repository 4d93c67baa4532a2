// Stand-in for NotificationsExtensions (the notification content library): the shared part of every
// template's content, building the documented tile/toast XML from the fields the app fills.
using System.Collections.Generic;
using System.Security;
using System.Text;
using Windows.Data.Xml.Dom;

namespace NotificationsExtensions
{
    public abstract class NotificationContent
    {
        private readonly string template;
        private readonly List<NotificationContentText> texts = new List<NotificationContentText>();
        private readonly List<NotificationContentImage> images = new List<NotificationContentImage>();

        internal NotificationContent(string template)
        {
            this.template = template;
        }

        internal NotificationContentText Text()
        {
            var text = new NotificationContentText();
            this.texts.Add(text);
            return text;
        }

        internal NotificationContentImage Image()
        {
            var image = new NotificationContentImage();
            this.images.Add(image);
            return image;
        }

        /// <summary>The template's binding element: its images then its texts, numbered in order.</summary>
        internal string BindingXml()
        {
            var xml = new StringBuilder("<binding template=\"" + this.template + "\">");
            for (int i = 0; i < this.images.Count; i++)
            {
                xml.Append("<image id=\"" + (i + 1) + "\" src=\"" + Escape(this.images[i].Src) + "\" alt=\"" + Escape(this.images[i].Alt) + "\"/>");
            }

            for (int i = 0; i < this.texts.Count; i++)
            {
                xml.Append("<text id=\"" + (i + 1) + "\">" + Escape(this.texts[i].Text) + "</text>");
            }

            return xml.Append("</binding>").ToString();
        }

        internal static XmlDocument Document(string xml)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            return document;
        }

        internal static string Escape(string value)
        {
            return SecurityElement.Escape(value ?? string.Empty);
        }
    }
}
