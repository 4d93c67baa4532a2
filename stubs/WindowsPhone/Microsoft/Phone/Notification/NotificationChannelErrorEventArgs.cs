// Stand-in for Microsoft.Phone.Notification.NotificationChannelErrorEventArgs.
using System;

namespace Microsoft.Phone.Notification
{
    public class NotificationChannelErrorEventArgs : EventArgs
    {
        public NotificationChannelErrorEventArgs(ChannelErrorType errorType, string message, int errorCode)
        {
            ErrorType = errorType;
            Message = message;
            ErrorCode = errorCode;
        }

        public ChannelErrorType ErrorType { get; private set; }

        public string Message { get; private set; }

        public int ErrorCode { get; private set; }

        public int ErrorAdditionalData { get; private set; }
    }
}
