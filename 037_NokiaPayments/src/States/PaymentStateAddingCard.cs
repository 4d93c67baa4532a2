namespace Nokia.Payments.States
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using PaymentService.ServiceModels;
    using PaymentService.XmlData;

    /// <summary>
    /// The state representing the payment flow in which a card is being added to
    /// an account.
    /// </summary>
    /// <remarks>
    /// Once a card is successfully added, an attempt is made to make a payment.
    /// <seealso cref="Nokia.Payments.States.PaymentStatePaymentInProgress"/>.
    /// </remarks>
    public sealed class PaymentStateAddingCard : PaymentStateAddCardBase
    {
        private CreditCard _creditCard;

        /// <summary>
        /// Gets the friendly identifier for this state, mostly for debugging.
        /// </summary>
        public override string Name
        {
            get { return "PaymentStateAddingCard"; }
        }

        /// <summary>
        /// Gets or sets the credit card that is currently being added.
        /// </summary>
        public CreditCard CreditCard
        {
            get { return this._creditCard; }
            set { SetProperty(ref this._creditCard, value); }
        }

        /// <summary>
        /// Attempts to add the card by firing off a network request and returns the
        /// state to move to next depending on the results.
        /// </summary>
        /// <returns>After the request is completed <see cref="Nokia.Payments.States.PaymentStateCardPurchase"/>
        /// <remarks>
        /// If the card isn't added successfully and the error/response code, <see cref="PaymentService.XmlData.AddCardResultType"/>
        /// is Fail, then a <see cref="Nokia.Payments.States.PaymentStateAddCard"/>
        /// state is returned along with properties containing the error details.
        /// An error of any type other than Fail is considered catastrophic and results
        /// in a <see cref="Nokia.Payments.States.PaymentStateAddCardFail"/> state with
        /// the <see cref="Nokia.Payments.States.PaymentStateAddCardFail.AllowPaymentRestart"/>
        /// property set to whether the user has existing cards.
        /// </remarks>
        /// </returns>
        public override async Task<IPaymentState> ExecuteAsync()
        {
            // The card is sent as held at this moment; a copy placed on the next state below
            // carries the same reference back to the add card form.
            var response = await this.PaymentService.AddCardAsync(this.CreditCard);

            // All three checks must pass: a transport success with a missing payload, or a payload
            // whose result is not Success, is still treated as a failure.
            if (response.Status == CallState.OK
                && response.Payload != null
                && response.Payload.result == AddCardResultType.Success)
            {
                return this.PaymentStateFactory.Create<PaymentStateCardPurchase>();
            }
            else
            {
                // Logged for every failure path, before deciding whether the user can correct the
                // input or the error is fatal.
                Logging.Logger.Error(this, "AddCardAsync failed, errorTitle: {0}, errorText: {1}", response.ErrorTitle, response.ErrorText);

                // Only a Fail result can lead back to the form; any other result, or no payload at
                // all, falls through to the fatal branch.
                if (response.Payload != null && response.Payload.result == AddCardResultType.Fail)
                {
                    Logging.Logger.Debug(this, "OPE response result: {0}", response.Payload.result);
                    LogErrors("CardError", response.Payload.CardErrors);
                    LogErrors("AddressError", response.Payload.AddressErrors);

                    // An invalid card type cannot be corrected by editing fields, so that one
                    // error is treated as fatal even though the result is Fail. A null error list
                    // counts as correctable.
                    if (response.Payload.CardErrors == null || !response.Payload.CardErrors.Any(e => { return e.id == ErrorIdType.type && e.code == ErrorCodeType.Invalid; }))
                    {
                        Logging.Logger.Info(this, "Validation error(s) returned from service, sending user back to AddCard state");
                        // The new form state is given the entered card, addresses and existing
                        // card flag so the user does not have to retype everything.
                        PaymentStateAddCard fieldFailState = this.PaymentStateFactory.Create<PaymentStateAddCard>();
                        fieldFailState.Addresses = this.Addresses;
                        fieldFailState.CreditCard = this.CreditCard;
                        fieldFailState.UserHasExistingCards = this.UserHasExistingCards;

                        // The error flags are only ever set to true here, never cleared, because
                        // the state is freshly created for each failure.
                        this.DecideOnCardFieldFailureReason(fieldFailState, response.Payload.CardErrors);
                        this.DecideOnAddressFieldFailureReason(fieldFailState, response.Payload.AddressErrors);
                        return fieldFailState;
                    }
                }

                // Reached both for non Fail results and for a Fail caused by an invalid card type.
                Logging.Logger.Info(this, "Error is fatal, sending user to failure state");
                PaymentStateAddCardFail failState = this.PaymentStateFactory.Create<PaymentStateAddCardFail>();
                // A user who already has cards may restart payment with one of them; a user with
                // none cannot.
                failState.AllowPaymentRestart = this.UserHasExistingCards;
                failState.ServiceErrorTitle = response.ErrorTitle;
                failState.ServiceErrorText = response.ErrorText;
                return failState;
            }
        }

        /// <summary>
        /// Maps service error ids onto the form's per-field flags. Ids not listed are ignored, so a
        /// Fail may return the user to the form with no field marked.
        /// </summary>
        private void DecideOnCardFieldFailureReason(PaymentStateAddCard addCardState, IEnumerable<ErrorType> errors)
        {
            if (errors == null)
            {
                return;
            }

            foreach (var error in errors)
            {
                switch (error.id)
                {
                    case ErrorIdType.cardHolderName:
                        addCardState.CardHolderNameError = true;
                        break;
                    case ErrorIdType.cardNumber:
                        addCardState.CardNumberError = true;
                        break;
                    // Month and year errors share one flag because the form shows expiry as a
                    // single field.
                    case ErrorIdType.expirationMonth:
                        addCardState.CardExpirationError = true;
                        break;
                    case ErrorIdType.expirationYear:
                        addCardState.CardExpirationError = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Same rules as the card mapping: a null list leaves every flag untouched, and unlisted
        /// ids are skipped.
        /// </summary>
        private void DecideOnAddressFieldFailureReason(PaymentStateAddCard addCardState, IEnumerable<ErrorType> errors)
        {
            if (errors == null)
            {
                return;
            }

            foreach (var error in errors)
            {
                switch (error.id)
                {
                    case ErrorIdType.line1:
                        addCardState.AddressLine1Error = true;
                        break;
                    case ErrorIdType.line2:
                        addCardState.AddressLine2Error = true;
                        break;
                    case ErrorIdType.city:
                        addCardState.AddressCityError = true;
                        break;
                    case ErrorIdType.state:
                        addCardState.AddressStateError = true;
                        break;
                    case ErrorIdType.postCode:
                        addCardState.AddressPostcodeError = true;
                        break;
                    case ErrorIdType.taxId:
                        addCardState.AddressTaxIdError = true;
                        break;
                }
            }
        }

        /// <summary>
        /// Debug logging only; a null list is skipped so the callers need no checks of their own.
        /// </summary>
        private void LogErrors(string errorSource, IEnumerable<ErrorType> errors)
        {
            if (errors == null)
            {
                return;
            }

            foreach (var error in errors)
            {
                Logging.Logger.Debug(this, "{0}: {1} {2}", errorSource, error.id, error.code);
            }
        }
    }
}
