using Nokia.Music.Private;
using System;
using Nokia.Payments.Products;
using Nokia.Payments.Validation;
using Nokia.Payments.PaymentService;
using Nokia.Payments.Logging;

namespace Nokia.Payments.States
{
    /// <summary>
    /// The state factory. Responsible for returning the next state the payment subsystem 
    /// should move to.
    /// </summary>
    public sealed class PaymentStateFactory : IPaymentStateFactory
    {
        /// <summary>
        /// Most states require a base payment account which they extend with their new functionality.
        /// This is the base account.
        /// </summary>
        public IPaymentAccount PaymentAccount { get; private set; }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="paymentAccount"></param>
        /// <param name="paymentService"></param>
        /// <param name="musicClientFactory"></param>
        public PaymentStateFactory(IPaymentAccount paymentAccount, IPaymentService paymentService, IMusicClientFactory musicClientFactory)
        {
            // All three dependencies are required; every state created by this factory reaches
            // them through its PaymentStateFactory reference.
            if (paymentAccount == null)
                throw new ArgumentNullException("paymentAccount");
            if (paymentService == null)
                throw new ArgumentNullException("paymentService");
            if (musicClientFactory == null)
                throw new ArgumentNullException("musicClientFactory");

            PaymentAccount = paymentAccount;
            PaymentService = paymentService;
            MusicClientFactory = musicClientFactory;
        }

        /// <summary>
        /// Payment service
        /// </summary>
        public IPaymentService PaymentService { get; private set; }

        /// <summary>
        /// Music client factory
        /// </summary>
        public IMusicClientFactory MusicClientFactory { get; private set; }


        /// <summary>
        /// The product that is being purchased.
        /// This is only populated if the product is purchased via the Update() payment dialog.
        /// If the product is purchased directly via the Purchase() payment dialog, then it will be null.
        /// </summary>
        public IPurchasableProduct ProductForPurchase { get; set; }

        /// <summary>
        /// Transaction id
        /// </summary>
        public string TransactionId { get; set; }

        /// <summary>
        /// Product id
        /// </summary>
        public string OpeProductId { get; set; }

        /// <summary>
        /// Holds the account details
        /// </summary>
        public PaymentAccountResponse AccountResponse { get; set; }

        /// <summary>
        /// Sets the logger singleton to be used
        /// </summary>
        public ILogger Logger 
        { 
            // Setting this replaces the process-wide logger instance, affecting every factory and
            // state, not only this one.
            set { Nokia.Payments.Logging.Logger.Instance = value; } 
        }

        /// <summary>
        /// holds a reference to validation rules
        /// </summary>
        IPaymentValidationRules _validationRules;

        /// <summary>
        /// Create a paymentstate depending on the requirements of the state passed through the constructor
        /// </summary>
        /// <typeparam name="TState"></typeparam>
        /// <returns></returns>
        public TState Create<TState>() where TState : PaymentStateBase
        {
            // Needs a public parameterless constructor on TState; the factory link is set only
            // after construction, so state constructors must not use it.
            var nextState = Activator.CreateInstance<TState>();
            nextState.PaymentStateFactory = this;
            return nextState;
        }

        /// <summary>
        /// Create initial state for the payment subsytem
        /// </summary>
        /// <returns></returns>
        public IPaymentState CreateInitialState()
        {
            return Create<PaymentStateInitialise>();
        }

        /// <summary>
        /// Create fail state for the payment subsytem
        /// </summary>
        /// <returns></returns>
        public IPaymentState CreateFailState()
        {
            return Create<PaymentStateGenericFailure>();
        }

        /// <summary>
        /// Provide a way to change payment validation rules.
        /// If no custom payment validation rules are given, then the default validation rules are applied.
        /// </summary>
        public IPaymentValidationRules ValidationRules
        {
            // Created lazily on first read; an internal setter given null resets to a fresh
            // default set on the next read.
            get { return _validationRules ?? (_validationRules = new PaymentValidationRules()); }
            internal set { _validationRules = value; }
        }
    }
}
