// Stand-in for Windows.UI.Xaml.Controls.Primitives.FlyoutBase (Windows 8.1): a flyout shows its
// content in a popup above the app.
using System;

namespace Windows.UI.Xaml.Controls.Primitives
{
    public abstract class FlyoutBase : DependencyObject
    {
        private Popup _popup;

        public event EventHandler<object> Opened;

        /// <summary>Where the flyout opens relative to its target (no layout here: stored only).</summary>
        public FlyoutPlacementMode Placement { get; set; }

        public event EventHandler<object> Closed;

        public void ShowAt(FrameworkElement placementTarget)
        {
            if (_popup == null)
            {
                _popup = new Popup();
                _popup.Closed += (s, e) => Closed?.Invoke(this, null);
            }

            _popup.Child = CreatePresenter();
            _popup.IsOpen = true;
            Opened?.Invoke(this, null);
        }

        public void Hide()
        {
            if (_popup != null) _popup.IsOpen = false;
        }

        protected abstract Control CreatePresenter();
    }
}
