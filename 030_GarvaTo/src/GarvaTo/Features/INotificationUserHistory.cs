/*
 * A user history entry with an action, a target, mix, job and run references, and a timestamp.
 */
using System;
using Nokia.Music.Types;

namespace GarvaTo.Features
{
    public interface INotificationUserHistory
    {
        UserEventAction Action { get; }
        UserEventTarget Target { get; }
        string Mix { get; }
        string JobRef { get; }
        string RunRef { get; }
        DateTime Timestamp { get; }
    }
}
