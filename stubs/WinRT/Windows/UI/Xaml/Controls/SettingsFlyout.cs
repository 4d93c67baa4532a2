// Stand-in for Windows.UI.Xaml.Controls.SettingsFlyout (Windows 8.1): a settings page shown in a
// popup above the app (the launcher's `show` lists it; `back` closes it).
using System;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
{
    public class SettingsFlyout : ContentControl
    {
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(SettingsFlyout), null);

        private Popup _popup;

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public event EventHandler<BackClickEventArgs> BackClick;

        public void Show()
        {
            ShowIndependent();
        }

        public void ShowIndependent()
        {
            if (_popup == null)
            {
                _popup = new Popup { Name = Title ?? GetType().Name };
                _popup.Child = this;
            }

            _popup.IsOpen = true;
        }

        public void Hide()
        {
            if (_popup != null) _popup.IsOpen = false;
        }

        /// <summary>What the flyout's back button does: BackClick, then close unless handled.</summary>
        internal void PressBack()
        {
            var args = new BackClickEventArgs();
            BackClick?.Invoke(this, args);
            if (!args.Handled) Hide();
        }
    }
}
