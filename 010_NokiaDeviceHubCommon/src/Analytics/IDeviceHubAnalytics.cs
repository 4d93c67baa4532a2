/*
 * Contracts for analytics: one records screen visits and named user, domain and error events with
 * string key/value data, and starts sending; the other receives app start, activation,
 * deactivation and closing, with a language code.
 */
using System.Collections.Generic;

namespace Nokia.DeviceHub.Common.Analytics
{
    public interface IDeviceHubAnalytics
    {
        void EnterScreen(string screenName);
        void LogUserActivity(string eventName, Dictionary<string, string> eventToLogDictionary);
        void LogDomainActivity(string eventName, Dictionary<string, string> eventToLogDictionary);
        void LogError(string eventName, Dictionary<string, string> eventToLogDictionary);

        void BeginSending();
    }

    public interface IDeviceHubAnalyticsConfigure
    {
        void Initialize(string languageCode);

        void HandleAppActivated(string languageCode);

        void HandleAppDeactivated();

        void HandleAppClosing();
    }
}
