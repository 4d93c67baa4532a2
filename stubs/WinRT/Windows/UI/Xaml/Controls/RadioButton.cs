// Stand-in for Windows.UI.Xaml.Controls.RadioButton (Windows Runtime) (checking one unchecks the others of its group or parent).
using System;
using System.Linq;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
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

        private static global::System.Collections.Generic.IEnumerable<UIElement> Descendants(UIElement root)
        {
            foreach (var child in root.VisualChildren)
            {
                yield return child;
                foreach (var grandChild in Descendants(child)) yield return grandChild;
            }
        }
    }
}
