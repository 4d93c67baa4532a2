// Stand-in for Silverlight's System.Windows.Documents.Hyperlink.
using System.Windows.Input;

namespace System.Windows.Documents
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
