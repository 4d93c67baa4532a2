/*
 * Replaces every public lifecycle and logging member of the base analytics class with a trace
 * through Tracer.Trace, so none of them reaches the base proxy or NAC handle. The base constructor
 * still runs with a fixed version and key. Initialize and HandleAppActivated are overridden, so
 * the base code that creates the proxy is never reached. Each line is prefixed with the screen
 * name this class keeps in its own field.
 */
namespace Nokia.DeviceHub.Common.Analytics
{
    using System.Collections.Generic;
    using Nokia.Analytics;

    /// <summary>
    /// print analytics to Visual Studio output window
    /// </summary>
    public class DeviceHubAnalyticsDemo : DeviceHubAnalytics
    {
        private ILogger logger;
        private string screen;

        public DeviceHubAnalyticsDemo(ILogger inLogger) : base("1.0.0.0", "DemoKey")
        {
            this.StartParams = new AnalyticsCustomParameters();
            this.StartParams.Add("Demo", true);
            // Starts on the same name the base constructor gives ScreenName, so traces before any
            // EnterScreen read "Init".
            this.screen = "Init";
            this.logger = inLogger;
        }

        public override void Initialize(string languageCode)
        {
            this.Log("Initialize " + languageCode);
        }

        public override void BeginSending()
        {
            this.Log("BeginSending");
        }

        public override void HandleAppClosing()
        {
            this.Log("HandleAppClosing");
        }

        public override void HandleAppActivated(string languageCode)
        {
            this.Log("HandleAppActivated " + languageCode);
        }

        public override void HandleAppDeactivated()
        {
            this.Log("HandleAppDeactivated");
        }

        public override void LogUserActivity(string eventName, Dictionary<string, string> eventToLogDictionary)
        {
            // Traced under the label LogGenericEvent, not under the method name.
            this.LogEvent("LogGenericEvent ", eventName, eventToLogDictionary);
        }

        public override void LogDomainActivity(string eventName, Dictionary<string, string> eventToLogDictionary)
        {
            this.LogEvent("LogDomainActivity ", eventName, eventToLogDictionary);
        }

        public override void LogError(string eventName, Dictionary<string, string> eventToLogDictionary)
        {
            this.LogEvent("LogError ", eventName, eventToLogDictionary);
        }

        public override void EnterScreen(string screenName)
        {
            // Only this field changes: the base EnterScreen is not called, so the base ScreenName
            // keeps its initial value.
            this.screen = screenName;
            this.Log("EnterScreen");
        }

        /// <summary>
        /// The eventName argument holds the real event name, and the label argument is only a prefix
        /// label.
        /// </summary>
        private void LogEvent(string label, string eventName, Dictionary<string, string> eventToLogDictionary)
        {
            string eventStr = string.Empty;

            if (eventToLogDictionary != null)
            {
                // Each pair becomes key:value followed by a pipe, in the dictionary's enumeration
                // order; for {a:1, b:2} the tail is "a:1|b:2|". A null dictionary leaves it empty.
                foreach (string key in eventToLogDictionary.Keys)
                {
                    eventStr += key + ":" + eventToLogDictionary[key] + "|";
                }
            }
            // The label already ends in a space, so on screen Init with event Crash the line reads
            // "[NAC DEMO]Init LogError  Crash a:1|", with two spaces before the event name.
            this.Log(label + " " + eventName + " " + eventStr);
        }

        private void Log(string str)
        {
            Tracer.Trace("[NAC DEMO]" + this.screen + " " + str);
        }
    }
}
