using System;
using System.Collections.Generic;
using System.Windows.Navigation;
using Nokia.DeviceHub.Models.Implementation;

namespace Nokia.DeviceHub.ViewModels
{
    /// <summary>
    /// Base of the page view models: property change notification, the page opacity BasePage mirrors
    /// into it, and the navigation calls the pages pass on.
    /// </summary>
    public class BaseViewModel : DHObject
    {
        public double RootOpacity { get; set; }

        public bool IsOnPage { get; private set; }

        public virtual void OnNavigatedTo(Uri uri, NavigationMode navigationMode, IDictionary<string, string> queryString)
        {
            IsOnPage = true;
        }

        public virtual void OnNavigatedFrom()
        {
            IsOnPage = false;
        }
    }
}
