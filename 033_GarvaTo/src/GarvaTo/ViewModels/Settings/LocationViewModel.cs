/*
 * View model for the Location settings page. Its UseMyLocation flag is read from
 * ApplicationSettings on first access, cached, and written through to ApplicationSettings on every
 * set.
 */
using Cirrious.MvvmCross.Plugins.WebBrowser;
using GarvaTo.Features.UserHistory.Schema;

namespace GarvaTo.ViewModels.Settings
{
    public class LocationViewModel : BaseViewModel
    {
        private readonly IMvxWebBrowserTask _webBrowserTask;
        /// <summary>
        /// Null until the first get or set. After that it caches the value, so ApplicationSettings
        /// is read at most once.
        /// </summary>
        private bool? _useMyLocation;

        public LocationViewModel(IMvxWebBrowserTask webBrowserTask)
        {
            _webBrowserTask = webBrowserTask;
        }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.Location; }
        }

        public bool UseMyLocation
        {
            get 
            {
                if (!_useMyLocation.HasValue)
                    _useMyLocation = ApplicationSettings.UseMyLocation;

                return _useMyLocation.Value;
            }
            set
            { 
                _useMyLocation = value;
                ApplicationSettings.UseMyLocation = value;
            }
        }
    }
}
