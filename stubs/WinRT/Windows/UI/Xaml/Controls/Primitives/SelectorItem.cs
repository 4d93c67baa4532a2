// Stand-in for Windows.UI.Xaml.Controls.Primitives.SelectorItem (Windows Runtime): a list's item
// container; tapping it is the user's click on the item (a tap on a button in the item is the button's, not the item's).
namespace Windows.UI.Xaml.Controls.Primitives
{
    public class SelectorItem : ContentControl
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(SelectorItem), null);

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        internal override void OnTapInternal(Windows.UI.Xaml.Input.TappedRoutedEventArgs args)
        {
            base.OnTapInternal(args);
            if (VisualParent is ListViewBase list && !(args.OriginalSource is ButtonBase))
            {
                int index = list.Containers.IndexOf(this);
                if (index >= 0) list.ClickItem(index);
            }
        }
    }
}
