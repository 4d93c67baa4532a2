namespace Nokia.OPE.OpeUI.Models
{
    using System.Text;
    using Nokia.OPE.OpeLib;
    using Nokia.OPE.OpeLib.General;
    using Nokia.OPE.OpeLib.Models;
    using Nokia.OPE.OpeLib.RequestInfo;
    using Nokia.OPE.OpeLib.Utilities;
    using Nokia.OPE.OpeUI.Localization;

    /// <summary>
    /// Called when this instrument has been deleted.
    /// </summary>
    /// <param name="checkoutInstrument">The instrument that has been deleted.</param>
    public delegate void CheckoutInstrumentDelegate(CheckoutInstrument checkoutInstrument);

    /// <summary>
    /// Represents a instrument in the store.
    /// </summary>
    public class CheckoutInstrument : BaseModel
    {
        /// <summary>
        /// Backs the AuthorizationRequiresCSC property.
        /// </summary>
        private bool authorizationRequiresCsc;

        /// <summary>
        /// Backs the CSC property.
        /// </summary>
        private string csc;

        /// <summary>
        /// Backs the ErrorDetail property.
        /// </summary>
        private string errorDetail;

        /// <summary>
        /// Backs the ErrorText property.
        /// </summary>
        private string errorText;

        /// <summary>
        /// Backs the ErrorTitle property.
        /// </summary>
        private string errorTitle;

        /// <summary>
        /// Backs the Id property.
        /// </summary>
        private string id;

        /// <summary>
        /// Backs the Validation property.
        /// </summary>
        private InstrumentValidation instrumentValidation;

        /// <summary>
        /// Backs the IsDeleting property.
        /// </summary>
        private bool isDeleting;

        /// <summary>
        /// Backs the MaskedNumber property.
        /// </summary>
        private string maskedNumber;

        /// <summary>
        /// Backs the Nickname property
        /// </summary>
        private string nickname;

        /// <summary>
        /// Backs the PaymentMethodType property.
        /// </summary>
        private PaymentMethodType? paymentMethodType;

        /// <summary>
        /// Occurs when a instrument is deleted.
        /// </summary>
        public event CheckoutInstrumentDelegate Deleted;

        /// <summary>
        /// Gets or sets a value indicating whether this instance requires a CSC for authorization.
        /// </summary>
        /// <value>
        /// True if this instance requires a CSC to be entered; otherwise, false.
        /// </value>
        public bool AuthorizationRequiresCSC 
        { 
            get 
            {                 
                return this.authorizationRequiresCsc;
            } 

            set
            { 
                if (value != this.authorizationRequiresCsc) 
                { 
                    this.authorizationRequiresCsc = value; 
                    this.RaisePropertyChanged("AuthorizationRequiresCSC"); 
                } 
            } 
        }

        /// <summary>
        /// Gets or sets the CSC.
        /// </summary>
        /// <value>
        /// The CSC.
        /// </value>
        public string CSC 
        { 
            get 
            { 
                return this.csc;
            } 

            set 
            { 
                if (value != this.csc) 
                { 
                    this.csc = value; 
                    this.RaisePropertyChanged("CSC"); 
                } 
            } 
        }

        /// <summary>
        /// Gets or sets the error detail.
        /// </summary>
        /// <value>
        /// The error detail.
        /// </value>
        public string ErrorDetail 
        { 
            get 
            { 
                return this.errorDetail;
            }

            set 
            { 
                if (value != this.errorDetail) 
                { 
                    this.errorDetail = value;
                    this.RaisePropertyChanged("ErrorDetail"); 
                } 
            } 
        }

        /// <summary>
        /// Gets or sets the error text.
        /// </summary>
        /// <value>
        /// The error text.
        /// </value>
        public string ErrorText 
        { 
            get 
            { 
                return this.errorText; 
            } 

            set 
            { 
                if (value != this.errorText) 
                { 
                    this.errorText = value;
                    this.RaisePropertyChanged("ErrorText"); 
                } 
            } 
        }

        /// <summary>
        /// Gets or sets the error title.
        /// </summary>
        /// <value>
        /// The error title.
        /// </value>
        public string ErrorTitle 
        { 
            get 
            { 
                return this.errorTitle; 
            } 

            set 
            { 
                if (value != this.errorTitle) 
                { 
                    this.errorTitle = value;
                    this.RaisePropertyChanged("ErrorTitle"); 
                } 
            } 
        }
     
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public string Id 
        { 
            get 
            { 
                return this.id; 
            } 

            set 
            { 
                if (value != this.id) 
                { 
                    this.id = value; 
                    this.RaisePropertyChanged("Id"); 
                } 
            } 
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is deleting.
        /// </summary>
        /// <value>
        /// True if this instance is deleting; otherwise, false.
        /// </value>
        public bool IsDeleting 
        { 
            get 
            { 
                return this.isDeleting; 
            } 

            set 
            { 
                if (value != this.isDeleting) 
                { 
                    this.isDeleting = value; 
                    this.RaisePropertyChanged("IsDeleting"); 
                } 
            } 
        }

        /// <summary>
        /// Gets or sets the masked number.
        /// </summary>
        /// <value>The masked number.</value>
        public string MaskedNumber 
        { 
            get 
            { 
                return this.maskedNumber; 
            } 

            set 
            { 
                if (value != this.maskedNumber) 
                { 
                    this.maskedNumber = value; 
                    this.RaisePropertyChanged("MaskedNumber"); 
                } 
            } 
        }

        /// <summary>
        /// Gets or sets the nickname.
        /// </summary>
        /// <value>
        /// The nickname.
        /// </value>
        public string Nickname 
        { 
            get 
            {
                return this.nickname; 
            } 

            set 
            { 
                if (value != this.nickname) 
                { 
                    this.nickname = value; 
                    this.RaisePropertyChanged("Nickname"); 
                } 
            } 
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        public PaymentMethodType? Type 
        {
            get
            {
                return this.paymentMethodType;
            }

            set 
            {
                if (value != this.paymentMethodType) 
                { 
                    this.paymentMethodType = value; 
                    this.RaisePropertyChanged("Type"); 
                } 
            } 
        }

        /// <summary>
        /// Gets or sets the card code.
        /// </summary>
        /// <value>The card code.</value>
        public InstrumentValidation Validation 
        { 
            get 
            { 
                return this.instrumentValidation; 
            } 

            set 
            { 
                if (value != this.instrumentValidation) 
                { 
                    this.instrumentValidation = value; 
                    this.RaisePropertyChanged("Validation"); 
                } 
            } 
        }

        /// <summary>
        /// Deletes this instrument.
        /// </summary>
        public void Delete()
        {
            // The nickname is written to the log; the card number is not.
            Logger.GetInstance().AddEntry(string.Format("Deleting card: {0}", this.Nickname), "OpeUI/CheckoutViewModel-> ");

            // Set before the request so the view can show progress; only the failure cases below
            // clear it.
            this.IsDeleting = true;            
            
            var ope = Kernel.Ope;

            // The handler is attached for a single response and detached when that response
            // arrives, so each Delete call needs its own subscription.
            ope.DeleteStoredInstrumentResponse += this.DeleteResponse;

            ope.DeleteStoredInstrument(new DeleteCardRequestParams()
            {
                InstrumentId = this.Id
            });
        }

        /// <summary>
        /// Returns a copy of this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        internal CheckoutInstrument GetCopy()
        {
            // A shallow copy: reference fields such as Validation are shared with the copy, and so
            // are the handlers on the Deleted event.
            return (CheckoutInstrument)this.MemberwiseClone();
        }

        /// <summary>
        /// Deletes the response.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="status">The status.</param>
        private void DeleteResponse(DeleteStoredInstrumentResponse response, ResponseStatus status)
        {
            Logger.GetInstance().AddEntry(string.Format("Delete Card status: {0} and result: {1}", status, response != null ? response.Result.ToString() : null), "OpeUI/CheckoutViewModel-> ");

            // Detaches first so a later response for another instrument does not reach this
            // handler.
            Kernel.Ope.DeleteStoredInstrumentResponse -= this.DeleteResponse;

            switch (status)
            {
                case ResponseStatus.HttpConnectionError:
                    this.IsDeleting = false;
                    Kernel.MessageBox.BeginShow(OpeLocalizationStrings.NetworkUnavailableErrorTitle, OpeLocalizationStrings.NetworkUnavailableErrorText, null);
                    break;
                case ResponseStatus.UnspecifiedError:
                    this.IsDeleting = false;
                    Kernel.MessageBox.BeginShow(OpeLocalizationStrings.ServiceErrorTitle, OpeLocalizationStrings.ServiceErrorText, null);            
                    break;
                case ResponseStatus.OpeError:
                    this.IsDeleting = false;
                    // The response is only read here for validation errors, where the service
                    // message is shown to the buyer.
                    Kernel.MessageBox.BeginShow(response.ErrorTitle, response.ErrorText, null);
                    break; 
                // Parse errors clear the deleting flag without showing a message.
                case ResponseStatus.ServerError:
                    this.IsDeleting = false;                  
                    break;              
            }

            // Deleted is raised for every status, failures included; listeners have to check
            // IsDeleting or the outcome themselves.
            if (this.Deleted != null)
            {
                this.Deleted(this);
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>CheckoutInstrument</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Id: " + this.id);
            sb.AppendLine("Nickname: " + this.nickname);
            sb.AppendLine("Masked Number: " + this.maskedNumber);
            sb.AppendLine("Type: " + this.paymentMethodType.ToString());

            // The error lines are only written when an error detail is present.
            if (!string.IsNullOrEmpty(this.errorDetail))
            {
                sb.AppendLine("Error Detail: " + this.errorDetail);
                sb.AppendLine("Error Title: " + this.errorTitle);
                sb.AppendLine("Error Text: " + this.errorText);
            }

            return sb.ToString();
        }
    }
}
