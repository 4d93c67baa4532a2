/*
 * Contract for the installed application list and for app downloads. LoadInstalledApplications
 * fills InstalledApplications asynchronously, and InstalledApplicationsChanged reports changes to
 * that list. A download is started with an AppsDownloadType and can then be resumed or cancelled.
 * Progress is followed through AHAppsChangedHandler, IsDownloading, SavedAppsDownloadStatus and
 * IsOutOfDiskSpaceError. Compatible applications are selected from a device capability list, while
 * recommended ones need no input.
 */
namespace Nokia.DeviceHub.ContentProviders
{
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.Implementation;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    public interface IApplicationManager
    {
        event ApplicationDownloadStatusEventHandler AHAppsChangedHandler;
        event EventHandler InstalledApplicationsChanged;

        AppsDownloadStatus SavedAppsDownloadStatus { get; }

        bool AppsAvailable { get; }

        bool IsDownloading { get; }

        bool IsOutOfDiskSpaceError { get; }

        ApplicationList InstalledApplications { get; }

        Task LoadInstalledApplications();

        ObservableCollection<IMarketplaceApplication> GetCompatibleApplications(List<ICapability> deviceCapabilities);

        ObservableCollection<IMarketplaceApplication> GetRecommendedApplications();

        void StartApplicationsDownload(AppsDownloadType downloadType);

        void ResumeApplicationsDownload();

        void CancelApplicationDownload();
    }
}
