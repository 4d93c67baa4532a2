// Stand-in for Microsoft.Phone.Notification.ChannelErrorType (push notification channel errors).
namespace Microsoft.Phone.Notification
{
    public enum ChannelErrorType
    {
        ChannelOpenFailed,
        PayloadFormatError,
        MessageBadContent,
        NotificationRateTooHigh,
        PowerLevelChanged,
        Unknown
    }
}
