// Stand-in for the phone toolkit's Microsoft.Phone.Controls.CustomMessageBox: Show opens a popup with the caption, message, content
// and the two buttons (tap them by their text); back dismisses it with None.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Microsoft.Phone.Controls
{
    public class CustomMessageBox : ContentControl
    {
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof(string), typeof(CustomMessageBox), null);

        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register("Message", typeof(string), typeof(CustomMessageBox), null);

        public static readonly DependencyProperty LeftButtonContentProperty =
            DependencyProperty.Register("LeftButtonContent", typeof(object), typeof(CustomMessageBox), null);

        public static readonly DependencyProperty RightButtonContentProperty =
            DependencyProperty.Register("RightButtonContent", typeof(object), typeof(CustomMessageBox), null);

        public static readonly DependencyProperty IsLeftButtonEnabledProperty =
            DependencyProperty.Register("IsLeftButtonEnabled", typeof(bool), typeof(CustomMessageBox), new PropertyMetadata(true));

        public static readonly DependencyProperty IsRightButtonEnabledProperty =
            DependencyProperty.Register("IsRightButtonEnabled", typeof(bool), typeof(CustomMessageBox), new PropertyMetadata(true));

        public static readonly DependencyProperty IsFullScreenProperty =
            DependencyProperty.Register("IsFullScreen", typeof(bool), typeof(CustomMessageBox), null);

        private Popup _popup;
        private StackPanel _chrome;

        public string Caption
        {
            get => (string)GetValue(CaptionProperty);
            set => SetValue(CaptionProperty, value);
        }

        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public object LeftButtonContent
        {
            get => GetValue(LeftButtonContentProperty);
            set => SetValue(LeftButtonContentProperty, value);
        }

        public object RightButtonContent
        {
            get => GetValue(RightButtonContentProperty);
            set => SetValue(RightButtonContentProperty, value);
        }

        public bool IsLeftButtonEnabled
        {
            get => (bool)GetValue(IsLeftButtonEnabledProperty);
            set => SetValue(IsLeftButtonEnabledProperty, value);
        }

        public bool IsRightButtonEnabled
        {
            get => (bool)GetValue(IsRightButtonEnabledProperty);
            set => SetValue(IsRightButtonEnabledProperty, value);
        }

        public bool IsFullScreen
        {
            get => (bool)GetValue(IsFullScreenProperty);
            set => SetValue(IsFullScreenProperty, value);
        }

        public event EventHandler<DismissingEventArgs> Dismissing;

        public event EventHandler<DismissedEventArgs> Dismissed;

        internal override IEnumerable<UIElement> VisualChildren
        {
            get
            {
                if (_chrome != null) yield return _chrome;
                foreach (var child in base.VisualChildren) yield return child;
            }
        }

        public void Show()
        {
            if (_popup != null) return;
            _chrome = new StackPanel();
            if (!string.IsNullOrEmpty(Caption)) _chrome.Children.Add(new TextBlock { Name = "CaptionTextBlock", Text = Caption });
            if (!string.IsNullOrEmpty(Message)) _chrome.Children.Add(new TextBlock { Name = "MessageTextBlock", Text = Message });
            if (LeftButtonContent != null) _chrome.Children.Add(MakeButton("LeftButton", LeftButtonContent, IsLeftButtonEnabled, CustomMessageBoxResult.LeftButton));
            if (RightButtonContent != null) _chrome.Children.Add(MakeButton("RightButton", RightButtonContent, IsRightButtonEnabled, CustomMessageBoxResult.RightButton));
            _chrome.SetVisualParent(this);
            _popup = new Popup { Child = this };
            StandIn.WindowsPhone.BackHandlers.Register(_popup, () =>
            {
                Close(CustomMessageBoxResult.None);
                return true;
            });
            _popup.IsOpen = true;
        }

        public void Dismiss()
        {
            Close(CustomMessageBoxResult.None);
        }

        private Button MakeButton(string name, object content, bool enabled, CustomMessageBoxResult result)
        {
            var button = new Button { Name = name, Content = content, IsEnabled = enabled };
            button.Click += (s, e) => Close(result);
            return button;
        }

        private void Close(CustomMessageBoxResult result)
        {
            if (_popup == null) return;
            var dismissing = new DismissingEventArgs(result);
            Dismissing?.Invoke(this, dismissing);
            if (dismissing.Cancel) return;
            var popup = _popup;
            _popup = null;
            StandIn.WindowsPhone.BackHandlers.Unregister(popup);
            popup.IsOpen = false;
            popup.Child = null;
            _chrome?.SetVisualParent(null);
            _chrome = null;
            Dismissed?.Invoke(this, new DismissedEventArgs(result));
        }
    }
}
