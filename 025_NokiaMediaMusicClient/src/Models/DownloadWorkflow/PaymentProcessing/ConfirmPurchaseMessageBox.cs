namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing
{
    using System;
    using System.Text;
    using Nokia.Media.MusicClient.Models.Account;
    using Nokia.Media.MusicClient.Models.Environment;
    using Nokia.Service.Media.Types.Store;
    using Nokia.Utilities.Phone.Notification;
    using Translations;

    /// <summary>
    /// Class responsible for creating the confirm purchase message box.
    /// </summary>
    public sealed class ConfirmPurchaseMessageBox : IConfirmPurchaseMessageBox
    {
        [Inject]
        public IMessageBox MessageBox { private get; set; }

        [Inject]
        public ISignInManager SignInManager { private get; set; }

        
        [Inject]
        public IStoreSettings StoreSettings { private get; set; }


        /// <summary>
        /// Adds the text to confirm the purchase to a message box and shows it.
        /// </summary>
        /// <param name="storeItem">
        /// The <see cref="IStoreSong"/> to buy.
        /// </param>
        /// <param name="isNmuMode">
        /// The isNMuMode parameter is used to flag the application if it should use the NMU capacity 
        /// instead of the credits.
        /// </param>
        /// <param name="callback">
        /// The callback function when the caller completes processing.
        /// </param>
        public void ConfirmPurchase(IStoreDownloadableItem storeItem, bool isNmuMode, AsyncCallback callback)
        {
            // Lines are song or album name, artist, track count, then price and credit balance
            // unless NMU mode hides the money lines.
            var sb = new StringBuilder();
            
            var storeSong = storeItem as IStoreSong;
            if (storeSong != null)
            {
                sb.AppendLine(storeSong.Name);
                sb.AppendLine(storeSong.ArtistName);
                sb.AppendLine(Resource.ConfirmPurchaseTracksSingular);

                if (!isNmuMode)
                {
                    sb.AppendLine();
                    sb.AppendLine(storeSong.PriceValue.ToString(this.StoreSettings.Configuration.CurrencyFormat));
                }
            }
            else
            {
                var storeAlbum = storeItem as IStoreAlbum;
                if (storeAlbum != null)
                {
                    sb.AppendLine(storeAlbum.Name);
                    sb.AppendLine(storeAlbum.ArtistName);
                    // AppendFormat adds no line break, so the AppendLine below ends the track
                    // count line before the price.
                    sb.AppendFormat(Resource.ConfirmPurchaseTracksPlural, storeAlbum.TrackCount);

                    if (!isNmuMode)
                    {
                        sb.AppendLine();
                        sb.AppendLine(storeAlbum.PriceValue.ToString(this.StoreSettings.Configuration.CurrencyFormat));
                    }
                }
                else
                {
                    // Only songs and albums can be confirmed; any other item type throws before
                    // the box is shown.
                    throw new NotSupportedException("Unknown product type");
                }
            }

            if (!isNmuMode)
            {
                sb.AppendLine();
                sb.AppendFormat(
                    Resource.ConfirmPurchaseCreditBalance,
                    SignInManager.CreditEstimate.ToString(this.StoreSettings.Configuration.CurrencyFormat));
            }

            var titleText = isNmuMode ? Resource.ConfirmNmuPurchaseTitle : Resource.ConfirmPurchaseTitle;
            // The buttons are OK then Cancel, and index 0 makes OK the default.
            MessageBox.BeginShow(titleText, sb.ToString(), new[] { Resource.MessageBoxOkButton, Resource.ApplicationButtonCancel }, 0, callback);
        }
    }
}
