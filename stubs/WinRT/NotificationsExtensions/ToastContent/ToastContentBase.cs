// Stand-in for NotificationsExtensions' shared toast content (launch arguments, audio, the toast XML).
using Windows.UI.Notifications;

namespace NotificationsExtensions.ToastContent
{
    public abstract class ToastContentBase : NotificationContent, IToastNotificationContent
    {
        internal ToastContentBase(string template)
            : base(template)
        {
        }

        public ToastAudio Audio { get; } = new ToastAudio();

        public string Launch { get; set; }

        public ToastNotification CreateNotification()
        {
            string xml = "<toast" + (string.IsNullOrEmpty(Launch) ? string.Empty : " launch=\"" + Escape(Launch) + "\"") + "><visual>" + BindingXml() + "</visual>"
                + (Audio.Content == ToastAudioContent.Silent ? "<audio silent=\"true\"/>" : string.Empty) + "</toast>";
            return new ToastNotification(Document(xml));
        }
    }
}
