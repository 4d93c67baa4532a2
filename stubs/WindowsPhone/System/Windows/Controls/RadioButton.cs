// Stand-in for Silverlight's System.Windows.Controls.RadioButton (checking one unchecks the others of its group or parent).
using System.Linq;
using System.Windows.Controls.Primitives;

namespace System.Windows.Controls
{
    public class RadioButton : ToggleButton
    {
        public static readonly DependencyProperty GroupNameProperty =
            DependencyProperty.Register("GroupName", typeof(string), typeof(RadioButton), null);

        public RadioButton()
        {
            Checked += (s, e) => UncheckOthers();
        }

        public string GroupName
        {
            get => (string)GetValue(GroupNameProperty);
            set => SetValue(GroupNameProperty, value);
        }

        protected internal override void OnToggle()
        {
            IsChecked = true;
        }

        private void UncheckOthers()
        {
            UIElement scope = VisualParent;
            if (!string.IsNullOrEmpty(GroupName))
            {
                while (scope?.VisualParent != null) scope = scope.VisualParent;
            }
            if (scope == null) return;
            foreach (var other in Descendants(scope).OfType<RadioButton>())
            {
                if (other != this && other.GroupName == GroupName && (GroupName != null || other.VisualParent == VisualParent)) other.IsChecked = false;
            }
        }

        private static System.Collections.Generic.IEnumerable<UIElement> Descendants(UIElement root)
        {
            foreach (var child in root.VisualChildren)
            {
                yield return child;
                foreach (var grandChild in Descendants(child)) yield return grandChild;
            }
        }
    }
}
