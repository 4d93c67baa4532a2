// Stand-in for the Silverlight toolkit's System.Windows.Controls.PopulatingEventArgs.
namespace System.Windows.Controls
{
    public class PopulatingEventArgs : RoutedEventArgs
    {
        public PopulatingEventArgs(string parameter)
        {
            Parameter = parameter;
        }

        public string Parameter { get; }

        public bool Cancel { get; set; }
    }
}
