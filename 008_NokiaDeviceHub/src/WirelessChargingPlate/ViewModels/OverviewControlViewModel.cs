namespace Nokia.DeviceHub.WirelessChargingPlate.ViewModels
{
    using Models;
    using System;
    using System.Device.Location;
    using Utils;
    using AvailabilityStatusType = DeviceHub.Models.AvailabilityStatusType;
    using Resx = L10n.Resx;

    /// <summary>
    /// Contains data for the overview page.
    /// </summary>
    public class OverviewControlViewModel : NotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// The Charging Plate's model.
        /// </summary>
        private readonly IModel _model;

        /// <summary>
        /// Stores the connection status text.
        /// </summary>
        private string _connectionStatusText;

        /// <summary>
        /// Stores the additional status text.
        /// </summary>
        private string _additionalStatusText;

        /// <summary>
        /// Stores the last seen status text.
        /// </summary>
        private string _lastSeenStatusText;

        /// <summary>
        /// Stores the hyperlink associated with the last seen status.
        /// </summary>
        private string _lastSeenMapLinkText;

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="OverviewControlViewModel"/> class.
        /// </summary>
        /// <param name="model">The Charging Plate's model.</param>
        public OverviewControlViewModel(IModel model)
        {
            // HasLastSeenInfo compares against the empty string, and null is not equal to it.
            // Starting empty keeps the last-seen box hidden until real text arrives.
            this.LastSeenStatusText = string.Empty;
            this._model = model;
            this._model.PropertyChanged += OnModelPropertyChanged;
        }

        /// <summary>
        /// Action to open map. 
        /// </summary>
        public Action LastSeenTappedAction;

        /// <summary>
        /// Disposes the allocated resources.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the allocated resources.
        /// </summary>
        /// <param name="disposing">If <c>true</c>
        /// managed resources should be disposed; otherwise, only
        /// unmanaged resources should be released.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Only the subscription is released here; this class does not dispose the model.
            if (disposing && this._model != null)
            {
                this._model.PropertyChanged -= OnModelPropertyChanged;
            }
        }

        /// <summary>
        /// Called when the model's properties have changed.
        /// </summary>
        /// <param name="sender">The object sending this event.</param>
        /// <param name="e">An <see cref="System.ComponentModel.PropertyChangedEventArgs"/>
        /// instance containing the event data.</param>
        private void OnModelPropertyChanged(
            object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Every model property change, whatever its name, recomputes both texts, so new model
            // properties need no wiring here.
            this.SetConnectionStatusText();
            this.SetAdditionalStatusText();
        }

        /// <summary>
        /// Initializes the overview control view model.
        /// </summary>
        public void Initialize()
        {
            // This runs before the two calls below, so a tap action SetLastSeenInfo sets during
            // them replaces this empty one.
            LastSeenTappedAction = () =>
                {
                };
            this.SetConnectionStatusText();
            this.SetAdditionalStatusText();
        }

        /// <summary>
        /// Sets the text to be displayed in the additional status box.
        /// </summary>
        private void SetAdditionalStatusText()
        {
            // Unavailable and Disconnected show last-seen data. Connecting clears both boxes.
            // Connected and any other status show the night-mode or light-off message.
            switch (this._model.Status)
            {
                    //// Show Last Seen Data
                case AvailabilityStatusType.Unavailable:
                case AvailabilityStatusType.Disconnected:
                    this.AdditionalStatusText = string.Empty;
                    // When LastSeenInfo is null nothing is written, so the last-seen text from an
                    // earlier disconnect stays as it was.
                    this.SetLastSeenInfo();
                    break;

                case AvailabilityStatusType.Connecting:
                    this.LastSeenStatusText = string.Empty;
                    this.AdditionalStatusText = string.Empty;
                    break;
                default:
                    this.LastSeenStatusText = string.Empty;
                    // Night mode takes precedence, so the light-off text never shows while the
                    // plate is in night mode.
                    if (this._model.IsInNightMode)
                    {
                        this.AdditionalStatusText =
                            Resx.AppResources.NLNokiaDeviceHubNightModeOnText;
                    }
                    else
                    {
                        // Only a brightness of exactly 0 shows the light-off text; any other value
                        // leaves the box empty.
                        this.AdditionalStatusText =
                            this._model.LightBrightness == 0 ?
                            Resx.AppResources.NLNokiaDeviceHubLightOffText :
                            string.Empty;
                    }

                    break;
            }
        }

        /// <summary>
        /// Sets the text to be displayed in the connection status box.
        /// </summary>
        private void SetConnectionStatusText()
        {
            // Disconnected, Connecting and any other status fall to the not-connected text.
            switch (this._model.Status)
            {
                case AvailabilityStatusType.Unavailable:
                    this.ConnectionStatusText =
                        Resx.AppResources.NLNokiaDeviceHubNotAvailableStatusText;
                    break;
                case AvailabilityStatusType.Connected:
                case AvailabilityStatusType.Paired:
                    this.ConnectionStatusText =
                        Resx.AppResources.NLNokiaDeviceHubConnectedStatusText;
                    break;
                default:
                    this.ConnectionStatusText =
                        Resx.AppResources.NLNokiaDeviceHubNotConnectedStatusText;
                    break;
            }
        }

        #region LastSeenInformation

        /// <summary>
        /// Sets the text to be displayed in the last seen information box.
        /// </summary>
        private void SetLastSeenInfo()
        {
            //// The format of the last seen information is as follows:
            ////
            //// 1. message (date and time only)
            //// 2. message (date and time) and coordinates (latitude and longitude)
            //// 3. message (date and time), coordinates (latitude and longitude) and 
            ////    address (full geo-info)
            ////
            //// The following is the message format:
            ////
            //// LastSeen: From {0} since {1}
            ////      {0} - date and time=> mm/dd/yyyy hh:mm
            ////      {1} - time lapsed => hh:mm:ss
            ////      Example: LastSeen: From 11/21/2012 7:00 PM since 00:34:23
            ////
            //// Address Format:
            ////    Structure of the address
            ////
            ////    Location {0}
            ////                {0} - location - the actual address value
            ////
            //// Coordinates Format:
            ////    Structure of the coordinates
            ////    Location ({0}, {1})
            ////
            ////    {0} Latitude
            ////    {1} Longitude
            if (this._model.LastSeenInfo != null)
            {
                L10nStringBuilder stringBuilder = new L10nStringBuilder();
                // A missing address becomes empty. The link text is then never null, and the
                // builder is told there is no address.
                string address = this._model.LastSeenInfo.Item3 ?? string.Empty;
                string lastseenStatusText = stringBuilder.BuildLastSeenInfoText(
                                                     this._model.LastSeenInfo.Item1,
                                                     !string.IsNullOrEmpty(address));

                // The built text is used as a format string and {0} is filled with an empty
                // string. A placeholder numbered 1 or higher, or a stray brace, makes
                // string.Format throw FormatException.
                this.LastSeenStatusText = string.Format(lastseenStatusText, string.Empty);
                this.LastSeenMapLinkText = address;
                // The action reads LastSeenInfo and DeviceName from the model at tap time, not
                // when it is built here.
                this.LastSeenTappedAction = () =>
                {
                    // default(GeoCoordinate) is null, so the map opens only when the last-seen
                    // entry carries a coordinate.
                    if (this._model.LastSeenInfo.Item2 != default(GeoCoordinate))
                    {
                        Helper.ShowMap(this._model.LastSeenInfo.Item2,
                        this._model.DeviceName);
                    }
                };
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the connection status text.
        /// </summary>
        /// <value>The connection status text.</value>
        public string ConnectionStatusText
        {
            get
            {
                return this._connectionStatusText;
            }

            set
            {
                this._connectionStatusText = value;
                // Raises the change even when the value is the same as before.
                this.OnPropertyChanged("ConnectionStatusText");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has additional status.
        /// </summary>
        /// <value><c>true</c> if this instance has additional status; otherwise, <c>false</c>.
        /// </value>
        public bool HasAdditionalStatus
        {
            get
            {
                // Only the exact empty string reports false; a null text counts as having status.
                return this.AdditionalStatusText != string.Empty;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has last seen info.
        /// </summary>
        /// <value><c>true</c> if this instance has last seen info; otherwise, <c>false</c>.</value>
        public bool HasLastSeenInfo
        {
            get
            {
                return this.LastSeenStatusText != string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the additional status text.
        /// </summary>
        /// <value>The additional status text.</value>
        public string AdditionalStatusText
        {
            get
            {
                return this._additionalStatusText;
            }

            set
            {
                this._additionalStatusText = value;
                this.OnPropertyChanged("AdditionalStatusText");
                // HasAdditionalStatus has no setter, so it is announced together with the text it
                // is derived from.
                this.OnPropertyChanged("HasAdditionalStatus");
            }
        }

        /// <summary>
        /// Gets or sets the last seen status text.
        /// </summary>
        /// <value>The last seen status text.</value>
        public string LastSeenStatusText
        {
            get
            {
                return this._lastSeenStatusText;
            }

            set
            {
                this._lastSeenStatusText = value;
                this.OnPropertyChanged("LastSeenStatusText");
                // HasLastSeenInfo is derived from this text and is announced together with it.
                this.OnPropertyChanged("HasLastSeenInfo");
            }
        }

        /// <summary>
        /// Gets or sets the last seen information with link text.
        /// </summary>
        /// <value>The last seen status text.</value>
        public string LastSeenMapLinkText
        {
            get
            {
                return this._lastSeenMapLinkText;
            }

            set
            {
                this._lastSeenMapLinkText = value;
                this.OnPropertyChanged("LastSeenMapLinkText");
            }
        }

        #endregion
    }
}
