// Stand-in for Windows.ApplicationModel.Background.BackgroundTaskRegistration (Windows Runtime): the
// app's registered tasks, kept (as on a device, across runs) in BackgroundTasks.json under the
// stand-in's data folder (see ApplicationData). BackgroundTaskHost runs them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.Json;
using Windows.Storage;

namespace Windows.ApplicationModel.Background
{
    public sealed class BackgroundTaskRegistration : IBackgroundTaskRegistration
    {
        private static readonly object Lock = new object();
        private static Dictionary<Guid, BackgroundTaskRegistration> all;

        private BackgroundTaskRegistration(Guid taskId, string name, string entryPoint, string trigger)
        {
            this.TaskId = taskId;
            this.Name = name;
            this.EntryPoint = entryPoint;
            this.Trigger = trigger;
        }

        public event BackgroundTaskProgressEventHandler Progress;

        public event BackgroundTaskCompletedEventHandler Completed;

        public static IReadOnlyDictionary<Guid, IBackgroundTaskRegistration> AllTasks
        {
            get
            {
                lock (Lock)
                {
                    return new ReadOnlyDictionary<Guid, IBackgroundTaskRegistration>(Registrations().ToDictionary(p => p.Key, p => (IBackgroundTaskRegistration)p.Value));
                }
            }
        }

        public Guid TaskId { get; private set; }

        public string Name { get; private set; }

        /// <summary>Full name of the class that runs the task.</summary>
        internal string EntryPoint { get; private set; }

        /// <summary>What fires the task (the trigger's description).</summary>
        internal string Trigger { get; private set; }

        public void Unregister(bool cancelTask)
        {
            lock (Lock)
            {
                if (Registrations().Remove(this.TaskId))
                {
                    Save();
                }
            }

            if (cancelTask)
            {
                BackgroundTaskHost.CancelRunning(this, BackgroundTaskCancellationReason.Abort);
            }
        }

        internal static BackgroundTaskRegistration Add(string name, string entryPoint, string trigger)
        {
            lock (Lock)
            {
                var registration = new BackgroundTaskRegistration(Guid.NewGuid(), name, entryPoint, trigger);
                Registrations().Add(registration.TaskId, registration);
                Save();
                return registration;
            }
        }

        internal static List<BackgroundTaskRegistration> Snapshot()
        {
            lock (Lock)
            {
                return Registrations().Values.ToList();
            }
        }

        internal void RaiseProgress(Guid instanceId, uint progress)
        {
            var handler = this.Progress;
            if (handler != null)
            {
                handler(this, new BackgroundTaskProgressEventArgs(instanceId, progress));
            }
        }

        internal void RaiseCompleted(Guid instanceId, Exception error)
        {
            var handler = this.Completed;
            if (handler != null)
            {
                handler(this, new BackgroundTaskCompletedEventArgs(instanceId, error));
            }
        }

        private static string FilePath
        {
            get { return Path.Combine(ApplicationData.Current.RootPath, "BackgroundTasks.json"); }
        }

        private static Dictionary<Guid, BackgroundTaskRegistration> Registrations()
        {
            if (all == null)
            {
                all = new Dictionary<Guid, BackgroundTaskRegistration>();
                if (File.Exists(FilePath))
                {
                    var saved = JsonSerializer.Deserialize<List<Saved>>(File.ReadAllText(FilePath)) ?? new List<Saved>();
                    foreach (var item in saved)
                    {
                        all[item.TaskId] = new BackgroundTaskRegistration(item.TaskId, item.Name, item.EntryPoint, item.Trigger);
                    }
                }
            }

            return all;
        }

        private static void Save()
        {
            var saved = all.Values.Select(r => new Saved { TaskId = r.TaskId, Name = r.Name, EntryPoint = r.EntryPoint, Trigger = r.Trigger }).ToList();
            File.WriteAllText(FilePath, JsonSerializer.Serialize(saved, new JsonSerializerOptions { WriteIndented = true }));
        }

        private sealed class Saved
        {
            public Guid TaskId { get; set; }

            public string Name { get; set; }

            public string EntryPoint { get; set; }

            public string Trigger { get; set; }
        }
    }
}
