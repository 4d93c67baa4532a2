/*
 * Wraps a Mix kept for offline play and exposes its download and expiry state as bindable
 * properties. Download status and progress are set from outside. Expiry is measured from
 * LastDownloadedDate against ConfigurableDateTime.UtcNow, and a completed download reads as
 * Expired once it is past OfflineExpiryDays. Each setter notifies its own property and the derived
 * ones that depend on it, such as the status text, readiness, days remaining and expiry flags.
 * Reset records a new download date and puts the status back to Pending.
 */
using System;
using Nokia.Music.Features.Download;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Offline;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Timers;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Types.Radio
{
    public class OfflineMix : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Progress changes of 0.5 or less are ignored to limit notifications: from 10.0, a set to
        /// 10.4 is dropped, but 10.6 is stored.
        /// </summary>
        private const double DownloadProgressChangeTolerance = 0.5;
        private double _downloadProgress;
        private DownloadStatus _downloadStatus;
        private Uri _effectiveArtworkUri;
        private DateTime _lastDownloadedDate;
        private bool _displayFinishedText;

        public OfflineMix(Mix mix, bool isComplete, DateTime lastDownloadedDate, IDispatcher dispatcher)
            :base(dispatcher)
        {
            // mix must not be null, since its Thumb200Uri is read below. The status starts as
            // Complete or Pending from isComplete.
            this.Mix = mix;
            this.LastDownloadedDate = lastDownloadedDate;
            this.DownloadStatus = isComplete ? DownloadStatus.Complete : DownloadStatus.Pending;
            this.EffectiveArtworkUri = this.Mix.Thumb200Uri;
        }

        public int Id { get; set; }

        public int DaysRemaining
        {
            get
            {
                // Days truncates the elapsed time to whole days, so 2 days 23 hours counts as 2.
                // With OfflineExpiryDays of, say, 7, that leaves 5. Past 7 whole days the result
                // is 0.
                double totalDaysSinceDownload = (ConfigurableDateTime.UtcNow - this.LastDownloadedDate).Days;
                if (totalDaysSinceDownload > OfflineMixConstants.OfflineExpiryDays)
                {
                    return 0;
                }

                return OfflineMixConstants.OfflineExpiryDays - (int)totalDaysSinceDownload;
            }
        }

        public bool IsNearExpiry
        {
            get
            {
                // True only while some days remain but the count is within the countdown
                // threshold. IsAtOrNearExpiry alone also covers 0 days.
                return this.DaysRemaining > 0 && this.IsAtOrNearExpiry;
            }
        }

        public bool IsAtOrNearExpiry
        {
            get
            {
                return this.DaysRemaining <= OfflineMixConstants.OfflineShowExpiryCountdown;
            }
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
                    // The status text and readiness are notified too, because the Downloading text
                    // shows the progress.
                    this.OnPropertyChanged("DownloadProgress");
                    this.OnPropertyChanged("DownloadStatusText");
                    this.OnPropertyChanged("IsReadyToPlay");
                }
            }
        }

        public DownloadStatus DownloadStatus
        {
            get 
            {
                // Expiry is worked out on each read rather than stored, so a Complete mix turns
                // Expired as time passes without any change notification.
                if (this._downloadStatus == DownloadStatus.Complete && this.HasExpired)
                {
                    return DownloadStatus.Expired;
                }

                return this._downloadStatus; 
            }

            set
            {
                // Compares the stored value, not the derived getter result.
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
                switch (this.DownloadStatus)
                {
                    case DownloadStatus.Expired:
                        return Strings.Translation.C_DownloadStateMixExpired;
                    case DownloadStatus.Pending:
                        return Strings.Translation.C_DownloadStatePending;
                    case DownloadStatus.WaintingForNetwork:
                        return Strings.Translation.C_DownloadStatePendingNoInternet;
                    case DownloadStatus.WaitingForWifi:
                        return Strings.Translation.C_DownloadStatePendingWiFiNeeded;
                    case DownloadStatus.Downloading:
                        // Progress is truncated to an int for display, so 42.9 shows as 42.
                        return string.Format(Strings.Translation.C_DownloadStateDownloading, (int) this.DownloadProgress);
                    case DownloadStatus.TemporaryFail:
                    case DownloadStatus.PermanentFail:
                        return Strings.Translation.C_DownloadStateFailed;
                    case DownloadStatus.DiskFullFail:
                        return Strings.Translation.C_DownloadStateDiskFull;
                    case DownloadStatus.LimitedNetwork:
                        return Strings.Translation.C_DownloadStateConnectionError;
                    case DownloadStatus.Complete:
                        // A finished download shows no text unless DisplayFinishedText is set.
                        return this.DisplayFinishedText ? Strings.Translation.C_DownloadStateComplete : string.Empty;
                    default:
                        return string.Empty;
                }
            }
        }

        public bool DisplayFinishedText
        {
            get
            {
                return this._displayFinishedText;
            }

            set
            {
                if (this._displayFinishedText != value)
                {
                    this._displayFinishedText = value;
                    this.OnPropertyChanged("DownloadStatusText");
                }
            }
        }

        public Uri EffectiveArtworkUri
        {
            get
            {
                return this._effectiveArtworkUri;
            }

            set
            {
                if (this._effectiveArtworkUri != value)
                {
                    this._effectiveArtworkUri = value;
                    this.OnPropertyChanged("EffectiveArtworkUri");
                }
            }
        }

        public bool HasExpired
        {
            get
            {
                // Compares the full elapsed TimeSpan, so the mix expires just after
                // OfflineExpiryDays days, while DaysRemaining counts whole days.
                return ConfigurableDateTime.UtcNow - this.LastDownloadedDate > TimeSpan.FromDays(OfflineMixConstants.OfflineExpiryDays);
            }
        }

        public bool IsPlayMeMix
        {
            get { return this.Mix.IsPlayMe(); }
        }

        public bool IsReadyToPlay
        {
            get
            {
                // The status getter reports Expired for old completed mixes, so an expired mix is
                // never ready to play.
                return this.DownloadStatus == DownloadStatus.Complete;
            }
        }

        public DateTime LastDownloadedDate
        {
            get
            {
                return this._lastDownloadedDate;
            }

            // Only the constructor and Reset change the date. Every property derived from it is
            // notified here.
            private set
            {
                if (this._lastDownloadedDate != value)
                {
                    this._lastDownloadedDate = value;
                    this.OnPropertyChanged("LastDownloadedDate");
                    this.OnPropertyChanged("HasExpired");
                    this.OnPropertyChanged("DaysRemaining");
                    this.OnPropertyChanged("IsAtOrNearExpiry");
                    this.OnPropertyChanged("IsNearExpiry");
                }
            }
        }

        public Mix Mix { get; private set; }

        /// <summary>
        /// The status becomes Pending whatever it was before, and the expiry properties follow from
        /// the new date.
        /// </summary>
        public void Reset(DateTime lastDownloadedDate)
        {
            this.LastDownloadedDate = lastDownloadedDate;
            this.DownloadStatus = DownloadStatus.Pending;
        }
    }
}
