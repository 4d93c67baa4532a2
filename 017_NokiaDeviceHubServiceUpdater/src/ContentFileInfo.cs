using System;

namespace Nokia.DeviceHub.Service.Updater
{
    /// <summary>
    /// One file of the service content: where it ships in the app package, where it is installed,
    /// its version and how the plugin service host registers it.
    /// </summary>
    public class ContentFileInfo
    {
        public string FileName { get; set; }

        public string SourcePath { get; set; }

        public string TargetPath { get; set; }

        public Version Version { get; set; }

        public FileRegistration Registration { get; set; }
    }
}
