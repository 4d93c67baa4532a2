/*
 * An ILogger whose methods all route to Log, whose body is empty, or are empty themselves, so
 * messages are discarded.
 */
using System.Diagnostics;

namespace Nokia.DeviceHub.Common
{
    public class DebugLogger : ILogger
    {
      public void Info(string msg)
      {
        Log("Info", msg);
      }

      public void Warning(string msg)
      {
        Log("Warning", msg);
      }

      public void Error(string msg)
      {
        Log("Error", msg);
      }

      public void Debug(string msg)
      {
        this.Log("Debug", msg);
      }

      public void Analytics(string msg)
      {
      }

      private void Log(string type, string msg)
      {
          // Logging is disabled by default.
      }
    }
}
