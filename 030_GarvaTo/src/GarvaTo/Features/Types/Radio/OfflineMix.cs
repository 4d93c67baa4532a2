/*
 * Bindable model of a mix downloaded for offline play, which works out expiry, status text,
 * readiness and artwork from the last download date and the stored download status. Its setters
 * also raise change notifications for the properties that depend on them, so bound text and flags
 * update together. Time is read from ConfigurableDateTime.UtcNow and compared with
 * OfflineMixConstants.OfflineExpiryDays, and a Complete mix reads as Expired once that period has
 * passed. No notification is raised when time passes alone. Reset sets the model back to Pending
 * with zero progress for a new download.
 */
using System;
namespace GarvaTo.Features.Types.Radio
{
    using GarvaTo.Features.Extensions;
    using GarvaTo.Features.Offline;
    using GarvaTo.Features.Utilities;
    using GarvaTo.Features.Utilities.Timers;
    using GarvaTo.Strings;
    using Nokia.Music.Types;
    using System.Collections.Generic;
    using DownloadStatus = GarvaTo.Features.Download.DownloadStatus;

    public class OfflineMix : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Progress changes of 0.5 or less are ignored: moving from 10 to 10.4 keeps 10, while
        /// moving to 10.6 stores it and notifies.
        /// </summary>
        private const double DownloadProgressChangeTolerance = 0.5;
        private double _downloadProgress;
        private DownloadStatus _downloadStatus;
        private Uri _effectiveArtworkUri;
        private DateTime _lastDownloadedDate;
        private bool _displayFinishedText;

        public OfflineMix(Mix mix, bool isComplete, DateTime lastDownloadedDate, IDispatcher dispatcher)
            : base(dispatcher)
        {
            this.Mix = mix;
            this.LastDownloadedDate = lastDownloadedDate;
            // The stored status starts as either Complete or Downloading, and the getter may still
            // report Complete as Expired.
            this.DownloadStatus = isComplete ? DownloadStatus.Complete : DownloadStatus.Downloading;
            this.EffectiveArtworkUri = mix.Thumb200Uri;
        }

        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// TimeSpan.Days truncates, so a download 2.9 days old counts as 2 days. Once the elapsed
        /// days exceed the expiry limit the result stays at 0 instead of going negative, and
        /// exactly at the limit the subtraction also gives 0.
        /// </summary>
        public int DaysRemaining
        {
            get
            {
                int daysSinceDownload = (ConfigurableDateTime.UtcNow - this.LastDownloadedDate).Days;
                if (daysSinceDownload > OfflineMixConstants.OfflineExpiryDays)
                {
                    return 0; // Should have expired, just waiting for validation to complete
                }
                return OfflineMixConstants.OfflineExpiryDays - daysSinceDownload;
            }
        }

        /// <summary>
        /// Excludes the zero-days case that IsAtOrNearExpiry includes, so an expired mix is "at"
        /// but not "near" expiry.
        /// </summary>
        public bool IsNearExpiry
        {
            get { return DaysRemaining > 0 && IsAtOrNearExpiry; }
        }

        public bool IsAtOrNearExpiry
        {
            get { return DaysRemaining <= OfflineMixConstants.OfflineShowExpiryCountdown; }
        }

        public double DownloadProgress
        {
            get
            {
                return this._downloadProgress;
            }
            set
            {
                if (Math.Abs(this._downloadProgress - value) > DownloadProgressChangeTolerance)
                {
                    this._downloadProgress = value;
                    this.OnPropertyChanged("DownloadProgress");
                    this.OnPropertyChanged("DownloadStatusText");
                    this.OnPropertyChanged("IsReadyToPlay");
                }
            }
        }

        /// <summary>
        /// The getter derives Expired from a stored Complete without storing it, while the setter
        /// compares against the stored value only.
        /// </summary>
        public DownloadStatus DownloadStatus
        {
            get
            {
                if (this._downloadStatus == DownloadStatus.Complete && this.HasExpired)
                {
                    return DownloadStatus.Expired;
                }

                return this._downloadStatus;
            }
            set
            {
                if (this._downloadStatus != value)
                {
                    this._downloadStatus = value;
                    this.OnPropertyChanged("DownloadStatus");
                    this.OnPropertyChanged("DownloadStatusText");
                    this.OnPropertyChanged("IsReadyToPlay");
                }
            }
        }

        public string DownloadStatusText
        {
            get
            {
                // Switches on the derived status, so an expired mix shows the refresh label
                // instead of the days left.
                switch (DownloadStatus)
                {
                    case DownloadStatus.Expired: return Translation.C_RefreshButton;
                    case DownloadStatus.Pending: return Translation.C_DownloadStatePending;
                    case DownloadStatus.WaintingForNetwork: return Translation.C_DownloadStatePendingNoInternet;
                    case DownloadStatus.WaitingForWifi: return Translation.C_DownloadStatePendingWiFiNeeded;
                    case DownloadStatus.Downloading: return Translation.C_DownloadStateOfflining;
                    case DownloadStatus.TemporaryFail:
                    case DownloadStatus.PermanentFail:
                    case DownloadStatus.LimitedNetwork: return Translation.C_FailedButton;
                    case DownloadStatus.DiskFullFail: return Translation.C_DownloadStateDiskFull;
                    case DownloadStatus.Complete:
                        {
                            if (!DisplayFinishedText)
                            {
                                // Only counts above 1 use the plural text, so both 1 and 0 days
                                // use the singular form.
                                return string.Format(this.DaysRemaining > 1 ? Translation.C_OfflineDaysLeftPlural : Translation.C_OfflineDaysLeftSingular, this.DaysRemaining);
                            }

                            return Translation.C_DownloadStateComplete;
                        }

                    default: return string.Empty;
                }
            }
        }

        /// <summary>
        /// Matters only for a Complete mix, where it swaps the days-left text for the completion
        /// text.
        /// </summary>
        public bool DisplayFinishedText
        {
            get
            {
                return _displayFinishedText;
            }
            set
            {
                if (_displayFinishedText != value)
                {
                    _displayFinishedText = value;
                    this.OnPropertyChanged("DownloadStatusText");
                }
            }
        }

        /// <summary>
        /// Pending and DiskFullFail always show the mix's own 200 thumbnail, whatever the stored
        /// URI holds. Every other status uses the stored value.
        /// </summary>
        public Uri EffectiveArtworkUri
        {
            get
            {
                if (DownloadStatus == DownloadStatus.Pending || DownloadStatus == DownloadStatus.DiskFullFail)
                {
                    return this.Mix.Thumb200Uri;
                }
                else
                {
                    return this._effectiveArtworkUri;
                }
            }
            set
            {
                if (this._effectiveArtworkUri != value)
                {
                    this._effectiveArtworkUri = value;
                    this.OnPropertyChanged("EffectiveArtworkUri");
                    this.OnPropertyChanged("ThumbnailSet");
                }
            }
        }

        /// <summary>
        /// Compares the full TimeSpan rather than whole days. One hour past the expiry limit, this
        /// is already true while DaysRemaining reads 0.
        /// </summary>
        public bool HasExpired
        {
            get
            {
                return (ConfigurableDateTime.UtcNow - this.LastDownloadedDate > TimeSpan.FromDays(OfflineMixConstants.OfflineExpiryDays));
            }
        }

        public bool IsPlayMeMix
        {
            get
            {
                return this.Mix.IsPlayMe();
            }
        }

        public bool IsReadyToPlay
        {
            get { return this.DownloadStatus == DownloadStatus.Complete; }
        }

        /// <summary>
        /// The private setter also notifies every expiry-related property derived from this date.
        /// </summary>
        public DateTime LastDownloadedDate
        {
            get
            {
                return _lastDownloadedDate;
            }
            private set
            {
                if (_lastDownloadedDate != value)
                {
                    _lastDownloadedDate = value;
                    OnPropertyChanged("LastDownloadedDate");
                    OnPropertyChanged("HasExpired");
                    OnPropertyChanged("DaysRemaining");
                    OnPropertyChanged("IsAtOrNearExpiry");
                    OnPropertyChanged("IsNearExpiry");
                }
            }
        }

        public string Name
        {
            get
            {
                return this.Mix.Name;
            }
        }

        /// <summary>
        /// Outside Pending and DiskFullFail, the same stored URI fills all three thumbnail sizes. A
        /// DownloadStatus change raises no notification for this property or for
        /// EffectiveArtworkUri.
        /// </summary>
        public ThumbnailSet ThumbnailSet
        {
            get
            {
                if (DownloadStatus == DownloadStatus.Pending || DownloadStatus == DownloadStatus.DiskFullFail)
                {
                    return this.Mix.ThumbnailSet;
                }
                return new ThumbnailSet() { Thumb200Uri = this._effectiveArtworkUri, Thumb320Uri = this._effectiveArtworkUri, Thumb640Uri = this._effectiveArtworkUri };
            }
        }

        /// <summary>
        /// Returns null rather than an empty list when AnySafe reports no featured artists.
        /// </summary>
        public List<Artist> FeaturedArtists
        {
            get
            {
                if (Mix.FeaturedArtists.AnySafe())
                {
                    return this.Mix.FeaturedArtists;
                }
                return null;
            }
        }

        public Mix Mix
        {
            get;
            private set;
        }

        /// <summary>
        /// Progress only resets if it currently differs from 0 by more than the 0.5 tolerance, so a
        /// value of 0.3 is kept.
        /// </summary>
        public void Reset(DateTime lastDownloadedDate)
        {
            this.LastDownloadedDate = lastDownloadedDate;
            this.DownloadStatus = DownloadStatus.Pending;
            this.DownloadProgress = 0;
        }
    }
}
