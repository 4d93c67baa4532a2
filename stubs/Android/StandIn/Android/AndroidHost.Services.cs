// Stand-in support: started and bound services (each created in its manifest process), and broadcasts to registered
// and manifest receivers.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace StandIn.Android
{
    public sealed partial class AndroidHost
    {
        private sealed class ServiceRecord
        {
            public Service Service;
            public ComponentName Name;
            public bool Started;
            public IBinder Binder;
            public bool BinderRequested;
            public readonly List<IServiceConnection> Connections = new List<IServiceConnection>();
        }

        private sealed class ReceiverRecord
        {
            public BroadcastReceiver Receiver;
            public IntentFilter Filter;
            public Context Context;
        }

        public IEnumerable<Service> RunningServices
        {
            get { return _services.Values.Select(r => r.Service).Where(s => s != null); }
        }

        private ServiceRecord GetOrCreateService(Intent intent, bool create)
        {
            var type = Manifest.Resolve<ServiceAttribute>(intent);
            if (type == null || !typeof(Service).IsAssignableFrom(type)) return null;
            var name = new ComponentName(PackageName, Manifest.JavaNameOf(type));
            if (_services.TryGetValue(name.ClassName, out var record)) return record;
            if (!create) return null;
            var service = (Service)Activator.CreateInstance(MapToProcess(type), true);
            service.Attach(Application);
            record = new ServiceRecord { Service = service, Name = name };
            _services[name.ClassName] = record;
            service.OnCreate();
            return record;
        }

        public ComponentName StartService(Context from, Intent intent)
        {
            var type = Manifest.Resolve<ServiceAttribute>(intent);
            if (type == null) return null;
            var copy = new Intent(intent);
            int startId = ++_startId;
            UiQueue.Post(() =>
            {
                var record = GetOrCreateService(copy, true);
                if (record == null) return;
                record.Started = true;
                record.Service.PerformStartCommand(copy, startId);
            }, TimeSpan.Zero);
            return new ComponentName(PackageName, Manifest.JavaNameOf(type));
        }

        public bool StopService(Intent intent)
        {
            var record = GetOrCreateService(intent, false);
            if (record == null) return false;
            record.Started = false;
            if (record.Connections.Count == 0) DestroyService(record);
            return true;
        }

        internal void StopSelf(Service service)
        {
            var record = _services.Values.FirstOrDefault(r => r.Service == service);
            if (record == null) return;
            record.Started = false;
            if (record.Connections.Count == 0) DestroyService(record);
        }

        public bool BindService(Context from, Intent intent, IServiceConnection connection, Bind flags)
        {
            var type = Manifest.Resolve<ServiceAttribute>(intent);
            if (type == null) return false;
            var copy = new Intent(intent);
            UiQueue.Post(() =>
            {
                var record = GetOrCreateService(copy, (flags & Bind.AutoCreate) != 0);
                if (record == null) return;
                if (!record.BinderRequested)
                {
                    record.BinderRequested = true;
                    record.Binder = record.Service.OnBind(copy);
                }
                record.Connections.Add(connection);
                if (record.Binder != null) connection.OnServiceConnected(record.Name, record.Binder);
            }, TimeSpan.Zero);
            return true;
        }

        public void UnbindService(IServiceConnection connection)
        {
            var record = _services.Values.FirstOrDefault(r => r.Connections.Contains(connection));
            if (record == null) throw new Java.Lang.IllegalArgumentException("Service not registered: " + connection);
            record.Connections.Remove(connection);
            if (record.Connections.Count == 0)
            {
                record.Service.OnUnbind(new Intent());
                if (!record.Started) DestroyService(record);
            }
        }

        private void DestroyService(ServiceRecord record)
        {
            _services.Remove(record.Name.ClassName);
            if (record.Service != null) RunGuarded(record.Service.OnDestroy);
        }

        /// <summary>Runs a service's OnStartCommand as the system would for an intent given by name (the launcher's `task`).</summary>
        public bool StartServiceByName(string name, string action)
        {
            var type = Manifest.ComponentTypes.FirstOrDefault(t => typeof(Service).IsAssignableFrom(t) && (t.Name == name || t.FullName == name));
            if (type == null) return false;
            var intent = new Intent(Application, type);
            if (action != null) intent.SetAction(action);
            StartService(Application, intent);
            return true;
        }

        // ---------------------------------------------------------------- broadcasts

        public Intent RegisterReceiver(Context context, BroadcastReceiver receiver, IntentFilter filter)
        {
            _receivers.Add(new ReceiverRecord { Receiver = receiver, Filter = filter, Context = context });
            return null;
        }

        public void UnregisterReceiver(BroadcastReceiver receiver)
        {
            if (_receivers.RemoveAll(r => r.Receiver == receiver) == 0) throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
        }

        public void SendBroadcast(Context from, Intent intent)
        {
            var copy = new Intent(intent);
            UiQueue.Post(() => DeliverBroadcast(copy), TimeSpan.Zero);
        }

        public int DeliverBroadcast(Intent intent)
        {
            int delivered = 0;
            if (intent.Component == null)
            {
                foreach (var record in _receivers.ToList())
                {
                    if (!record.Filter.Matches(intent)) continue;
                    delivered++;
                    var receiver = record.Receiver;
                    RunGuarded(() => receiver.OnReceive(record.Context, intent));
                }
            }
            foreach (var type in Manifest.ResolveAll<BroadcastReceiverAttribute>(intent))
            {
                if (!typeof(BroadcastReceiver).IsAssignableFrom(type)) continue;
                delivered++;
                var receiver = (BroadcastReceiver)Activator.CreateInstance(MapToProcess(type), true);
                RunGuarded(() => receiver.OnReceive(Application, intent));
            }
            return delivered;
        }
    }
}
