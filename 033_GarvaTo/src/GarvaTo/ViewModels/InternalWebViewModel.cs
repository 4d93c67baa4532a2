using System;

namespace GarvaTo.ViewModels
{
    /// <summary>
    /// Used for display a WebView within the application.
    /// </summary>
    public class InternalWebViewModel : BaseViewModel
    {
        public Uri PageUrl { get; private set; }

        public void Init(string pageUrl)
        {
            // An invalid or relative URL throws UriFormatException here; a null one throws
            // ArgumentNullException.
            PageUrl = new Uri(pageUrl);
        }
    }
}
