using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Nokia.Entertainment.Music.Client.UserControls
{
    /// <summary>
    /// Base of the app's user controls: on Loaded the control first sets itself up
    /// (LoadedControl: view model, models it follows) and then attaches its event handlers; they
    /// are removed when it leaves the visual tree (Unloaded), so a control that is not shown holds
    /// no subscriptions to the shared models.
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
        /// Called on each Loaded, before the handlers are attached.
        /// </summary>
        protected virtual void LoadedControl()
        {
        }

        private void OnMusicUserControlLoaded(object sender, RoutedEventArgs e)
        {
            LoadedControl();

            if (!_handlersAttached)
            {
                _handlersAttached = true;
                AttachEventHandlers();
            }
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
