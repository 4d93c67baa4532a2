// Stand-in for Silverlight's System.Windows.Controls.Page (navigation callbacks and context).
using System.Windows.Navigation;

namespace System.Windows.Controls
{
    public class Page : UserControl
    {
        public NavigationService NavigationService { get; internal set; }

        public NavigationContext NavigationContext { get; internal set; }

        public NavigationCacheMode NavigationCacheMode { get; set; }

        public string Title { get; set; }

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        protected virtual void OnNavigatingFrom(NavigatingCancelEventArgs e)
        {
        }

        protected virtual void OnFragmentNavigation(FragmentNavigationEventArgs e)
        {
        }

        internal void CallNavigatedTo(NavigationEventArgs e) => OnNavigatedTo(e);

        internal void CallNavigatedFrom(NavigationEventArgs e) => OnNavigatedFrom(e);

        internal void CallNavigatingFrom(NavigatingCancelEventArgs e) => OnNavigatingFrom(e);

        internal void CallFragmentNavigation(FragmentNavigationEventArgs e) => OnFragmentNavigation(e);
    }
}
