/*
 * Static front that forwards each message to CurrentLogger. While no logger is assigned, calls are
 * silently dropped. Analytics messages have no forwarding method here.
 */
namespace Nokia.DeviceHub.Common
{
    public static class Logger
    {
      public static ILogger CurrentLogger { get; set; }

      public static void Info(string msg)
      {
        if (CurrentLogger != null)
          CurrentLogger.Info(msg);
      }

      public static void Warning(string msg)
      {
        if (CurrentLogger != null)
          CurrentLogger.Warning(msg);
      }

      public static void Debug(string msg)
      {
        if (CurrentLogger != null)
          CurrentLogger.Debug(msg);
      }

      public static void Error(string msg)
      {
        if (CurrentLogger != null)
          CurrentLogger.Error(msg);
      }

    }
}
