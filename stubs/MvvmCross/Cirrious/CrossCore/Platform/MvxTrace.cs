// Stand-in for Cirrious.CrossCore.Platform.MvxTrace (MvvmCross): framework tracing, written to the registered
// IMvxTrace, or to System.Diagnostics.Debug where none is registered.
using System;
using System.Globalization;

namespace Cirrious.CrossCore.Platform
{
    public static class MvxTrace
    {
        public const string Tag = "mvx";

        public static void Trace(string message, params object[] args)
        {
            Write(MvxTraceLevel.Diagnostic, message, args);
        }

        public static void Warning(string message, params object[] args)
        {
            Write(MvxTraceLevel.Warning, message, args);
        }

        public static void Error(string message, params object[] args)
        {
            Write(MvxTraceLevel.Error, message, args);
        }

        private static void Write(MvxTraceLevel level, string message, object[] args)
        {
            IMvxTrace trace;
            if (Mvx.TryResolve(out trace) && trace != null)
            {
                trace.Trace(level, Tag, message, args);
                return;
            }

            string text = args == null || args.Length == 0 ? message : string.Format(CultureInfo.InvariantCulture, message, args);
            System.Diagnostics.Debug.WriteLine(level + ": " + text);
        }
    }
}
