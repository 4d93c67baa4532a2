/*
 * Converts an OPE purchase response into a PurchaseStatus and, for a completed purchase, a list of
 * purchased items, each with an id and a download URL. Items come from the delivery file list when
 * it has entries. Otherwise they come from a Base64 binary payload holding UTF-8 JSON, which is
 * parsed as an acquire-product response. Decoding and parsing failures are logged and leave
 * PurchasedItems null, which OpePaymentProcessor treats as a failed purchase.
 */
namespace Nokia.Media.MusicClient.Models.DownloadWorkflow.PaymentProcessing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Nokia.Media.AudioAgent.Core.Models.Logging;
    using Nokia.OPE.OpeUI.General;
    using Nokia.Service.Media.Types.Purchase;
    using Nokia.Utilities.Logging;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// 'PurchaseComplete' event context given to event handlers.
    /// </summary>
    public class PurchaseCompleteEventArgs : EventArgs
    {
        /// <summary>
        /// Used only to log decoding and parsing failures.
        /// </summary>
        private IMusicClientLogger _clientLogger;

        public PurchaseCompleteEventArgs(Nokia.OPE.OpeUI.Models.PurchaseProductResponse purchaseProductResponse, IMusicClientLogger clientLogger)
        {
            _clientLogger = clientLogger;

            // The response is dereferenced directly, so it must not be null; its Result alone
            // decides the status.
            switch (purchaseProductResponse.Result)
            {
                case PurchaseProductResult.Completed:
                    this.PurchaseStatus = Models.DownloadWorkflow.PaymentProcessing.PurchaseStatus.Success;
                    // Only a completed purchase reads items; cancelled and failed results leave
                    // PurchasedItems null.
                    this.ReadDownloadUrls(purchaseProductResponse);
                    break;

                case PurchaseProductResult.Cancelled:
                    this.PurchaseStatus = Models.DownloadWorkflow.PaymentProcessing.PurchaseStatus.Cancelled;
                    break;

                case PurchaseProductResult.Failed:
                    this.PurchaseStatus = Models.DownloadWorkflow.PaymentProcessing.PurchaseStatus.Error;
                    break;

                default:
                    // Any other result value throws, so a caller never receives an unmapped
                    // status.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public PurchaseStatus PurchaseStatus { get; set; }

        /// <summary>
        /// Null unless the purchase completed and items were found; it may be empty if a decoded
        /// response has no content links.
        /// </summary>
        public List<PurchasedItem> PurchasedItems { get; set; }

        private List<PurchasedItem> DeserialiseBinaryResponse(OPE.OpeLib.Models.DataTypes.Catalog.SciBinary binary)
        {
            string outputAsString;
            byte[] base64EncodedBytes;

            try
            {
                // Invalid Base64 throws FormatException, which is logged and returns null; valid
                // bytes are read as UTF-8 text.
                base64EncodedBytes = Convert.FromBase64String(binary.Value);
                outputAsString = System.Text.Encoding.UTF8.GetString(base64EncodedBytes, 0, base64EncodedBytes.Length);
            }
            catch (FormatException e)
            {
                _clientLogger.LogAsync(e, ClientLogCategory.Music, false);
                Logger.Error(this, "Binary response data from OPE does not appear to be a valid Base64 encoded string ({0})", binary.Value);
                return null;
            }

            AcquireProductResponse response;

            try
            {
                // The text must be a JSON object; malformed JSON and a NullReferenceException
                // raised while parsing are both logged and return null.
                var jsonObj = JObject.Parse(outputAsString);
                response = AcquireProductResponse.Parse(jsonObj);
            }
            catch (Newtonsoft.Json.JsonReaderException e)
            {
                var note = new KeyValuePair<string, string>("Note", "JSON encapsulated in response is not valid.");
                _clientLogger.LogAsync(e, ClientLogCategory.Music, false, note);
                Logger.Error(this, "JSON encapsulated in response is not valid - {0}", e.Message);
                return null;
            }
            catch (NullReferenceException e)
            {
                // For some reason, whenever a NullReferenceException is caught (even within a try-catch), a Max CPU issue is reported
                // to Watson. As a workaround, we can include the response in the log.
                var note = new KeyValuePair<string, string>("Note", "JSON encapsulated in response caused NullReferenceException (json response is populated and valid).");
                var jsonResponse = new KeyValuePair<string, string>("Json", outputAsString);
                _clientLogger.LogAsync(e, ClientLogCategory.Music, false, note, jsonResponse);
                Logger.Error(this, "JSON encapsulated in response caused NullReferenceException - {0}", e.Message);
                return null;
            }

            // Each content link becomes one item carrying the link's Id and Uri.
            return response.ContentLinks.Select(c => new PurchasedItem { Id = c.Id, Url = c.Uri }).ToList();
        }

        private void ReadDownloadUrls(Nokia.OPE.OpeUI.Models.PurchaseProductResponse purchaseProductResponse)
        {
            if (purchaseProductResponse != null && purchaseProductResponse.DeliveryInformation != null)
            {
                // The file list wins when it has at least one entry; an empty or null list falls
                // through to the binary payload.
                if (purchaseProductResponse.DeliveryInformation.Files != null && purchaseProductResponse.DeliveryInformation.Files.Count > 0)
                {
                    // File entries carry the item id in Description and the URL in Source.
                    this.PurchasedItems = purchaseProductResponse.DeliveryInformation.Files.Select(sf => new PurchasedItem { Id = sf.Description, Url = sf.Source }).ToList();
                }
                else if (purchaseProductResponse.DeliveryInformation.Binary != null)
                {
                    this.PurchasedItems = DeserialiseBinaryResponse(purchaseProductResponse.DeliveryInformation.Binary);
                }
            }
        }
    }

    /// <summary>
    /// Id and download URL of one purchased track; OpePaymentProcessor creates downloads from
    /// these.
    /// </summary>
    public class PurchasedItem
    {
        public string Id { get; set; }

        public string Url { get; set; }
    }
}
