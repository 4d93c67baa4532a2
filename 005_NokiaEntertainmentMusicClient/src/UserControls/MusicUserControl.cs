using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    /// <summary>
    /// Base of the app's user controls: event handlers are attached while the control is in the
    /// visual tree (Loaded, then LoadedControl) and removed when it leaves (Unloaded), so a control
    /// that is not shown holds no subscriptions to the shared models.
    /// </summary>
    internal abstract class MusicUserControl : UserControl
    {
        private bool _handlersAttached;

        protected MusicUserControl()
        {
            Loaded += OnMusicUserControlLoaded;
            Unloaded += OnMusicUserControlUnloaded;
        }

        /// <summary>
        /// Subscribes to the models the control follows; called on each Loaded.
        /// </summary>
        protected abstract void AttachEventHandlers();

        /// <summary>
        /// Drops what AttachEventHandlers subscribed; called on each Unloaded.
        /// </summary>
        protected abstract void RemoveEventHandlers();

        /// <summary>
        /// Called after the handlers are attached on each Loaded.
        /// </summary>
        protected virtual void LoadedControl()
        {
        }

        private void OnMusicUserControlLoaded(object sender, RoutedEventArgs e)
        {
            if (!_handlersAttached)
            {
                _handlersAttached = true;
                AttachEventHandlers();
            }

            LoadedControl();
        }

        private void OnMusicUserControlUnloaded(object sender, RoutedEventArgs e)
        {
            if (_handlersAttached)
            {
                _handlersAttached = false;
                RemoveEventHandlers();
            }
        }
    }
}
