/*
 * Gives code outside the assembly its way to obtain an IFactory, because the Factory constructor
 * is internal.
 */
using System;
using Nokia.DeviceHub.Discovery;
using Nokia.DeviceHub.Discovery.Bluetooth;
using Nokia.DeviceHub.Discovery.Bluetooth.Implementation;
using Nokia.DeviceHub.Discovery.UPnP.Implementation;
using Nokia.DeviceHub.Discovery.Ws.Implementation;
using Nokia.DeviceHub.Service;
using Nokia.DeviceHub.Service.Implementation;
using Nokia.DeviceHub.Service.Updater;
using Nokia.DeviceHub.Utils;
using Nokia.DeviceHub.Wrappers;
using Nokia.DeviceHub.Common.Analytics;
using Nokia.DeviceHub.Common;
using Microsoft.Phone.Shell;

namespace Nokia.DeviceHub.Factory
{
    public class FactoryBase
    {
        public static IFactory GetFactory(Guid instanceId, INavigationService navigationService, string applicationVersion, IAppState appState)
        {
            // Writes a trace entry, then returns a new Factory on every call. Nothing is cached
            // here, so two calls produce two independent component graphs.
            Nokia.DeviceHub.Common.Tracer.Trace("Factory : GetFactory");

            return new Factory(instanceId, navigationService, applicationVersion, appState);
        }
    }
}
