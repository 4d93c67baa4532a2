// Stand-in for Windows.UI.Xaml.UnhandledExceptionEventArgs (Windows Runtime).
using System;

namespace Windows.UI.Xaml
{
    public sealed class UnhandledExceptionEventArgs
    {
        internal UnhandledExceptionEventArgs(Exception exception)
        {
            this.Exception = exception;
            this.Message = exception.Message;
        }

        public Exception Exception { get; private set; }

        public string Message { get; private set; }

        public bool Handled { get; set; }
    }
}
