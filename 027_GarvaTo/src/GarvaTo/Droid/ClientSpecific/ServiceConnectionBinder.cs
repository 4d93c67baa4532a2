using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using GarvaTo.Droid.BackgroundAudio;
using GarvaTo.Droid.Views;
using GarvaTo.Features.Utilities.Logging;

namespace GarvaTo.Droid.ClientSpecific
{
    /// <summary>
    /// Binds services for as long as a view that needs them is started: each registered view type
    /// names the service it uses. A service stays bound while any of its views is started, and
    /// ConnectionChanged reports each connect and disconnect.
    /// </summary>
    public class ServiceConnectionBinder : IServiceConnectionBinder
    {
        private readonly Dictionary<Type, List<Type>> _servicesByView = new Dictionary<Type, List<Type>>();
        private readonly Dictionary<Type, BoundedServiceConnection> _connections = new Dictionary<Type, BoundedServiceConnection>();
        private readonly Dictionary<Type, int> _bindCounts = new Dictionary<Type, int>();

        public event EventHandler<ServiceEventArgs> ConnectionChanged;

        public void Register<T, G>()
            where T : ViewBase
            where G : Service
        {
            List<Type> services;
            if (!_servicesByView.TryGetValue(typeof(T), out services))
            {
                services = new List<Type>();
                _servicesByView[typeof(T)] = services;
            }

            if (!services.Contains(typeof(G)))
            {
                services.Add(typeof(G));
            }
        }

        public void Bind(Context context)
        {
            foreach (var serviceType in ServicesFor(context))
            {
                int count;
                _bindCounts.TryGetValue(serviceType, out count);
                _bindCounts[serviceType] = count + 1;
                if (count > 0)
                {
                    continue;
                }

                var connection = new BoundedServiceConnection();
                connection.ServiceConnected += (s, e) => RaiseConnectionChanged(e);
                connection.ServiceDisconnected += (s, e) => RaiseConnectionChanged(new ServiceEventArgs(null, null));
                _connections[serviceType] = connection;

                var intent = new Intent(context.ApplicationContext, serviceType);
                if (!context.ApplicationContext.BindService(intent, connection, Android.Content.Bind.AutoCreate))
                {
                    Logger.Warning(this, "Could not bind {0}", serviceType.Name);
                }
            }
        }

        public void Unbind(Context context)
        {
            foreach (var serviceType in ServicesFor(context))
            {
                int count;
                if (!_bindCounts.TryGetValue(serviceType, out count) || count == 0)
                {
                    continue;
                }

                _bindCounts[serviceType] = --count;
                if (count > 0)
                {
                    continue;
                }

                BoundedServiceConnection connection;
                if (_connections.TryGetValue(serviceType, out connection))
                {
                    _connections.Remove(serviceType);
                    context.ApplicationContext.UnbindService(connection);
                    RaiseConnectionChanged(new ServiceEventArgs(null, null));
                }
            }
        }

        private IEnumerable<Type> ServicesFor(Context context)
        {
            if (context == null)
            {
                return Enumerable.Empty<Type>();
            }

            var viewType = context.GetType();
            return _servicesByView.Where(p => p.Key.IsAssignableFrom(viewType)).SelectMany(p => p.Value).Distinct().ToList();
        }

        private void RaiseConnectionChanged(ServiceEventArgs e)
        {
            var handler = ConnectionChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
