using System;

namespace Nokia.Noa.Sdk.Utilities
{
    //Intercepted navigation event which passes out the url being navigated to
    internal class NavigatingEventArgs : EventArgs
    {
        /// <summary>
        /// Uri the browser was about to navigate to when the event was raised.
        /// </summary>
        public Uri LeavingUri { get; set; }
    }
}
