// Stand-in for Windows.UI.Xaml.Controls.AppBar (Windows Runtime): a page's app bar; the host shows it
// with the page when open (or sticky content the page shows through bindings).
using System;

namespace Windows.UI.Xaml.Controls
{
    public class AppBar : ContentControl
    {
        public static readonly DependencyProperty IsOpenProperty =
            DependencyProperty.Register("IsOpen", typeof(bool), typeof(AppBar), new PropertyMetadata(false, (d, e) => ((AppBar)d).OnIsOpenChanged((bool)e.NewValue)));

        public static readonly DependencyProperty IsStickyProperty =
            DependencyProperty.Register("IsSticky", typeof(bool), typeof(AppBar), null);

        public event EventHandler<object> Opened;

        public event EventHandler<object> Closed;

        public bool IsOpen
        {
            get => (bool)GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        public bool IsSticky
        {
            get => (bool)GetValue(IsStickyProperty);
            set => SetValue(IsStickyProperty, value);
        }

        protected virtual void OnOpened(object e)
        {
        }

        protected virtual void OnClosed(object e)
        {
        }

        private void OnIsOpenChanged(bool open)
        {
            if (open)
            {
                OnOpened(null);
                Opened?.Invoke(this, null);
            }
            else
            {
                OnClosed(null);
                Closed?.Invoke(this, null);
            }
        }
    }
}
