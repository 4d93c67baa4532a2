/*
 * Keeps the marketplace application catalog (a master collection of collections), downloads it in
 * the background and filters it by device capability. It also reloads the list of installed
 * packages. StartApplicationsDownload asks IsApplicationDownloadNeeded whether to download, then
 * subscribes one-shot handlers and calls the downloader. ApplicationsDownloaded stores the new
 * catalog and its max age, then starts maxAgeTimer, whose expiry triggers a Timed download.
 * Cancelling saves the current status, and the cancel handler restores it and resumes.
 * SavedAppsDownloadStatus is the shared state that gates every path. Only
 * UpdateApplicationsDownloadStatus raises AHAppsChangedHandler; other paths assign the status
 * silently.
 */
namespace Nokia.DeviceHub.ContentProviders.Implementation
{
    using Nokia.DeviceHub.Common;
    using System;
    using System.Threading;
    using ITimer = Nokia.DeviceHub.Discovery.ITimer;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using Nokia.DeviceHub.Models;
    using Nokia.DeviceHub.Models.Implementation;
    using Nokia.DeviceHub.Utils;
    using Nokia_DeviceHub_BluetoothRegistryManager;
    using Nokia.DeviceHub.Discovery;
    using Nokia.DeviceHub.Discovery.Bluetooth;

    /// <summary>
    /// Default implementation of IApplicationManager
    /// </summary>
    public class ApplicationManager : IApplicationManager
    {
        /// <summary>
        /// Capability whose only property marks promoted applications; GetRecommendedApplications
        /// passes it as the sole device capability, so only collections whose RuleSet matches it
        /// contribute apps.
        /// </summary>
        private readonly Capability promotedCapability = new Capability { Properties = new Dictionary<string, string>() { { "promoted-applications", "true" } } };

        // Local references
        private IDataStorage dataStorage;
        /// <summary>
        /// Contents are replaced as a whole under its SyncRoot lock by LoadInstalledApplications.
        /// </summary>
        private ApplicationList installedApplications;
        /// <summary>
        /// Null until loaded from dataStorage or delivered by a finished download; while null,
        /// GetCompatibleApplications returns null.
        /// </summary>
        private IMarketplaceCollection masterCollection;
        private IInstallationManager installationManager;
        private IAHBEDownloader applicationsDownloader;
        /// <summary>
        /// Schedules the next Timed download; it is stopped in SaveMaxAge and in
        /// MaxAgeTimerExpiredAction before being restarted.
        /// </summary>
        private ITimer maxAgeTimer;
        /// <summary>
        /// Status captured by CancelApplicationDownload and written back by
        /// ApplicationsDownloadCancelled.
        /// </summary>
        private AppsDownloadStatus tempStatusSave;

        /// <summary>
        /// Its GetUserGeoInfo result is compared with the stored StoreCountry when deciding whether
        /// a Launched download can be skipped.
        /// </summary>
        private IPhoneCountryInfo phoneInfoProvider;

        /// <summary>
        /// Constructor of ApplicationManager class
        /// </summary>
        public ApplicationManager(
            IAHBEDownloader inApplicationsDownloader,
            IDataStorage inDataStorage,
            IPhoneCountryInfo inPhoneCountryInfo,
            ICapabilityMatcher inMatcher,
            IInstallationManager inInstallationManager,
            ILogger inLogger,
            ITimer inMaxAgeTimer)
        {
            this.applicationsDownloader = inApplicationsDownloader;
            this.dataStorage = inDataStorage;
            this.phoneInfoProvider = inPhoneCountryInfo;
            this.Matcher = inMatcher;
            this.installationManager = inInstallationManager;
            this.Logger = inLogger;
            // NotStarted is one of the states from which StartApplicationsDownload is allowed to
            // begin a download.
            this.SavedAppsDownloadStatus = AppsDownloadStatus.NotStarted;
            this.AppsAvailable = false;
            this.IsOutOfDiskSpaceError = false;
            this.maxAgeTimer = inMaxAgeTimer;

           this.installedApplications = new ApplicationList();
        }

        /// <summary>
        /// Handler for Applications Changed event
        /// </summary>
        public event ApplicationDownloadStatusEventHandler AHAppsChangedHandler;

        /// <summary>
        /// Raised after LoadInstalledApplications has refilled InstalledApplications, outside the
        /// lock.
        /// </summary>
        public event EventHandler InstalledApplicationsChanged; 

        /// <summary>
        /// Gets previously saved apps download status.
        /// </summary>
        public AppsDownloadStatus SavedAppsDownloadStatus { get; protected set; }

        /// <summary>
        ///Indicates apps availability.
        /// </summary>
        public bool AppsAvailable { get; protected set; }

        /// <summary>
        /// Indicates that application manager is downloading promoted applications.
        /// </summary>
        public bool IsDownloading
        {
            get
            {
                // PromotedAppsDownloaded arrives before the full catalog, so both states count as
                // a download in progress; CancelApplicationDownload acts only in these two states.
                return this.SavedAppsDownloadStatus == AppsDownloadStatus.Downloading
                    || this.SavedAppsDownloadStatus == AppsDownloadStatus.PromotedAppsDownloaded;
            }
        }

        /// <summary>
        /// Assigned only when a download handler receives no master collection, taking the
        /// downloader's out-of-disk flag.
        /// </summary>
        public bool IsOutOfDiskSpaceError { get; protected set; }

        public ApplicationList InstalledApplications
        {
            get
            {
                return this.installedApplications;
            }

            protected set
            {
                this.installedApplications = value;
            }
        }

        protected ILogger Logger { get; private set; }

        protected ICapabilityMatcher Matcher { get; private set; }

        /// <summary>
        /// Returns List of Promoted Applications for connection
        /// </summary>
        /// <returns>List of Application</returns>
        public virtual ObservableCollection<IMarketplaceApplication> GetRecommendedApplications()
        {
            // Filter recommended promoted applications.
            return this.GetCompatibleApplications(new List<ICapability> { this.promotedCapability }, this.AddNewApplicationsWithDeviceTypes);
        }

        /// <summary>
        /// Uses AddNewApplications, which deduplicates by IdHash but leaves each app's DeviceTypes
        /// untouched.
        /// </summary>
        public virtual ObservableCollection<IMarketplaceApplication> GetCompatibleApplications(List<ICapability> deviceCapabilities)
        {
            return this.GetCompatibleApplications(deviceCapabilities, this.AddNewApplications);
        }

        public async Task LoadInstalledApplications()
        {
            // FindPackages runs on a thread-pool task so the caller is not blocked while packages
            // are enumerated.
            var installedPackages = await LoadInstalledApps();

            // Clearing and refilling happen under SyncRoot so code locking the same object never
            // sees a half-built list.
            lock (this.InstalledApplications.SyncRoot)
            {
                this.InstalledApplications.Clear();

                // A null package result leaves the list empty rather than failing.
                if (installedPackages != null)
                {
                    foreach (var package in installedPackages)
                    {
                        this.InstalledApplications.Add(package);
                    }
                }
            }

            // The event is raised even when nothing changed, once per call.
            if (this.InstalledApplicationsChanged != null)
            {
                this.InstalledApplicationsChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Starts applications download if necessary
        /// </summary>
        public virtual void StartApplicationsDownload(AppsDownloadType inDownloadType)
        {
            bool download = false;
            // Besides answering, this may load the cached catalog or reset the status to
            // NotStarted, which is what lets Timed and Launched requests pass the state check
            // below.
            download = this.IsApplicationDownloadNeeded(inDownloadType);

            if (download)
            {
                // Downloads start only from an idle state; Downloading, PromotedAppsDownloaded,
                // Downloaded or Canceling leave the request ignored.
                if (this.SavedAppsDownloadStatus == AppsDownloadStatus.Cancelled ||
                    this.SavedAppsDownloadStatus == AppsDownloadStatus.Failed ||
                    this.SavedAppsDownloadStatus == AppsDownloadStatus.NotStarted)
                {
                    // Both handlers unsubscribe themselves when they fire, so they are added again
                    // on each start.
                    this.applicationsDownloader.AppsDownloadedHandler += this.ApplicationsDownloaded;
                    this.applicationsDownloader.PromotedAppsDownloadedHandler += this.PromotedApplicationsDownloaded;

                    try
                    {
                        // Status becomes Downloading before Download is called; if Download
                        // throws, the catch overwrites it with Failed and listeners see both
                        // changes.
                        this.UpdateApplicationsDownloadStatus(AppsDownloadStatus.Downloading);
                        this.applicationsDownloader.Download(ContentConstants.MASTER_COLLECTION_ID);
                    }
                    catch (Exception exc)
                    {
                        Tracer.Trace("ApplicationsDownloader.Download exception:" + exc.Message);
                        this.UpdateApplicationsDownloadStatus(AppsDownloadStatus.Failed);
                    }
                }
            }
        }

        /// <summary>
        /// Resumes applications download if necessary
        /// </summary>
        public void ResumeApplicationsDownload()
        {
            switch (this.SavedAppsDownloadStatus)
            {
                case AppsDownloadStatus.NotStarted:
                case AppsDownloadStatus.Failed:
                case AppsDownloadStatus.Cancelled:
                    // Launched makes IsApplicationDownloadNeeded re-check the cache, max age,
                    // country and language before downloading again.
                    this.StartApplicationsDownload(AppsDownloadType.Launched);
                    break;

                case AppsDownloadStatus.Downloading:
                case AppsDownloadStatus.PromotedAppsDownloaded:
                    // A download already under way is handed back to the downloader instead of
                    // being restarted.
                    this.applicationsDownloader.ResumeDownload();
                    break;

                case AppsDownloadStatus.Downloaded:
                case AppsDownloadStatus.Canceling:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Cancels background application download
        /// </summary>
        public virtual void CancelApplicationDownload()
        {
            if (this.IsDownloading)
            {
                // The prior status is saved for ApplicationsDownloadCancelled; Canceling is set
                // directly, without an event, and blocks StartApplicationsDownload and
                // ResumeApplicationsDownload until the cancel completes.
                this.tempStatusSave = this.SavedAppsDownloadStatus;
                this.SavedAppsDownloadStatus = AppsDownloadStatus.Canceling;
                this.applicationsDownloader.AppsDownloadCancelledHandler += this.ApplicationsDownloadCancelled;
                this.applicationsDownloader.CancelDownload();
            }
        }

        /// <summary>
        /// Returns List of Compatible Applications for connection
        /// </summary>
        /// <returns>List of IMarketplaceApplication</returns>
        protected virtual ObservableCollection<IMarketplaceApplication> GetCompatibleApplications(List<ICapability> deviceCapabilities, Action<ObservableCollection<IMarketplaceApplication>, List<IMarketplaceApplication>> addFunction)
        {
            // Returns null rather than an empty collection when no catalog is loaded, so callers
            // must handle null.
            if (this.masterCollection == null || this.masterCollection.Collections == null)
            {
                return null;
            }

            ObservableCollection<IMarketplaceApplication> lCompatibleApps = new ObservableCollection<IMarketplaceApplication>();

            // Collection
            foreach (IMarketplaceCollection collection in this.masterCollection.Collections)
            {
                if (collection.Applications != null && collection.RuleSet != null)
                {
                    // Each capability is matched separately: if two capabilities both match one
                    // collection, addFunction runs twice, and the IdHash check in the add
                    // functions drops the repeated apps.
                    foreach (ICapability deviceCapability in deviceCapabilities)
                    {
                        // This cannot be once for everything because collection-specific filter can be different
                        // If devices initiate with their own (promoted) capabilities then compatible appications can be appended by it repetitively.
                        if (collection.RuleSet.Matches(deviceCapability))
                        {
                            addFunction(lCompatibleApps, collection.Applications);
                        }
                    }
                }
            }

            return lCompatibleApps;
        }

        /// <summary>
        /// Saves MaxAge and last time of download.
        /// </summary>
        protected virtual void SaveMaxAge(string maxAge)
        {
            // LastDownload is written with the invariant culture so that
            // IsApplicationDownloadNeeded can read it back with Convert.ToDateTime and
            // InvariantInfo.
            this.dataStorage.StoreKey("MaxAge", maxAge);
            this.dataStorage.StoreKey("LastDownload", DateTime.Now.ToString(DateTimeFormatInfo.InvariantInfo));

            // Stops any pending timer; ApplicationsDownloaded restarts it with the new max age
            // right after.
            if (this.maxAgeTimer.IsRunning)
            {
                this.maxAgeTimer.Stop();
            }
        }

        /// <summary>
        /// This method loads compatible applications from local storage.
        /// </summary>
        /// <returns>True on successful load of applications and corresponding device strings.</returns>
        protected virtual bool LoadApplications()
        {
            // Storage is read only when nothing is in memory, so a catalog delivered by a download
            // takes precedence.
            if (this.masterCollection == null)
            {
                this.masterCollection = this.dataStorage.LoadMasterCollection(ContentConstants.MASTER_COLLECTION_ID);
            }

            // A catalog with no collections counts as not loaded; success marks the apps available
            // and raises a Downloaded status event.
            if (this.masterCollection != null && this.masterCollection.Collections.Count > 0)
            {
                this.AppsAvailable = true;

                this.UpdateApplicationsDownloadStatus(AppsDownloadStatus.Downloaded);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Updates new applications download status and fires notification event
        /// </summary>
        /// <param name="status">New apps download status</param>
        protected void UpdateApplicationsDownloadStatus(AppsDownloadStatus status)
        {
            // Central status setter that notifies listeners; code that assigns
            // SavedAppsDownloadStatus directly raises no event.
            this.SavedAppsDownloadStatus = status;

            if (this.AHAppsChangedHandler != null)
            {
                this.AHAppsChangedHandler(this, new ApplicationDownloadStatusEventArgs(status));
            }
        }

        /// <summary>
        /// For each app not yet present, DeviceTypes is rebuilt from every catalog collection
        /// holding an app with the same IdHash. For example, collections A (phone) and B (watch,
        /// headset) give [phone, watch, headset]. Repeated types are kept, not merged.
        /// </summary>
        private void AddNewApplicationsWithDeviceTypes(ObservableCollection<IMarketplaceApplication> apps, List<IMarketplaceApplication> collectionApps)
        {
            foreach (IMarketplaceApplication app in collectionApps)
            {
                app.DeviceTypes = new List<string>();

                if (!apps.Any(a => a.IdHash == app.IdHash))
                {
                    foreach (var collection in this.masterCollection.Collections)
                    {
                        if (collection.DeviceTypes != null && collection.DeviceTypes.Count > 0)
                        {
                            if (collection.Applications.Any(ap => ap.IdHash == app.IdHash))
                            {
                                app.DeviceTypes.AddRange(collection.DeviceTypes);
                            }
                        }
                    }

                    apps.Add(app);
                    // Listeners are told about DeviceTypes only after the app is in the result
                    // collection.
                    app.NotifyDeviceTypesChanged();
                }
            }
        }

        private void AddNewApplications(ObservableCollection<IMarketplaceApplication> apps, List<IMarketplaceApplication> collectionApps)
        {
            foreach (IMarketplaceApplication app in collectionApps)
            {
                // The first app with a given IdHash wins; later ones from other collections are
                // skipped.
                if (!apps.Any(a => a.IdHash == app.IdHash))
                {
                    apps.Add(app);
                }
            }
        }

        private async Task<IEnumerable<IPackage>> LoadInstalledApps()
        {
            return await Task.Factory.StartNew(() => this.installationManager.FindPackages());
        }

        #region Background thread event handlers

        private void ApplicationsDownloaded(object sender, AppsDownloadedEventArgs e)
        {
            // One-shot subscription: removed before anything else so a later start can add it
            // again without double calls.
            this.applicationsDownloader.AppsDownloadedHandler -= this.ApplicationsDownloaded;

            // A null master collection signals a failed download.
            if (e.MasterCollection == null)
            {
                this.IsOutOfDiskSpaceError = e.IsOutOfDiskSpaceError;
                this.UpdateApplicationsDownloadStatus(AppsDownloadStatus.Failed);
            }
            else
            {
                this.masterCollection = e.MasterCollection;
                // Prunes stored collections the new catalog no longer references before the new
                // metadata is saved.
                this.DeleteUnusedCollections();
                // A null or "0" max age falls back to the default, so the timer never fires
                // immediately.
                string maxAge = e.AppsMaxAge == null || e.AppsMaxAge == "0" ? ContentConstants.MAXAGE_DEFAULT_VALUE : e.AppsMaxAge;
                this.SaveMaxAge(maxAge);
                this.dataStorage.StoreKey("StoreCountry", e.StoreCountry);
                this.dataStorage.StoreKey("StoreDisplayLanguage", e.StoreLanguage);
                this.AppsAvailable = true;
                this.UpdateApplicationsDownloadStatus(AppsDownloadStatus.Downloaded);

                // Max age is read as whole seconds, e.g. "3600" gives a 3,600,000 ms timer; the
                // product must fit in an int.
                int maxAgeMiliseconds = int.Parse(maxAge) * 1000;
                this.maxAgeTimer.Start(this.MaxAgeTimerExpiredAction, maxAgeMiliseconds);
            }
        }

        private void PromotedApplicationsDownloaded(object sender, AppsDownloadedEventArgs e)
        {
            // Only an intermediate status is set here; the catalog itself arrives later through
            // ApplicationsDownloaded.
            this.applicationsDownloader.PromotedAppsDownloadedHandler -= this.PromotedApplicationsDownloaded;

            if (e.MasterCollection == null)
            {
                this.IsOutOfDiskSpaceError = e.IsOutOfDiskSpaceError;
                this.UpdateApplicationsDownloadStatus(AppsDownloadStatus.Failed);
            }
            else
            {
                this.UpdateApplicationsDownloadStatus(AppsDownloadStatus.PromotedAppsDownloaded);
            }
        }

        private void ApplicationsDownloadCancelled(object sender, EventArgs e)
        {
            this.applicationsDownloader.AppsDownloadCancelledHandler -= this.ApplicationsDownloadCancelled;
            // The pre-cancel status is restored and then acted on; for example, Downloading leads
            // to ResumeDownload on the downloader.
            this.SavedAppsDownloadStatus = this.tempStatusSave;
            this.ResumeApplicationsDownload();
        }

        #endregion

        /// <summary>
        /// Performs periodic applications download every "MaxAge" seconds.
        /// </summary>
        /// <param name="userState">Not used.</param>
        private void MaxAgeTimerExpiredAction(object userState)
        {
            // The timer is stopped first; a Timed request always forces a fresh download, which
            // restarts the timer on success.
            this.maxAgeTimer.Stop();
            this.StartApplicationsDownload(AppsDownloadType.Timed);
        }

        #region Download needed checks

        /// <summary>
        /// Determines if applications download is needed
        /// </summary>
        /// <returns></returns>
        private bool IsApplicationDownloadNeeded(AppsDownloadType inDownloadType)
        {
            // Starts true, so Timed and any unlisted type always download.
            bool isDownloadNeeded = true;

            switch (inDownloadType)
            {
                case AppsDownloadType.Normal:
                    {
                        // Normal downloads only when no cached catalog can be loaded.
                        isDownloadNeeded = !this.LoadApplications();
                    }

                    break;
                case AppsDownloadType.Timed:
                    {
                        // Assigned without an event so the idle-state check in
                        // StartApplicationsDownload passes even after Downloaded.
                        this.SavedAppsDownloadStatus = AppsDownloadStatus.NotStarted;
                    }

                    break;
                case AppsDownloadType.Launched:
                    {
                        // Skipping requires a loaded cache, a stored MaxAge, a matching store
                        // country, an expiry still ahead and no running timer. Then the timer is
                        // set for the remaining time.
                        if (this.LoadApplications())
                        {
                            // Check max age
                            string strMaxAge = this.dataStorage.LoadKey("MaxAge");

                            if (!string.IsNullOrWhiteSpace(strMaxAge)
                                 && this.phoneInfoProvider.GetUserGeoInfo() == this.dataStorage.LoadKey("StoreCountry"))
                            {
                                // Any conversion or parse failure is swallowed, leaving
                                // isDownloadNeeded true.
                                try
                                {
                                    DateTime lastDownloadDatetime = Convert.ToDateTime(this.dataStorage.LoadKey("LastDownload"), DateTimeFormatInfo.InvariantInfo);
                                    var ExpTime = lastDownloadDatetime.AddSeconds(double.Parse(strMaxAge));

                                    if (DateTime.Now.CompareTo(ExpTime) < 0 && !this.maxAgeTimer.IsRunning)
                                    {
                                        // The cast applies to TotalSeconds before the
                                        // multiplication, dropping fractions. For example,
                                        // LastDownload 10:00, MaxAge 3600 and now 10:20:00.3 give
                                        // 1199.7 s, so the timer gets 1,199,000 ms.
                                        this.maxAgeTimer.Start(this.MaxAgeTimerExpiredAction, (int)ExpTime.Subtract(DateTime.Now).TotalSeconds * 1000);
                                        isDownloadNeeded = false;
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }

                        string strCulture = this.dataStorage.LoadKey("StoreDisplayLanguage");
                        // The UI culture name has '-' replaced by '_' before comparison, e.g.
                        // "en-US" becomes "en_US". Any mismatch with the stored language forces a
                        // download even when the max-age check passed.
                        if (Thread.CurrentThread.CurrentUICulture.Name.Replace('-', '_').CompareTo(strCulture) != 0)
                        {
                            isDownloadNeeded = true;
                        }

                        if (isDownloadNeeded)
                        {
                            // Reset silently so StartApplicationsDownload accepts the request
                            // regardless of the earlier status.
                            this.SavedAppsDownloadStatus = AppsDownloadStatus.NotStarted;
                        }
                    }

                    break;
                default:
                    {
                        // Do nothing
                    }

                    break;
            }

            return isDownloadNeeded;
        }

        private void DeleteUnusedCollections()
        {
            if (this.masterCollection != null)
            {
                // Each stored id that matches neither a current collection nor the master
                // collection's own id is deleted.
                string[] storedCollectionIds = this.dataStorage.GetCollectionIds();

                foreach (string id in storedCollectionIds)
                {
                    if (!this.masterCollection.Collections.Any(c => c.Id == id) && id != this.masterCollection.Id)
                    {
                        this.dataStorage.DeleteCollection(id);
                    }
                }
            }
        }
    }
    #endregion
}
