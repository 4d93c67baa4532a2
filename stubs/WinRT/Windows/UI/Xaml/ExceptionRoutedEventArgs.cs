// Stand-in for Windows.UI.Xaml.ExceptionRoutedEventArgs (Windows Runtime).
using System;

namespace Windows.UI.Xaml
{
    public class ExceptionRoutedEventArgs : RoutedEventArgs
    {
        internal ExceptionRoutedEventArgs(string errorMessage)
        {
            ErrorMessage = errorMessage;
        }

        public string ErrorMessage { get; }
    }
}
