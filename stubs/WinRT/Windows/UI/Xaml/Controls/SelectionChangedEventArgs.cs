// Stand-in for Windows.UI.Xaml.Controls.SelectionChangedEventArgs. (Windows Runtime)
using System;
using System.Collections;

namespace Windows.UI.Xaml.Controls
{
    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        public SelectionChangedEventArgs(IList removedItems, IList addedItems)
        {
            RemovedItems = removedItems;
            AddedItems = addedItems;
        }

        public IList RemovedItems { get; }

        public IList AddedItems { get; }
    }
}
