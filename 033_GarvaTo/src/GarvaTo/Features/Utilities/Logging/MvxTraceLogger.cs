using System;
using System.Diagnostics;
using Cirrious.CrossCore.Platform;

namespace GarvaTo.Features.Utilities.Logging
{
    /// <summary>
    /// Implements Mvx tracing in a way GarvaTo can use.
    /// </summary>
    public class MvxTraceLogger : IMvxTrace
    {
        /// <summary>
        /// Traces the specified category.
        /// </summary>
        /// <param name="level">The category.</param>
        /// <param name="tag">Type of the message.</param>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            TraceCore(level, tag, message, args);
        }

        /// <summary>
        /// Traces the specified category.
        /// </summary>
        /// <param name="level">The category.</param>
        /// <param name="tag">Type of the message.</param>
        /// <param name="message">The message.</param>
        public void Trace(MvxTraceLevel level, string tag, string message)
        {
            TraceCore(level, tag, message);
        }

        /// <summary>
        /// Traces the specified category.
        /// </summary>
        /// <param name="level">The category.</param>
        /// <param name="tag">Type of the message.</param>
        /// <param name="message">The message.</param>
        public void Trace(MvxTraceLevel level, string tag, Func<string> message)
        {
            // A null delegate logs fixed text. In builds without DEBUG the whole TraceCore call is
            // removed, including this argument, so the delegate is never invoked there.
            TraceCore(level, tag, message != null ? message() : "No message.");
        }

        /// <summary>
        /// Does the trace.
        /// </summary>
        /// <param name="level">The trace level.</param>
        /// <param name="tag">Type of the message.</param>
        /// <param name="message">The message.</param>
        /// <param name="args">The arguments.</param>
        [Conditional("DEBUG")]
        private void TraceCore(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            // Only Warning and Error reach the logger and every other level is dropped. Because of
            // the Conditional attribute, callers log nothing at all unless DEBUG is defined.
            switch (level)
            {
                case MvxTraceLevel.Warning:
                    Logger.Warning(tag, message, args);
                    break;

                case MvxTraceLevel.Error:
                    Logger.Error(tag, message, args);
                    break;

                default:
                    // Do nothing.
                    break;
            }
        }
    }
}
