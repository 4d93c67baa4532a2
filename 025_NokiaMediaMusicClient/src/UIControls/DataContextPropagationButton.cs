namespace Nokia.Media.MusicClient.UIControls
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Class that's used to propagate parent data contexts to a button. Used to fix data context propagation 
    /// for buttons inside a context menu.
    /// </summary>
    public class DataContextPropagationButton : Button
    {
        // DependencyProperty backing field for DataContext.
        public static readonly DependencyProperty InheritedDataContextProperty =
                     DependencyProperty.Register(
                         "InheritedDataContext",
                         typeof(object),
                         typeof(DataContextPropagationButton),
                         new PropertyMetadata(null, OnInheritedDataContextChanged));

        /// <summary>
        /// Initializes a new instance of the <see cref="DataContextPropagationButton"/> class.
        /// </summary>
        public DataContextPropagationButton()
        {
            // A binding with no path tracks the button's own DataContext, so this callback sees
            // each inherited change.
            SetBinding(InheritedDataContextProperty, new System.Windows.Data.Binding());
        }

        /// <summary>
        /// Called when [inherited data context changed].
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The dependency property event args.</param>
        private static void OnInheritedDataContextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (DataContextPropagationButton)d;
            // Setting and then clearing a local value raises a change with the new value.
            // DataContext then goes back to inheriting from the parent, so the binding above keeps
            // tracking it.
            button.DataContext = e.NewValue;
            button.ClearValue(FrameworkElement.DataContextProperty);
        }
    }
}
