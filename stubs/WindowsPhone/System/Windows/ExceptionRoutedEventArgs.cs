// Stand-in for Silverlight's System.Windows.ExceptionRoutedEventArgs.
namespace System.Windows
{
    public class ExceptionRoutedEventArgs : RoutedEventArgs
    {
        public ExceptionRoutedEventArgs(Exception errorException)
        {
            ErrorException = errorException;
        }

        public Exception ErrorException { get; }
    }
}
