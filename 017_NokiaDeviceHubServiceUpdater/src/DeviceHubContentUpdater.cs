using System;
using System.IO;
using Nokia.DeviceHub.Common;
using Nokia.DeviceHub.Service.Updater.Wrappers;
using Nokia_DeviceHub_Service_UpdaterRT;

namespace Nokia.DeviceHub.Service.Updater
{
    /// <summary>
    /// The service content shipped in the app package (folder ServiceContent): the plugin, its version file and
    /// its configuration, and their installed copies in the phone's service folder.
    /// </summary>
    public class DeviceHubContentUpdater : IDeviceHubContentUpdater
    {
        public enum ContentType
        {
            ServicePlugin,
            ServiceVersion,
            ServiceConfig
        }

        public const string PackageFolder = "ServiceContent";

        private readonly string targetFolder;
        private readonly IFile file;
        private readonly IDirectory directory;
        private readonly IResourceProvider resources;
        private readonly IPluginService pluginService;

        public DeviceHubContentUpdater(string inTargetFolder, IFile inFile, IDirectory inDirectory, IResourceProvider inResources, IPluginService inPluginService)
        {
            targetFolder = inTargetFolder;
            file = inFile;
            directory = inDirectory;
            resources = inResources;
            pluginService = inPluginService;
            LastError = string.Empty;
        }

        public string LastError { get; private set; }

        public ContentFileInfo GetContentInfo(ContentType type)
        {
            string name;
            FileRegistration registration = FileRegistration.NoRegistration;
            switch (type)
            {
                case ContentType.ServicePlugin:
                    name = "service.plugin";
                    registration = FileRegistration.Register2PluginServiceHost;
                    break;
                case ContentType.ServiceVersion:
                    name = "service.version";
                    break;
                default:
                    name = "service.config";
                    break;
            }
            return new ContentFileInfo
            {
                FileName = name,
                SourcePath = Path.Combine(PackageFolder, name),
                TargetPath = Path.Combine(targetFolder, name),
                Version = GetSmugledVersion(),
                Registration = registration
            };
        }

        /// <summary>
        /// The version last installed next to the given content, or null when none is installed or readable.
        /// </summary>
        public Version GetLatestUpdatedVersion(ContentFileInfo dllInfo)
        {
            string versionFile = Path.Combine(Path.GetDirectoryName(dllInfo.TargetPath), GetContentInfo(ContentType.ServiceVersion).FileName);
            if (!TargetFileExists(dllInfo) || !File.Exists(versionFile))
            {
                return null;
            }
            using (var reader = file.OpenText(versionFile))
            {
                Version version;
                return Version.TryParse(reader.ReadLine(), out version) ? version : null;
            }
        }

        /// <summary>
        /// The version of the service content shipped in the app package; 0.0 when the package has none.
        /// </summary>
        public Version GetSmugledVersion()
        {
            using (var stream = resources.GetResourceStream(Path.Combine(PackageFolder, "service.version")))
            {
                if (stream == null)
                {
                    return new Version(0, 0);
                }
                using (var reader = new StreamReader(stream))
                {
                    Version version;
                    return Version.TryParse(reader.ReadLine(), out version) ? version : new Version(0, 0);
                }
            }
        }

        public bool RegisterContent(ContentFileInfo content)
        {
            if (content.Registration == FileRegistration.NoRegistration)
            {
                return true;
            }
            int result = pluginService.RegisterFile(content.TargetPath, (int)content.Registration);
            if (result != 0)
            {
                LastError = "register " + content.FileName + " failed: " + result;
                Tracer.Trace(LastError);
            }
            return result == 0;
        }

        public bool CopyToTarget(ContentFileInfo content)
        {
            try
            {
                if (!directory.Exists(targetFolder))
                {
                    directory.CreateDirectory(targetFolder);
                }
                using (var source = resources.GetResourceStream(content.SourcePath))
                {
                    if (source == null)
                    {
                        LastError = "missing from package: " + content.SourcePath;
                        return false;
                    }
                    using (var target = file.Create(content.TargetPath))
                    {
                        source.CopyTo(target);
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                LastError = "copy " + content.FileName + " failed: " + e.Message;
                Tracer.Trace(LastError);
                return false;
            }
        }

        public bool TargetFileExists(ContentFileInfo content)
        {
            return File.Exists(content.TargetPath);
        }
    }
}
