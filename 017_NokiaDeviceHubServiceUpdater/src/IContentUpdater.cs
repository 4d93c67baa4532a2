/*
 * Declares the per-file content update steps (register, copy to target, check the target exists)
 * plus a LastError string. The derived interface adds lookup of a ContentFileInfo by content type
 * and two version queries.
 */
using System;

namespace Nokia.DeviceHub.Service.Updater
{
    public interface IContentUpdater
    {
        string LastError { get; }
        bool RegisterContent(ContentFileInfo content);
        bool CopyToTarget(ContentFileInfo content);
        bool TargetFileExists(ContentFileInfo content);
    }

    public interface IDeviceHubContentUpdater : IContentUpdater
    {
        ContentFileInfo GetContentInfo(DeviceHubContentUpdater.ContentType type);
        Version GetLatestUpdatedVersion(ContentFileInfo dllInfo);
        Version GetSmugledVersion();
    }
}
