using System;
using System.IO;
using System.Threading.Tasks;
using Nokia.DeviceHub.Common;

namespace Nokia.DeviceHub.Service.Updater
{
    /// <summary>
    /// Installs the service content shipped in the app package when it is newer than the installed one:
    /// unloads the service, copies and registers the files, loads the service again. Also brings the
    /// service configuration in line with the shipped one.
    /// </summary>
    public class UpdateManager : IUpdateManager
    {
        private const int StopPollInterval = 200;
        private const int StopPollCount = 25;
        private const string RebootFlag = ";reboot";

        private readonly Nokia.DeviceHub.Service.Implementation.DeviceHubService service;
        private readonly IServiceHost host;
        private readonly IDeviceHubContentUpdater content;
        private readonly IThread thread;
        private readonly Guid clientGuid;
        private bool needToReboot;

        public UpdateManager(Nokia.DeviceHub.Service.Implementation.DeviceHubService inService, IServiceHost inHost, IDeviceHubContentUpdater inContent, IThread inThread, Guid inClientGuid)
        {
            service = inService;
            host = inHost;
            content = inContent;
            thread = inThread;
            clientGuid = inClientGuid;
        }

        public bool IsUpdating { get; private set; }

        public bool NeedToUpdate()
        {
            Version shipped = content.GetSmugledVersion();
            Version installed = content.GetLatestUpdatedVersion(content.GetContentInfo(DeviceHubContentUpdater.ContentType.ServicePlugin));
            Tracer.Trace("shipped=" + shipped + " installed=" + installed);
            return installed == null || shipped > installed;
        }

        public bool NeedToReboot()
        {
            return needToReboot;
        }

        public bool Reboot()
        {
            return host.Reboot() == 0;
        }

        public void InstallUpdateAndStartService(IUpdaterCallback callback)
        {
            IsUpdating = true;
            Task.Run(() =>
            {
                UpdateStatus status;
                try
                {
                    status = Install();
                }
                finally
                {
                    IsUpdating = false;
                }
                callback.UpdateCompleted(status);
            });
        }

        /// <summary>
        /// Writes each "name=value" line of the shipped configuration that differs from the service's value;
        /// a line ending in ";reboot" asks for a phone restart once written. False when a write fails.
        /// </summary>
        public bool UpdateServiceConfig()
        {
            var info = content.GetContentInfo(DeviceHubContentUpdater.ContentType.ServiceConfig);
            if (!content.CopyToTarget(info))
            {
                return false;
            }
            bool ok = true;
            foreach (var raw in File.ReadAllLines(info.TargetPath))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.Length == 0 || line.StartsWith("#") || eq <= 0)
                {
                    continue;
                }
                bool reboot = line.EndsWith(RebootFlag, StringComparison.OrdinalIgnoreCase);
                if (reboot)
                {
                    line = line.Substring(0, line.Length - RebootFlag.Length);
                }
                string name = line.Substring(0, eq).Trim();
                string value = line.Substring(eq + 1).Trim();
                if (host.GetConfigValue(name) == value)
                {
                    continue;
                }
                if (host.SetConfigValue(name, value) != 0)
                {
                    ok = false;
                }
                else if (reboot)
                {
                    needToReboot = true;
                }
            }
            return ok;
        }

        private UpdateStatus Install()
        {
            if (!host.IsHostRunning())
            {
                return UpdateStatus.PluginServiceHostNotRunning;
            }
            if (!service.LockServiceForUpdate() || service.PrepareForUnload() != 0 || !service.ReadyForUnload())
            {
                return UpdateStatus.ServiceRefusedToStop;
            }
            if (host.UnloadService() != 0)
            {
                return UpdateStatus.UnloadServiceFailed;
            }
            for (int i = 0; host.IsRunning; i++)
            {
                if (i == StopPollCount)
                {
                    return UpdateStatus.ServiceStoppingTookTooLong;
                }
                thread.Sleep(StopPollInterval);
            }
            var plugin = content.GetContentInfo(DeviceHubContentUpdater.ContentType.ServicePlugin);
            var version = content.GetContentInfo(DeviceHubContentUpdater.ContentType.ServiceVersion);
            if (!content.CopyToTarget(plugin) || !content.CopyToTarget(version))
            {
                return UpdateStatus.CopyingNewFilesFailed;
            }
            if (!content.RegisterContent(plugin))
            {
                return UpdateStatus.RegisteringCallbackDllFailed;
            }
            if (host.LoadService() != 0)
            {
                return UpdateStatus.LoadServiceFailed;
            }
            service.UnlockServiceForUse();
            return host.IsRunning ? UpdateStatus.Success : UpdateStatus.SuccessButAutoLoadFailed;
        }
    }
}
