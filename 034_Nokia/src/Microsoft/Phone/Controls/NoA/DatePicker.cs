using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls.NoA.Primitives;

namespace Microsoft.Phone.Controls.NoA
{
    /// <summary>
    /// The sign-in screens' date picker (date of birth): holds a date, shows it as text and raises
    /// ValueChanged when it changes. A date is picked by setting Value (or its text through Text).
    /// </summary>
    public class DatePicker : Control, IDateTimePickerPage
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(DateTime?), typeof(DatePicker), new PropertyMetadata(null, OnValueChanged));

        public static readonly DependencyProperty ValueStringFormatProperty =
            DependencyProperty.Register("ValueStringFormat", typeof(string), typeof(DatePicker), null);

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(DatePicker), null);

        public DateTime? Value
        {
            get { return (DateTime?)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public string ValueStringFormat
        {
            get { return (string)GetValue(ValueStringFormatProperty); }
            set { SetValue(ValueStringFormatProperty, value); }
        }

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>The value as shown: short date, or the ValueStringFormat's text; empty with no value.</summary>
        public string ValueString
        {
            get
            {
                return Value.HasValue
                    ? string.Format(CultureInfo.CurrentCulture, ValueStringFormat ?? "{0:d}", Value.Value)
                    : string.Empty;
            }
        }

        public event EventHandler<DateTimeValueChangedEventArgs> ValueChanged;

        /// <summary>The value as text: reads ValueString; setting a date text (e.g. 1990-05-17) picks that date.</summary>
        public string Text
        {
            get { return ValueString; }
            set { Value = string.IsNullOrEmpty(value) ? (DateTime?)null : DateTime.Parse(value, CultureInfo.InvariantCulture); }
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (DatePicker)d;
            var handler = picker.ValueChanged;
            if (handler != null)
            {
                handler(picker, new DateTimeValueChangedEventArgs((DateTime?)e.OldValue, (DateTime?)e.NewValue));
            }
        }
    }
}
