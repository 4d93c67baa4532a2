/*
 * Navigation event data: content, initiator flag, navigation mode and target URI, as its own
 * interface.
 */
using System;
using System.Windows.Navigation;

namespace Nokia.DeviceHub.Models
{
    public interface INavigationEventArgs
    {
        object Content { get; }
        bool IsNavigationInitiator { get; }
        NavigationMode NavigationMode { get; }
        Uri Uri { get; }
    }
}
