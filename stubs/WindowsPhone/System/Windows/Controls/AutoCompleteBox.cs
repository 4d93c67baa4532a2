// Stand-in for the Silverlight toolkit's System.Windows.Controls.AutoCompleteBox: typing raises TextChanged and Populating (the app
// may cancel and call PopulateComplete later); suggestions filtered from ItemsSource are listed by `show` and chosen with `pick`.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

namespace System.Windows.Controls
{
    public class AutoCompleteBox : Control, StandIn.WindowsPhone.IListLike
    {
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(AutoCompleteBox), new PropertyMetadata("", OnTextChanged));

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(AutoCompleteBox), new PropertyMetadata(null, (d, e) => ((AutoCompleteBox)d).Refilter()));

        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(AutoCompleteBox), new PropertyMetadata(null, OnSelectedItemChanged));

        public static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(AutoCompleteBox), new PropertyMetadata(false, OnIsDropDownOpenChanged));

        public static readonly DependencyProperty MinimumPrefixLengthProperty =
            DependencyProperty.Register("MinimumPrefixLength", typeof(int), typeof(AutoCompleteBox), new PropertyMetadata(1));

        public static readonly DependencyProperty MinimumPopulateDelayProperty =
            DependencyProperty.Register("MinimumPopulateDelay", typeof(int), typeof(AutoCompleteBox), null);

        public static readonly DependencyProperty FilterModeProperty =
            DependencyProperty.Register("FilterMode", typeof(AutoCompleteFilterMode), typeof(AutoCompleteBox), new PropertyMetadata(AutoCompleteFilterMode.StartsWith, (d, e) => ((AutoCompleteBox)d).Refilter()));

        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(AutoCompleteBox), null);

        public static readonly DependencyProperty IsTextCompletionEnabledProperty =
            DependencyProperty.Register("IsTextCompletionEnabled", typeof(bool), typeof(AutoCompleteBox), null);

        public static readonly DependencyProperty InputScopeProperty =
            DependencyProperty.Register("InputScope", typeof(InputScope), typeof(AutoCompleteBox), null);

        public static readonly DependencyProperty ValueMemberPathProperty =
            DependencyProperty.Register("ValueMemberPath", typeof(string), typeof(AutoCompleteBox), null);

        private readonly List<object> _view = new List<object>();
        private bool _settingTextFromSelection;
        private bool _populating;

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public bool IsDropDownOpen
        {
            get => (bool)GetValue(IsDropDownOpenProperty);
            set => SetValue(IsDropDownOpenProperty, value);
        }

        public int MinimumPrefixLength
        {
            get => (int)GetValue(MinimumPrefixLengthProperty);
            set => SetValue(MinimumPrefixLengthProperty, value);
        }

        public int MinimumPopulateDelay
        {
            get => (int)GetValue(MinimumPopulateDelayProperty);
            set => SetValue(MinimumPopulateDelayProperty, value);
        }

        public AutoCompleteFilterMode FilterMode
        {
            get => (AutoCompleteFilterMode)GetValue(FilterModeProperty);
            set => SetValue(FilterModeProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public bool IsTextCompletionEnabled
        {
            get => (bool)GetValue(IsTextCompletionEnabledProperty);
            set => SetValue(IsTextCompletionEnabledProperty, value);
        }

        public InputScope InputScope
        {
            get => (InputScope)GetValue(InputScopeProperty);
            set => SetValue(InputScopeProperty, value);
        }

        public string ValueMemberPath
        {
            get => (string)GetValue(ValueMemberPathProperty);
            set => SetValue(ValueMemberPathProperty, value);
        }

        public Binding ValueMemberBinding { get; set; }

        public AutoCompleteFilterPredicate<object> ItemFilter { get; set; }

        public AutoCompleteFilterPredicate<string> TextFilter { get; set; }

        public string SearchText { get; private set; } = "";

        public event RoutedEventHandler TextChanged;

        public event SelectionChangedEventHandler SelectionChanged;

        public event PopulatingEventHandler Populating;

        public event PopulatedEventHandler Populated;

        public event RoutedPropertyChangingEventHandler<bool> DropDownOpening;

        public event RoutedPropertyChangedEventHandler<bool> DropDownOpened;

        public event RoutedPropertyChangingEventHandler<bool> DropDownClosing;

        public event RoutedPropertyChangedEventHandler<bool> DropDownClosed;

        IList StandIn.WindowsPhone.IListLike.ItemsForHost => IsDropDownOpen ? (IList)_view : new List<object>();

        IReadOnlyList<UIElement> StandIn.WindowsPhone.IListLike.ContainersForHost => new UIElement[0];

        int StandIn.WindowsPhone.IListLike.SelectedIndexForHost => SelectedItem == null ? -1 : _view.IndexOf(SelectedItem);

        void StandIn.WindowsPhone.IListLike.PickForHost(int index)
        {
            SelectedItem = index < 0 ? null : _view[index];
            IsDropDownOpen = false;
        }

        public void PopulateComplete()
        {
            _populating = false;
            Refilter();
            Populated?.Invoke(this, new PopulatedEventArgs(_view.ToList()) { OriginalSource = this });
            IsDropDownOpen = _view.Count > 0 && (Text ?? "").Length >= MinimumPrefixLength;
        }

        protected virtual void OnPopulating(PopulatingEventArgs e) => Populating?.Invoke(this, e);

        protected virtual void OnPopulated(PopulatedEventArgs e) => Populated?.Invoke(this, e);

        protected virtual void OnSelectionChanged(SelectionChangedEventArgs e) => SelectionChanged?.Invoke(this, e);

        protected virtual void OnTextChanged(RoutedEventArgs e) => TextChanged?.Invoke(this, e);

        private string TextOf(object item)
        {
            if (item == null) return "";
            if (!string.IsNullOrEmpty(ValueMemberPath))
            {
                var property = item.GetType().GetProperty(ValueMemberPath);
                if (property != null) return Convert.ToString(property.GetValue(item), CultureInfo.CurrentCulture);
            }
            if (ValueMemberBinding?.Path != null && ValueMemberBinding.Path.Path.Length > 0)
            {
                var property = item.GetType().GetProperty(ValueMemberBinding.Path.Path);
                if (property != null) return Convert.ToString(property.GetValue(item), CultureInfo.CurrentCulture);
            }
            return item.ToString();
        }

        private void Refilter()
        {
            _view.Clear();
            var source = ItemsSource;
            if (source == null) return;
            string search = SearchText ?? "";
            foreach (var item in source)
            {
                if (Matches(search, item)) _view.Add(item);
            }
        }

        private bool Matches(string search, object item)
        {
            string text = TextOf(item);
            switch (FilterMode)
            {
                case AutoCompleteFilterMode.None: return true;
                case AutoCompleteFilterMode.Custom:
                    return ItemFilter != null ? ItemFilter(search, item) : TextFilter == null || TextFilter(search, text);
                case AutoCompleteFilterMode.StartsWithCaseSensitive:
                case AutoCompleteFilterMode.StartsWithOrdinalCaseSensitive:
                    return text.StartsWith(search, StringComparison.Ordinal);
                case AutoCompleteFilterMode.Contains:
                case AutoCompleteFilterMode.ContainsOrdinal:
                    return text.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0;
                case AutoCompleteFilterMode.ContainsCaseSensitive:
                case AutoCompleteFilterMode.ContainsOrdinalCaseSensitive:
                    return text.Contains(search);
                case AutoCompleteFilterMode.Equals:
                case AutoCompleteFilterMode.EqualsOrdinal:
                    return string.Equals(text, search, StringComparison.OrdinalIgnoreCase);
                case AutoCompleteFilterMode.EqualsCaseSensitive:
                case AutoCompleteFilterMode.EqualsOrdinalCaseSensitive:
                    return string.Equals(text, search, StringComparison.Ordinal);
                default:
                    return text.StartsWith(search, StringComparison.OrdinalIgnoreCase);
            }
        }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (AutoCompleteBox)d;
            string text = (string)e.NewValue ?? "";
            box.OnTextChanged(new RoutedEventArgs { OriginalSource = box });
            if (box._settingTextFromSelection) return;
            box.SearchText = text;
            if (text.Length < box.MinimumPrefixLength)
            {
                box.IsDropDownOpen = false;
                return;
            }
            var populating = new PopulatingEventArgs(text) { OriginalSource = box };
            box._populating = true;
            box.OnPopulating(populating);
            if (!populating.Cancel) box.PopulateComplete();
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (AutoCompleteBox)d;
            if (e.NewValue != null)
            {
                box._settingTextFromSelection = true;
                try { box.Text = box.TextOf(e.NewValue); } finally { box._settingTextFromSelection = false; }
            }
            var removed = e.OldValue != null ? new List<object> { e.OldValue } : new List<object>();
            var added = e.NewValue != null ? new List<object> { e.NewValue } : new List<object>();
            box.OnSelectionChanged(new SelectionChangedEventArgs(removed, added) { OriginalSource = box });
        }

        private static void OnIsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (AutoCompleteBox)d;
            bool open = (bool)e.NewValue;
            var args = new RoutedPropertyChangedEventArgs<bool>((bool)e.OldValue, open) { OriginalSource = box };
            if (open) box.DropDownOpened?.Invoke(box, args);
            else box.DropDownClosed?.Invoke(box, args);
        }
    }
}
