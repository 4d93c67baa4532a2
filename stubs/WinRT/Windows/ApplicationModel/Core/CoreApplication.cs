// Stand-in for Windows.ApplicationModel.Core.CoreApplication (Windows Runtime): the app's one view,
// made (with its UI thread) on first use.
using System;

namespace Windows.ApplicationModel.Core
{
    public static class CoreApplication
    {
        private static readonly Lazy<CoreApplicationView> mainView = new Lazy<CoreApplicationView>(() => new CoreApplicationView());

        public static CoreApplicationView MainView
        {
            get { return mainView.Value; }
        }
    }
}
