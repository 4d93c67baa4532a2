// Stand-in for Windows.UI.Core.CoreWindow (Windows Runtime): the app's window, with its UI thread's dispatcher.
namespace Windows.UI.Core
{
    public sealed class CoreWindow
    {
        internal CoreWindow(CoreDispatcher dispatcher)
        {
            this.Dispatcher = dispatcher;
        }

        public CoreDispatcher Dispatcher { get; private set; }

        public static CoreWindow GetForCurrentThread()
        {
            var window = Windows.ApplicationModel.Core.CoreApplication.MainView.CoreWindow;
            return window.Dispatcher.HasThreadAccess ? window : null;
        }
    }
}
