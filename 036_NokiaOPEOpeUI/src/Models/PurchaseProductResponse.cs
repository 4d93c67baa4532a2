namespace Nokia.OPE.OpeUI.Models
{
    using System.Linq;
    using System.Text;
    using Nokia.OPE.OpeLib.Models.DataTypes.Catalog;
    using Nokia.OPE.OpeUI.General;

    /// <summary>
    /// This holds the purchase outcome handed back to the caller through NotifyParent.
    /// </summary>
    public class PurchaseProductResponse
    {
        /// <summary>
        /// Gets or sets the delivery information.
        /// </summary>
        /// <value>
        /// The delivery information.
        /// </value>
        public SciDeliveryInformation DeliveryInformation { get; set; }

        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>
        /// The result.
        /// </value>
        public PurchaseProductResult Result { get; set; }

        /// <summary>
        /// Gets or sets the transaction id.
        /// </summary>
        /// <value>
        /// The transaction id.
        /// </value>
        public string TransactionId { get; set; }

        /// <summary>
        /// Prints the response string.
        /// </summary>
        /// <returns> string representing all field in string object </returns>
        internal string PrintString()
        {
            StringBuilder response = new StringBuilder();
            response.Append("Result: ");
            response.AppendLine(Result.ToString());
            if (!string.IsNullOrEmpty(TransactionId))
            {
                response.Append("TransactionId: ");
                response.AppendLine(TransactionId);
            }

            if (DeliveryInformation != null)
            {
                // A binary delivery takes precedence, so file URLs are not printed when Binary is
                // set.
                if (DeliveryInformation.Binary != null)
                {
                    response.Append("Binary: ");
                    response.AppendLine(DeliveryInformation.Binary.Value);
                }
                else
                {
                    // The label is written even when the file list is null or empty, and the file
                    // sources follow it with one per line.
                    response.Append("Delivery Urls: ");
                    if (DeliveryInformation.Files != null && DeliveryInformation.Files.Count > 0)
                    {
                        foreach (SciFile file in DeliveryInformation.Files)
                        {
                            response.AppendLine(file.Source);
                        }
                    }
                }
            }

            return response.ToString();
        }
    }
}
