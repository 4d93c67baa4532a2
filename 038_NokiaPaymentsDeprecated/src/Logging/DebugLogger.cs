namespace Nokia.Utilities.Logging
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Logger that writes each entry at or above its level to the debug output (used while a
    /// debugger is attached). Keeps no lines, so it has no content to return.
    /// </summary>
    public class DebugLogger : ILogger
    {
        private readonly LogLevel level;

        public DebugLogger(LogLevel level)
        {
            this.level = level;
        }

        public void Close()
        {
        }

        public void Debug(object caller, string message, params object[] args)
        {
            this.Write(LogLevel.Debug, caller, message, args);
        }

        public void Error(object caller, string message, params object[] args)
        {
            this.Write(LogLevel.Error, caller, message, args);
        }

        public string GetContent(int maxLines)
        {
            return null;
        }

        public string GetContent()
        {
            return null;
        }

        public void Info(object caller, string message, params object[] args)
        {
            this.Write(LogLevel.Info, caller, message, args);
        }

        public void Warning(object caller, string message, params object[] args)
        {
            this.Write(LogLevel.Warning, caller, message, args);
        }

        private void Write(LogLevel entryLevel, object caller, string message, object[] args)
        {
            if (entryLevel > this.level)
            {
                return;
            }

            var text = args == null || args.Length == 0 ? message : string.Format(CultureInfo.InvariantCulture, message, args);
            var callerName = caller == null ? string.Empty : (caller as string ?? caller.GetType().Name);
            System.Diagnostics.Debug.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:HH:mm:ss.fff} {1} {2}: {3}", DateTime.Now, entryLevel, callerName, text));
        }
    }
}
