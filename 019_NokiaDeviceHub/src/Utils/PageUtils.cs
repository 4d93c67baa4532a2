/*
 * Groups the navigation service, application bar and dispatcher a page works with, so they can be
 * passed around as one object; all three can be replaced after construction and none is checked
 * for null.
 */
using Microsoft.Phone.Shell;
using Nokia.DeviceHub.Wrappers;

namespace Nokia.DeviceHub.Utils
{
    public class PageUtils
    {
        public PageUtils(INavigationService navigationService, IApplicationBar applicationbar, IDispatcher dispatcher)
        {
            this.NavigationService = navigationService;
            this.ApplicationBar = applicationbar;
            this.Dispatcher = dispatcher;
        }

        public INavigationService NavigationService
        {
            get;
            set;
        }

        public IApplicationBar ApplicationBar
        {
            get;
            set;
        }

        public IDispatcher Dispatcher
        {
            get;
            set;
        }
    }
}
