// Stand-in for MvvmCross's Android debug trace (written to standard error).
using System;
using Cirrious.CrossCore.Platform;

namespace Cirrious.MvvmCross.Droid.Platform
{
    public class MvxDebugTrace : IMvxTrace
    {
        public void Trace(MvxTraceLevel level, string tag, Func<string> message)
        {
            if (level == MvxTraceLevel.Diagnostic) return;
            Console.Error.WriteLine("[mvx " + tag + "] " + message());
        }

        public void Trace(MvxTraceLevel level, string tag, string message)
        {
            if (level == MvxTraceLevel.Diagnostic) return;
            Console.Error.WriteLine("[mvx " + tag + "] " + message);
        }

        public void Trace(MvxTraceLevel level, string tag, string message, params object[] args)
        {
            Trace(level, tag, args == null || args.Length == 0 ? message : string.Format(message, args));
        }
    }
}
