// Stand-in for the phone toolkit's Microsoft.Phone.Controls.DateTimePickerBase (`type NAME 07:30` or a date sets Value).
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Microsoft.Phone.Controls
{
    public class DateTimePickerBase : Control, StandIn.WindowsPhone.ITypeable
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(DateTime?), typeof(DateTimePickerBase), new PropertyMetadata(null, OnValueChanged));

        public static readonly DependencyProperty ValueStringFormatProperty =
            DependencyProperty.Register("ValueStringFormat", typeof(string), typeof(DateTimePickerBase), null);

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(DateTimePickerBase), null);

        public static readonly DependencyProperty HeaderTemplateProperty =
            DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(DateTimePickerBase), null);

        public DateTime? Value
        {
            get => (DateTime?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public string ValueString => Value.HasValue ? string.Format(CultureInfo.CurrentCulture, ValueStringFormat ?? DefaultFormat, Value.Value) : "";

        public string ValueStringFormat
        {
            get => (string)GetValue(ValueStringFormatProperty);
            set => SetValue(ValueStringFormatProperty, value);
        }

        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        public DataTemplate HeaderTemplate
        {
            get => (DataTemplate)GetValue(HeaderTemplateProperty);
            set => SetValue(HeaderTemplateProperty, value);
        }

        public Uri PickerPageUri { get; set; }

        internal virtual string DefaultFormat => "{0}";

        public event EventHandler<DateTimeValueChangedEventArgs> ValueChanged;

        protected virtual void OnValueChanged(DateTimeValueChangedEventArgs e) => ValueChanged?.Invoke(this, e);

        void StandIn.WindowsPhone.ITypeable.TypeText(string text)
        {
            if (TimeSpan.TryParse(text, CultureInfo.InvariantCulture, out var time) && !text.Contains("-") && !text.Contains("/"))
            {
                Value = (Value ?? DateTime.Today).Date + time;
                return;
            }
            Value = DateTime.Parse(text, CultureInfo.InvariantCulture);
        }

        string StandIn.WindowsPhone.ITypeable.TextForHost => ValueString;

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DateTimePickerBase)d).OnValueChanged(new DateTimeValueChangedEventArgs((DateTime?)e.OldValue, (DateTime?)e.NewValue));
        }
    }
}
