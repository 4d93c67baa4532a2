// Stand-in for Windows.UI.Notifications.ToastNotification (Windows Runtime).
using System;
using Windows.Data.Xml.Dom;

namespace Windows.UI.Notifications
{
    public sealed class ToastNotification
    {
        public ToastNotification(XmlDocument content)
        {
            if (content == null)
            {
                throw new ArgumentNullException("content");
            }

            this.Content = content;
        }

        public XmlDocument Content { get; private set; }

        /// <summary>The toast's texts, joined with " | " (what the user would read).</summary>
        internal string Text
        {
            get
            {
                var texts = new global::System.Collections.Generic.List<string>();
                foreach (var node in this.Content.GetElementsByTagName("text"))
                {
                    texts.Add(node.InnerText);
                }

                return string.Join(" | ", texts);
            }
        }
    }
}
