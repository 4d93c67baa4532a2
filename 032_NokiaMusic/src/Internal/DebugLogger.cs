using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace Nokia.Music.Internal
{
    /// <summary>
    /// Debug output of the music client. Instance is process-wide; settings that carry a logger
    /// replace it with one that passes the output on.
    /// </summary>
    public class DebugLogger
    {
        private static DebugLogger _instance = new DebugLogger();

        public static DebugLogger Instance
        {
            get { return _instance; }
            set { _instance = value ?? new DebugLogger(); }
        }

        public virtual void WriteLog(string message, params object[] args)
        {
            Debug.WriteLine(Format(message, args));
        }

        public virtual void WriteException(Exception ex, params KeyValuePair<string, string>[] otherInfoItems)
        {
            var info = otherInfoItems == null ? string.Empty : string.Join(", ", otherInfoItems.Select(i => i.Key + "=" + i.Value));
            Debug.WriteLine("{0} {1}", ex, info);
        }

        /// <summary>
        /// Detail that is only of use while following one request.
        /// </summary>
        public virtual void WriteVerboseInfo(string message, params object[] args)
        {
            this.WriteLog(message, args);
        }

        protected static string Format(string message, object[] args)
        {
            return args == null || args.Length == 0 ? message : string.Format(CultureInfo.InvariantCulture, message, args);
        }
    }
}
