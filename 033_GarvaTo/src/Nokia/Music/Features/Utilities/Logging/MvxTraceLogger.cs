/*
 * Adapts MvvmCross tracing to the app's Logger. Both string overloads call one private method,
 * which forwards Error and Warning messages and drops Diagnostic and any other level.
 */
using System;
using System.Diagnostics;
using Cirrious.CrossCore.Platform;

namespace Nokia.Music.Features.Utilities.Logging
{
    public class MvxTraceLogger : IMvxTrace
    {
        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            this.TraceCore(level, tag, message, args);
        }

        public void Trace(MvxTraceLevel level, string tag, string message)
        {
            this.TraceCore(level, tag, message);
        }

        public void Trace(MvxTraceLevel level, string tag, Func<string> message)
        {
        }

        /// <summary>
        /// Conditional removes every call to this method when DEBUG is undefined at the call site,
        /// so release builds log nothing through this class.
        /// </summary>
        [Conditional("DEBUG")]
        private void TraceCore(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            switch (level)
            {
                case MvxTraceLevel.Diagnostic:
                    break;
                case MvxTraceLevel.Error:
                    Logger.Error(tag, message, args);
                    break;
                case MvxTraceLevel.Warning:
                    Logger.Warning(tag, message, args);
                    break;
            }
        }
    }
}
