/*
 * Folds a session-stop event named deactivatedSession at the front of a source container into a
 * matching appDeactivated activity event at the end of a sink container. The sink's last event
 * then becomes the session end, and the source loses its first event; every other event stays
 * untouched.
 */
using System;

namespace Nokia.InAppAnalytics.Internal.BusinessLogic.Rules
{
  #region AppDeactivationRules

  static class AppDeactivationRules
  {
    #region CoalesceAppDeactivationsIntoEndOfSessionEvent

    /// <summary>
    /// Coalesce appDeactivation event into the end of session event of the merge sink. The effect is a single atomic session end event.
    /// </summary>
    public static void CoalesceAppDeactivationsIntoEndOfSessionEvent(JSONAnalytics sourceData, JSONAnalytics mergeSink)
    {
      // A container is never merged into itself.
      if (!Object.ReferenceEquals(mergeSink, sourceData) && !Object.ReferenceEquals(mergeSink, sourceData))
      {
        if (mergeSink.Envelope.Events != null && mergeSink.Envelope.Events.Count > 0)
        {
          if (sourceData.Envelope.Events != null && sourceData.Envelope.Events.Count > 0)
          {
            int eventCount = mergeSink.Envelope.Events.Count;
            // Only the oldest source event and the newest sink event are compared; for example, a
            // sink holding 3 events uses index 2.
            JSONAnalyticsEvent UIServEvent = sourceData.Envelope.Events[0];
            JSONAnalyticsEvent sinkEvent = mergeSink.Envelope.Events[eventCount - 1];

            if (sinkEvent.EventType == (int)Enums.InternalEventType.ActivityEvent
                && UIServEvent.EventType == (int)Enums.InternalEventType.SessionStopEvent
                && string.Equals(UIServEvent.SessionId, sinkEvent.SessionId)
                && String.Equals(UIServEvent.EventName, "deactivatedSession")
                && String.Equals(UIServEvent.ScreenName, "deactivatedSession")
                && String.Equals(sinkEvent.EventName, "appDeactivated"))
            {
              sinkEvent.EventType = (int)Enums.InternalEventType.SessionStopEvent;

              // The duration is copied only when the stop event has one; the sink event is retyped
              // either way.
              if (UIServEvent.CustomParameters.ContainsKey("aac.session.duration"))
              {
                object value = UIServEvent.CustomParameters["aac.session.duration"];
                sinkEvent.CustomParameters.Add("aac.session.duration", value);
              }

              // Afterwards the stop is carried only by the retyped sink event.
              sourceData.Envelope.Events.RemoveAt(0);
            }
          }
        }
      }
    }

    #endregion
  }

  #endregion
}
