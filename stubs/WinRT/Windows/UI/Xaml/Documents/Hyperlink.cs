// Stand-in for Windows.UI.Xaml.Documents.Hyperlink. (Windows Runtime)
using System;
using System.Windows.Input;
using Windows.UI.Xaml.Input;

namespace Windows.UI.Xaml.Documents
{
    public sealed class Hyperlink : Span
    {
        public Uri NavigateUri { get; set; }

        public string TargetName { get; set; }

        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
            if (Command != null && Command.CanExecute(CommandParameter)) Command.Execute(CommandParameter);
        }
    }
}
