/*
 * Registers and unregisters three Windows background tasks, each fired by a device manufacturer
 * notification trigger built from TaskInfo values. GetTasks supplies the shared task list. Install
 * requests background access, then registers only those tasks whose name is not already
 * registered. Uninstall unregisters each registered task whose name appears in that list. Matching
 * uses the name alone, so a registration with the same name but an older entry point or trigger is
 * left unchanged. Failures are traced per task, so one failing task does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Windows.ApplicationModel.Background;
using Nokia.DeviceHub.Common;
using Nokia_DeviceHub_BackgroundTasks.ProductCustomization;

namespace Nokia.DeviceHub.BackgroundTask 
{
    public class TaskInstaller
    {
        public class BgTask
        {
            public string              Name        { get; set; }
            public string              EntryPoint  { get; set; }
            public IBackgroundTrigger  Trigger     { get; set; }
        }

        /// <summary>
        /// This method is async void, so callers cannot await it or see its exceptions. Anything
        /// InstallTasks throws is caught and traced here instead.
        /// </summary>
        public async void Install()
        {
            try
            {
                await InstallTasks();
            } 
            catch (Exception e)
            {
                Tracer.Trace("Backgroundtask installation exception " + e.Message);
            } 
        }

        public void Uninstall()
        {
            var registeredTasks = BackgroundTaskRegistration.AllTasks;
            var tasks = GetTasks();
            // The set holds only the names this class defines, so registrations made by anything
            // else are left in place.
            var names = new HashSet<string>();
            foreach (var task in tasks)
            {
                names.Add(task.Name);
            }
            foreach (var registeredTask in registeredTasks)
            {
                if (names.Contains(registeredTask.Value.Name))
                {
                    try
                    {
                        // Passing true also cancels any running instance of the task. A failure is
                        // traced, and the loop continues with the next registration.
                        registeredTask.Value.Unregister(true);
                    }
                    catch (Exception e)
                    {
                        Tracer.Trace("Failed to unregister task " + registeredTask.Value.Name + ":" + e);
                    }
                }
            }
        }

        private List<BgTask> GetTasks()
        {
            List<BgTask> tasks = new List<BgTask>();
            // Each trigger id joins TriggerString and TriggerExtension. The false argument is the
            // oneShot flag, so the trigger keeps firing after its first use.
            tasks.Add(new BgTask()
                {
                    Name = TaskInfo.LaunchTaskInfo.Name, 
                    EntryPoint = TaskInfo.LaunchTaskInfo.EntryPoint,
                    Trigger = new DeviceManufacturerNotificationTrigger(TaskInfo.LaunchTaskInfo.TriggerString + TaskInfo.LaunchTaskInfo.TriggerExtension, false)
                });
            tasks.Add(new BgTask()
            {
                Name = TaskInfo.BatteryTaskInfo.Name,
                EntryPoint = TaskInfo.BatteryTaskInfo.EntryPoint,
                Trigger = new DeviceManufacturerNotificationTrigger(TaskInfo.BatteryTaskInfo.TriggerString + TaskInfo.BatteryTaskInfo.TriggerExtension, false)
            });
            tasks.Add(new BgTask()
            {
                Name = TaskInfo.NotificationTaskInfo.Name,
                EntryPoint = TaskInfo.NotificationTaskInfo.EntryPoint,
                Trigger = new DeviceManufacturerNotificationTrigger(TaskInfo.NotificationTaskInfo.TriggerString + TaskInfo.NotificationTaskInfo.TriggerExtension, false)
            });
            return tasks;
        }

        private bool IsRegistered(BgTask task, IReadOnlyDictionary<Guid, IBackgroundTaskRegistration> tasks)
        {
            foreach (var registeredTask in tasks)
            {
                // The names are compared with ordinal string equality, and the first match returns
                // true. An empty registration map returns false.
                if (registeredTask.Value.Name == task.Name)
                {
                    return true;
                }
            }
            return false;
        }

        private async Task InstallTasks()
        {
            var accessStatus = await BackgroundExecutionManager.RequestAccessAsync();

            // Tasks are registered only under AllowedMayUseActiveRealTimeConnectivity. Any other
            // access status skips registration without tracing anything.
            if (accessStatus == BackgroundAccessStatus.AllowedMayUseActiveRealTimeConnectivity)
            {
                var registeredTasks = BackgroundTaskRegistration.AllTasks;
                var tasks = GetTasks();

                foreach (BgTask task in tasks)
                {
                    try
                    {
                        // Skipping names that are already registered keeps repeated Install calls
                        // from creating duplicate registrations.
                        if (!IsRegistered(task, registeredTasks))
                        {
                            RegisterTask(task);
                        }
                    }
                    catch (Exception e)
                    {
                        Tracer.Trace("Failed to register task " + task.Name + ":" + e);
                    }
                }
            }
        }

        private void RegisterTask(BgTask task)
        {
            var builder = new BackgroundTaskBuilder();

            builder.Name            = task.Name;
            builder.TaskEntryPoint  = task.EntryPoint;

            builder.SetTrigger(task.Trigger);

            // If Register throws, InstallTasks catches the exception for this task alone.
            builder.Register();
        }
    }
}
