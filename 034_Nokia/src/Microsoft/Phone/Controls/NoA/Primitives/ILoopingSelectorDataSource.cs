using System;
using System.Windows.Controls;

namespace Microsoft.Phone.Controls.NoA.Primitives
{
    /// <summary>
    ///  Interface for data source that "wraps" when reaching the end and starting over at
    ///  the beginning. 
    ///  
    ///  It's expected that the object wil be pushed into the LoopingSelector's Datasource property
    ///  and the SelectedItem will be bound to the matching property in LoopingSelector.
    /// </summary>
    public interface ILoopingSelectorDataSource
    {
        // Return item following the one provides, 'wrapping' to the beginning of the 
        // list if necessary.
        object GetNext(object relativeTo);

        // Return item previous to the one provides, 'wrapping' to the end of the list if nessesary 
        object GetPrevious(object relativeTo);

        // Get or set the selected item for the data source
        object SelectedItem { get; set; }

        // Event to be fires when the selected item is changed
        event EventHandler<SelectionChangedEventArgs> SelectionChanged;
    }
} 
