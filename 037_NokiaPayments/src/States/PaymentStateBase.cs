/*
 * Base class for each step of a payment flow. Every state has a name, an ExecuteAsync that yields
 * the next state, and three bindable commands that subclasses can choose to enable. Most
 * properties pass straight through to PaymentStateFactory, so TransactionId, OpeProductId and
 * AccountResponse written by one state are seen by every state sharing that factory. For the same
 * reason the factory must be assigned before any of those properties is read. A per-instance
 * TaskCompletionSource lets interactive states wait until a command or Abort supplies the next
 * state.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Collections.Generic;
using Nokia.Payments.PaymentService;
using Nokia.Music.Private;
using Nokia.Payments.Commands;
using Nokia.Payments.Products;
using Nokia.Payments.Validation;

namespace Nokia.Payments.States
{
    public abstract class PaymentStateBase : BindableBase, IPaymentState, INotifyPropertyChanged
    {
        public abstract string Name { get; }

        public abstract Task<IPaymentState> ExecuteAsync();

        /// <summary>
        /// Created once per state; it can be completed only once, so a second SetResult or
        /// SetCanceled throws.
        /// </summary>
        protected TaskCompletionSource<IPaymentState> TaskCompletionSource { get; private set; }

        protected PaymentStateBase()
        {
            // Each command is wired to virtual hooks, so subclass overrides take effect. The
            // default Can hooks return false, which leaves every command disabled unless a
            // subclass enables it.
            this.CancelCommand = new DelegateCommand(this.OnCancelCommand, this.CanCancelCommand);
            this.PrimaryCommand = new DelegateCommand(this.OnPrimaryCommand, this.CanPrimaryCommand);
            this.SecondaryCommand = new DelegateCommand(this.OnSecondaryCommand, this.CanSecondaryCommand);
            this.TaskCompletionSource = new TaskCompletionSource<IPaymentState>();
        }

        public IPaymentStateFactory PaymentStateFactory
        {
            get;
            set;
        }

        internal IPaymentService PaymentService
        {
            get
            {
                return this.PaymentStateFactory.PaymentService;
            }
        }

        internal IPaymentAccount PaymentAccount
        {
            get
            {
                return this.PaymentStateFactory.PaymentAccount;
            }
        }

        internal IMusicClientFactory MusicClientFactory
        {
            get
            {
                return this.PaymentStateFactory.MusicClientFactory;
            }
        }

        internal string TransactionId
        {
            get
            {
                return this.PaymentStateFactory.TransactionId;
            }

            set
            {
                this.PaymentStateFactory.TransactionId = value;
            }
        }

        internal string OpeProductId
        {
            get
            {
                return this.PaymentStateFactory.OpeProductId;
            }

            set
            {
                this.PaymentStateFactory.OpeProductId = value;
            }
        }

        internal PaymentAccountResponse AccountResponse
        {
            get
            {
                return this.PaymentStateFactory.AccountResponse;
            }

            set
            {
                this.PaymentStateFactory.AccountResponse = value;
            }
        }

        /// <summary>
        /// Returns null rather than throwing when the factory's product is not a
        /// PurchasableProductBase, because it uses as instead of a cast.
        /// </summary>
        public PurchasableProductBase ProductForPurchase
        {
            get
            {
                return this.PaymentStateFactory.ProductForPurchase as PurchasableProductBase;
            }
        }

        /// <summary>
        /// Unlike most members here, this value lives on the state itself rather than on the shared
        /// factory.
        /// </summary>
        public List<Media> MediaResponse { get; set; }

        #region IValidationRulesHandler

        /// <summary>
        /// Gets the payment validation rules.
        /// </summary>
        internal IPaymentValidationRules ValidationRules
        {
            get
            {
                return this.PaymentStateFactory.ValidationRules;
            }
        }

        #endregion

        #region DelegateCommand

        /// <summary>
        /// Gets the cancel command
        /// </summary>
        public ICommand CancelCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the primary command
        /// </summary>
        public ICommand PrimaryCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the secondary command
        /// </summary>
        public ICommand SecondaryCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// To enable a command, a state must override both its Can hook and its On hook, because
        /// the default On hooks throw NotSupportedException.
        /// </summary>
        protected virtual bool CanSecondaryCommand()
        {
            return false;
        }

        protected virtual bool CanPrimaryCommand()
        {
            return false;
        }

        protected virtual bool CanCancelCommand()
        {
            return false;
        }

        protected virtual void OnSecondaryCommand()
        {
            throw new NotSupportedException("OnSecondaryCommand");
        }

        protected virtual void OnPrimaryCommand()
        {
            throw new NotSupportedException("OnPrimaryCommand");
        }

        protected virtual void OnCancelCommand()
        {
            throw new NotSupportedException("OnCancelCommand");
        }
        #endregion

        /// <summary>
        /// Completes the pending wait with a null next state. It throws if a command or an earlier
        /// Abort has already completed this state.
        /// </summary>
        public void Abort()
        {
            this.TaskCompletionSource.SetResult(null);
        }
    }
}
