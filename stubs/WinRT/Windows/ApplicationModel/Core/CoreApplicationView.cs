// Stand-in for Windows.ApplicationModel.Core.CoreApplicationView (Windows Runtime).
using Windows.UI.Core;

namespace Windows.ApplicationModel.Core
{
    public sealed class CoreApplicationView
    {
        internal CoreApplicationView()
        {
            this.CoreWindow = new CoreWindow(new CoreDispatcher());
        }

        public CoreWindow CoreWindow { get; private set; }

        public CoreDispatcher Dispatcher
        {
            get { return this.CoreWindow.Dispatcher; }
        }
    }
}
