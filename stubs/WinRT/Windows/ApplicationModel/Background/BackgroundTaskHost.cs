// Stand-in for the OS's background task host (not a Windows Runtime type): the launcher's
// `task NAME` command calls RunAsync to run a task the app registered (or declared in its manifest)
// as the OS would when its trigger fires.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Windows.ApplicationModel.Background
{
    public static class BackgroundTaskHost
    {
        private static readonly List<BackgroundTaskInstance> running = new List<BackgroundTaskInstance>();

        /// <summary>Names and entry points of the registered tasks ("name -> entry point [trigger]").</summary>
        public static IReadOnlyList<string> Describe()
        {
            return BackgroundTaskRegistration.Snapshot().Select(r => r.Name + " -> " + r.EntryPoint + " [" + r.Trigger + "]").ToList();
        }

        /// <summary>
        /// Runs a task: NAME is a registered task's name, else its entry point, else the full or short
        /// name of a loaded class that implements IBackgroundTask (a task the manifest declares).
        /// Completes when the task has finished; faults with the task's error.
        /// </summary>
        public static async Task RunAsync(string name, object triggerDetails = null)
        {
            var registration = BackgroundTaskRegistration.Snapshot().FirstOrDefault(r => r.Name == name)
                ?? BackgroundTaskRegistration.Snapshot().FirstOrDefault(r => r.EntryPoint == name);
            string entryPoint = registration != null ? registration.EntryPoint : name;
            var type = FindTaskType(entryPoint);
            if (type == null)
            {
                throw new ArgumentException("No background task class found for '" + name + "'.", "name");
            }

            var task = (IBackgroundTask)Activator.CreateInstance(type);
            var instance = new BackgroundTaskInstance(registration, triggerDetails);
            lock (running)
            {
                running.Add(instance);
            }

            Exception error = null;
            try
            {
                await Task.Run(() =>
                {
                    try
                    {
                        task.Run(instance);
                    }
                    finally
                    {
                        instance.Release();
                    }
                });
                await instance.Finished;
            }
            catch (Exception ex)
            {
                error = ex;
            }
            finally
            {
                lock (running)
                {
                    running.Remove(instance);
                }
            }

            if (registration != null)
            {
                registration.RaiseCompleted(instance.InstanceId, error);
            }

            if (error != null)
            {
                throw error;
            }
        }

        internal static void CancelRunning(BackgroundTaskRegistration registration, BackgroundTaskCancellationReason reason)
        {
            List<BackgroundTaskInstance> instances;
            lock (running)
            {
                instances = running.Where(i => i.Task == registration).ToList();
            }

            foreach (var instance in instances)
            {
                instance.Cancel(reason);
            }
        }

        private static Type FindTaskType(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            var candidates = new List<Type>();
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Concat(NamespaceAssemblies(name)))
            {
                Type[] types;
                try
                {
                    types = assembly.GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }

                candidates.AddRange(types.Where(t => typeof(IBackgroundTask).IsAssignableFrom(t) && !t.IsAbstract && (t.FullName == name || t.Name == name)));
            }

            return candidates.OrderBy(t => t.FullName == name ? 0 : 1).FirstOrDefault();
        }

        /// <summary>An entry point's assembly is named after its namespace (loaded on demand, as the OS does).</summary>
        private static IEnumerable<Assembly> NamespaceAssemblies(string name)
        {
            var result = new List<Assembly>();
            int dot = name.LastIndexOf('.');
            while (dot > 0)
            {
                name = name.Substring(0, dot);
                try
                {
                    result.Add(Assembly.Load(new AssemblyName(name)));
                }
                catch (Exception)
                {
                }

                dot = name.LastIndexOf('.');
            }

            return result;
        }
    }
}
