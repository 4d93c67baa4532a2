namespace Nokia.Media.MusicClient.Models.Radio.DataChargesWarning
{
    using System;
    using Nokia.Media.MusicClient.Translations;
    using Nokia.Music.Private.Types.Account;
    using Nokia.Utilities.Phone.Application;
    using Nokia.Utilities.Phone.Notification;

    /// <summary>
    /// Provides a model for showing the data charges warning.
    /// </summary>
    public class RadioDataChargesWarningModel : IRadioDataChargesWarningModel
    {
        /// <summary>
        /// Application settings key to say whether data charges warning has been shown.
        /// </summary>
        private const string DataChargesWarningShownKey = "dataChargesWarningShown";

        /// <summary>
        /// The index of the left button in the message box.
        /// </summary>
        private const int LeftButton = 0;

        /// <summary>
        /// Gets or sets the application dispatcher.
        /// </summary>
        [Inject]
        public IApplicationDispatcherService ApplicationDispatcher { protected get; set; }

        /// <summary>
        /// Gets or sets the application settings.
        /// </summary>
        [Inject]
        public IApplicationSettings ApplicationSettings { get; set; }

        /// <summary>
        /// Gets or sets the message box.
        /// </summary>
        [Inject]
        public IMessageBox MessageBox { protected get; set; }

        /// <summary>
        /// Gets or sets the navigation model.
        /// </summary>
        [Inject]
        public Utilities.Phone.Navigation.INavigationModel Navigation { protected get; set; }

        /// <summary>
        /// Gets or sets the Nokia Music Unlimited store model.
        /// </summary>
        [Inject]
        public Models.Store.IShouldShowStoreModel ShouldShowStoreModel { protected get; set; }

        /// <summary>
        /// Gets or sets the subscription.
        /// </summary>
        [Inject]
        public Models.Subscription.ISubscriptionTemp Subscription { protected get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether a warning has been displayed.
        /// </summary>
        public bool WarningAcknowledged
        {
            get
            {
                // Only the presence of the key counts, so any stored value, even false, marks the
                // warning as acknowledged.
                return this.ApplicationSettings.Contains(DataChargesWarningShownKey);
            }

            private set
            {
                this.ApplicationSettings.Set(DataChargesWarningShownKey, value);
            }
        }

        /// <summary>
        /// Ensures that an accept data charges warning has been displayed.
        /// </summary>
        public void EnsureDataChargesWarningAcknowledged()
        {
            // If the warning is shown again before the first box is dismissed, a second box can be
            // opened, because the flag is only set in the callback.
            if (!this.WarningAcknowledged)
            {
                string[] buttons = new string[]
                {
                    Resource.MessageBoxOkButton
                };

                this.MessageBox.BeginShow(
                    Translations.Resource.RadioDataChargeWarningHeader,
                    this.GetDataChargesWarningBodyText(),
                    buttons,
                    LeftButton,
                    this.DataChargesWarningCallback,
                    null);
            }
        }

        /// <summary>
        /// Handles the callback when the warning has been shown.
        /// </summary>
        /// <param name="result"> An object that references the asynchronous interaction.</param>
        private void DataChargesWarningCallback(IAsyncResult result)
        {
            int? clickedButtonIndex = this.MessageBox.EndShow(result);

            // EndShow returns null when the box is dismissed without a button, so the warning
            // stays unacknowledged and is shown again next time.
            if (clickedButtonIndex == LeftButton)
            {
                this.WarningAcknowledged = true;
            }
        }

        /// <summary>
        /// Gets the text to show during the data charges warning.
        /// </summary>
        /// <returns>The data charges warning text.</returns>
        private string GetDataChargesWarningBodyText()
        {
            // Active Unlimited subscribers, or users who may be offered the Unlimited store, get
            // only the base text; everyone else gets the skip text first, separated by a blank
            // line.
            if ((this.Subscription.Status == SubscriptionStatus.Active
                && this.Subscription.Type == SubscriptionType.UnlimitedMusic)
                || this.ShouldShowStoreModel.ShouldShowNmuStore)
            {
                return Translations.Resource.RadioDataChargeWarningBody;
            }
            else
            {
                return Translations.Resource.RadioDataChargeWarningBodySkip + Environment.NewLine +
                    Environment.NewLine + Translations.Resource.RadioDataChargeWarningBody;
            }
        }
    }
}
