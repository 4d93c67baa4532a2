/*
 * Logging contract: one string-message method per severity, plus analytics.
 */
namespace Nokia.DeviceHub.Common
{
    public interface ILogger
    {
        void Info(string msg);
        void Warning(string msg);
        void Debug(string msg);

        void Error(string msg);
        void Analytics(string msg);
    }
}
