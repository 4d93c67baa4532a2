/*
 * Wraps a RadioStation for data binding. Most properties read and write the wrapped station, and
 * their setters notify the property itself plus any properties derived from it. It adds selection
 * state with a SelectedChanged event, and counters for offline download progress. Once the offline
 * status is Complete, the artwork path switches to a local app-data file, and Thumb320Uri is
 * derived from whichever path is current.
 */
using System;
using System.Diagnostics;
using Nokia.Entertainment.Music.Client.Models.Radio.Data;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Playlists;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.ViewModels.Radio
{
    [DebuggerDisplay("{Name}")]
    internal class ObservableRadioStation : NotifyPropertyChangedBase, ISelectable, INamed
    {
        public event Action SelectedChanged;

        private readonly RadioStation _radioStation;
        private bool _isSelected;
        private int _filesOfflined;

        public ObservableRadioStation(IDispatcher dispatcher, RadioStation radioStation)
            : base(dispatcher)
        {
            if (radioStation == null)
            {
                throw new ArgumentNullException("radioStation");
            }

            _radioStation = radioStation;
        }

        public bool IsSelected 
        {
            get { return _isSelected; }
            set
            {
                // Setting the same value again raises neither the property notification nor
                // SelectedChanged.
                if (_isSelected == value) return;
                _isSelected = value;

                OnPropertyChanged("IsSelected");
                if (SelectedChanged != null)
                {
                    SelectedChanged();
                }
            }
        }

        /// <summary>
        /// Plain auto-property with no notification; OfflinePercentageProgress is refreshed only
        /// when FilesOfflined is set.
        /// </summary>
        public int FilesToOffline { get; set; }

        public int FilesOfflined 
        {
            get { return _filesOfflined; }
            set
            {
                SetProperty(ref _filesOfflined, value, "FilesOfflined");
                // Progress is derived from FilesOfflined, so it is notified on every set, whether
                // or not SetProperty saw a change.
                OnPropertyChanged("OfflinePercentageProgress");
            }
        }

        public double OfflinePercentageProgress
        {
            // A fraction from 0 to 1, not a percentage: 3 of 12 files gives 0.25. A zero on either
            // side gives 0, which also avoids dividing by zero.
            get { return FilesOfflined == 0 || FilesToOffline == 0 ? 0.00 : ((double)FilesOfflined / (double)FilesToOffline); }
        }

        public RadioStation RadioStation
        {
            get { return _radioStation; }
        }

        #region Redirected properties

        public int Id 
        {
            get { return _radioStation.Id; }
        }

        public RadioStationKind StationType
        {
            get { return _radioStation.StationType; }
        }

        public string TypeData
        {
            get { return _radioStation.TypeData; }
        }

        public string Name
        {
            get { return _radioStation.Name; }
        }

        public string Description
        {
            get { return _radioStation.Description; }
        }

        public int TrackCount
        {
            get { return _radioStation.TrackCount; }
            set
            {
                if (_radioStation.TrackCount == value) return;

                _radioStation.TrackCount = value;

                OnPropertyChanged("TrackCount");
                // FilesToOffline is notified too, although its own value is not changed here.
                OnPropertyChanged("FilesToOffline");
            }
        }

        public OfflineStationStatus OfflineStatus
        {
            get { return _radioStation.OfflineStatus; }
            set
            {
                if (_radioStation.OfflineStatus == value) return;

                _radioStation.OfflineStatus = value;

                OnPropertyChanged("OfflineStatus");
                // OfflineStatus decides which artwork path the getter returns, and Thumb320Uri is
                // built from that path, so both are notified.
                OnPropertyChanged("Artwork200x200");
                OnPropertyChanged("Thumb320Uri");
            }
        }

        public DateTime OfflinedDate
        {
            get { return _radioStation.OfflinedDate; }
            set
            {
                if (_radioStation.OfflinedDate == value) return;

                _radioStation.OfflinedDate = value;

                OnPropertyChanged("OfflinedDate");
            }
        }

        public bool ParentalAdvisory
        {
            get { return _radioStation != null && _radioStation.ParentalAdvisory; }
            private set
            {
                if (_radioStation.ParentalAdvisory == value) return;

                _radioStation.ParentalAdvisory = value;

                OnPropertyChanged("ParentalAdvisory");
            }
        }

        public string Artwork200x200
        {
            get 
            {
                if (!string.IsNullOrEmpty(_radioStation.Artwork200x200) && OfflineStatus == OfflineStationStatus.Complete)
                {
                    return string.Format("{0}/{1}", "ms-appdata:///local/Radio", string.Format("SA-{0}.img", Id));
                }
                return _radioStation.Artwork200x200;
            }
            // Stores the remote path; the getter can still return the local file while the status
            // is Complete.
            set
            {
                if (_radioStation.Artwork200x200 == value) return;

                _radioStation.Artwork200x200 = value;

                OnPropertyChanged("Artwork200x200");
                OnPropertyChanged("Thumb320Uri");
            }
        }

        public Uri Thumb320Uri
        {
            get
            {
                Uri url = null;

                if (!string.IsNullOrEmpty(this.Artwork200x200))
                {
                    // Replaces every "200" in the path, so ".../200x200/a.jpg" becomes
                    // ".../320x320/a.jpg".
                    string imgUrl = this.Artwork200x200.Replace("200", "320");
                    // TryCreate leaves url null when the string is not an absolute URI, so the
                    // property can return null.
                    Uri.TryCreate(imgUrl, UriKind.Absolute, out url);
                }

                return url;
            }
        }

        public DateTime? LastPlayed
        {
            get { return _radioStation.LastPlayed; }
            set
            {
                if (_radioStation.LastPlayed == value) return;

                _radioStation.LastPlayed = value;

                OnPropertyChanged("LastPlayed");
            }
        }

        #endregion
    }
}
