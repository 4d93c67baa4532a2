/*
 * Adapts an INavigationEventArgs into an EventArgs subclass by holding the wrapped object and
 * forwarding each property read to it at the moment of access.
 */
using System;
using System.Windows.Navigation;

namespace Nokia.DeviceHub.Models
{
    public class DHNavigationEventArgs : EventArgs
    {
        private INavigationEventArgs args;
        /// <summary>
        /// A null argument is accepted here, but every property read then throws
        /// NullReferenceException.
        /// </summary>
        public DHNavigationEventArgs(INavigationEventArgs e)
        {
            args = e;
        }

        public Object Content
        {
            get { return args.Content; }
        }

        public Boolean IsNavigationInitiator
        {
            get { return args.IsNavigationInitiator; }
        }

        public NavigationMode NavigationMode
        {
            get { return args.NavigationMode; }
        }

        public Uri Uri
        {
            get { return args.Uri; }
        }
    }
}
