using System;
using Microsoft.Phone.Tasks;

namespace Nokia.DeviceHub.Wrappers
{
    // Concrete implementation of IWebBrowserTask which wraps the WebBrowserTask class
    public class DHWebBrowserTask : IWebBrowserTask
    {
        /// <summary>
        /// One task instance per wrapper, so the Uri set earlier is used by Show.
        /// </summary>
        private WebBrowserTask browserTask = new WebBrowserTask();
        //Gets or sets the Web URI to navigate to
        public Uri Uri
        {
            get
            {
                return browserTask.Uri;
            }
            set
            {
                browserTask.Uri = value;
            }
        }

        //Navigates to the specified Web Uri
        public void Show()
        {
            browserTask.Show();
        }
    }
}
