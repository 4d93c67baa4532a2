// Stand-in for Silverlight's System.Windows.Controls.ListBoxItem (a tap selects it in its list).
namespace System.Windows.Controls
{
    public class ListBoxItem : ContentControl
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(ListBoxItem), null);

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set => SetValue(IsSelectedProperty, value);
        }

        internal override void OnTapInternal(Input.GestureEventArgs args)
        {
            base.OnTapInternal(args);
            if (VisualParent is ListBox list)
            {
                int index = list.Containers.IndexOf(this);
                if (index >= 0) list.Select(index);
            }
        }
    }
}
