// Stand-in for the Silverlight toolkit's System.Windows.Controls.PopulatedEventArgs.
using System.Collections;

namespace System.Windows.Controls
{
    public class PopulatedEventArgs : RoutedEventArgs
    {
        public PopulatedEventArgs(IEnumerable data)
        {
            Data = data;
        }

        public IEnumerable Data { get; }
    }
}
