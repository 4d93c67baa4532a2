using System;
using Nokia.Media.MusicClient.Models.DownloadWorkflow;
using Nokia.Music;
using Nokia.Utilities.Phone.Application;
using Nokia.Utilities.Phone.Device;

namespace Nokia.Media.MusicClient.ViewModels.DownloadManager
{
    /// <summary>
    /// This is a view-model class, just for the UI display purpose.
    /// </summary>
    public sealed class DownloadManagerEntry : ViewModelEntryWithDownloadBase
    {
        /// <summary>
        /// Used to check external power when deciding whether retry is offered.
        /// </summary>
        private readonly IDeviceInfo deviceInfo;
        
        private bool allowRemove;

        private bool allowRetry;

        private string downloadText;

        private bool showMenu;

        public DownloadManagerEntry(IApplicationDispatcherService dispatcher, IDeviceInfo deviceInfo)
            : base(dispatcher)
        {
            // Remove is offered until the first state change recalculates the menu.
            allowRemove = true;
            this.deviceInfo = deviceInfo;
        }

        public bool AllowRemove
        {
            get
            {
                return allowRemove;
            }

            private set
            {
                if (allowRemove != value)
                {
                    allowRemove = value;
                    RaisePropertyChanged("AllowRemove");
                }
            }
        }

        public bool AllowRetry
        {
            get
            {
                return allowRetry;
            }

            private set
            {
                if (allowRetry != value)
                {
                    allowRetry = value;
                    RaisePropertyChanged("AllowRetry");
                }
            }
        }

        /// <summary>
        /// This property is used to display the artist's name for each item.
        /// </summary>
        public string ArtistName
        {
            get
            {
                // Name, ArtistName and Artwork120x120 read through Download and throw if no
                // download is attached.
                return Download.ArtistName;
            }
        }

        /// <summary>
        /// This property returns the URL of 120x120 version of the artwork.
        /// </summary>
        public string Artwork120x120
        {
            get
            {
                return Download.Artwork120x120;
            }
        }

        /// <summary>
        /// This property is used to display the download status under the song name for each item.
        /// </summary>
        public string DownloadText
        {
            get
            {
                return downloadText;
            }

            private set
            {
                if (downloadText != value)
                {
                    downloadText = value;
                    RaisePropertyChanged("DownloadText");
                }
            }
        }

        /// <summary>
        /// This property is used to display the song's name for each item.
        /// </summary>
        public String Name
        {
            get
            {
                return Download.Name;
            }
        }

        public bool ShowMenu
        {
            get
            {
                return showMenu;
            }

            private set
            {
                if (showMenu != value)
                {
                    showMenu = value;
                    RaisePropertyChanged("ShowMenu");
                }
            }
        }
        protected override void AssignStateMessage(Models.DownloadWorkflow.IDownload download)
        {
            // The text depends on both state and completion type, so song and album downloads can
            // show different wording for the same state.
            DownloadText = DownloadState.GetDownloadManagerStateText(DownloadCompletionType);
            CalculateContextMenuState();
        }

        /// <summary>
        /// Recomputed on every non-NotStarted state change; a change in power state alone does not
        /// update AllowRetry until the next state change.
        /// </summary>
        private void CalculateContextMenuState()
        {
            AllowRemove = !DownloadState.IsSuppressRemoveState();
            // Whether retry is allowed depends on the state and on whether the phone is on
            // external power.
            AllowRetry = DownloadState.IsRetryAllowed(deviceInfo.IsOnExternalPower);
            
            // The context menu is hidden when it would have no options.
            ShowMenu = AllowRemove || AllowRetry;
        }
    }
}
