using System;
using Nokia.Entertainment.Music.Client.Logging;
using Nokia.Music.Features.Platform;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace Nokia.Entertainment.Music.Client.Models.Application
{
    /// <summary>
    /// Follows the current window's VisibilityChanged. Until Initialise the app counts as
    /// visible (it is starting in the foreground).
    /// </summary>
    internal sealed class VisibilityModel : IVisibilityModel
    {
        private readonly IDispatcher _dispatcher;
        private bool _isCurrentlyVisible = true;
        private Window _window;

        public VisibilityModel(IDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public event Action<bool> VisibilityChanged;

        public bool IsCurrentlyVisible
        {
            get { return _isCurrentlyVisible; }
        }

        public void Initialise()
        {
            if (_window != null)
            {
                return;
            }

            _window = Window.Current;
            _isCurrentlyVisible = _window.Visible;
            _window.VisibilityChanged += OnWindowVisibilityChanged;
        }

        private void OnWindowVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            if (_isCurrentlyVisible == e.Visible)
            {
                return;
            }

            _isCurrentlyVisible = e.Visible;
            Logger.Debug(this, "Window visible: {0}", e.Visible);
            var handler = VisibilityChanged;
            if (handler != null)
            {
                handler(e.Visible);
            }
        }
    }
}
