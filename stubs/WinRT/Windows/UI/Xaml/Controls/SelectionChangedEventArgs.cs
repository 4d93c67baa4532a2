// Stand-in for Windows.UI.Xaml.Controls.SelectionChangedEventArgs. (Windows Runtime)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Windows.UI.Xaml.Controls
{
    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        public SelectionChangedEventArgs(IList removedItems, IList addedItems)
        {
            RemovedItems = (removedItems ?? new object[0]).Cast<object>().ToList();
            AddedItems = (addedItems ?? new object[0]).Cast<object>().ToList();
        }

        public IList<object> RemovedItems { get; }

        public IList<object> AddedItems { get; }
    }
}
