/*
 * Plain record of one user event on a notification. It holds the action, its target, the Mix,
 * JobRef and RunRef strings, and a Timestamp. A parameterless constructor leaves every property at
 * its default, while the full constructor sets each one, and all properties stay settable
 * afterwards.
 */
using System;
using Nokia.Music.Types;
using Newtonsoft.Json.Linq;

namespace GarvaTo.Features
{
    public class NotificationUserHistory : INotificationUserHistory
    {
        #region Property Definitions

        public UserEventAction Action { get; set; }
        public UserEventTarget Target { get; set; }
        public string Mix { get; set; }
        public string JobRef { get; set; }
        public string RunRef { get; set; }
        public DateTime Timestamp { get; set; }

        #endregion

        #region ctor

        public NotificationUserHistory()
        {
            
        }

        public NotificationUserHistory(UserEventAction action, UserEventTarget target, string mix, string jobRef, string runRef, DateTime timestamp)
        {
            Action = action;
            Target = target;
            Mix = mix;
            JobRef = jobRef;
            RunRef = runRef;
            Timestamp = timestamp;
        }

        #endregion
    }
}
