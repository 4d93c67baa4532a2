// Stand-in for Silverlight's System.Windows.Controls.ValidationErrorEventArgs.
namespace System.Windows.Controls
{
    public class ValidationErrorEventArgs : RoutedEventArgs
    {
        internal ValidationErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        public bool Handled { get; set; }
    }
}
