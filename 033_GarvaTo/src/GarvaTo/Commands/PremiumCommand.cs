namespace GarvaTo.Commands
{
    using Cirrious.CrossCore;
    using global::GarvaTo.Features.Account.Concurrency;

    /// <summary>
    /// Basically the same logic as the Command class but with a check of 
    /// concurrency before invoking Execute
    /// </summary>
    public class PremiumCommand<T> : Command<T>
    {
        /// <summary>
        /// Task and canExecute pass straight to Command.
        /// </summary>
        public PremiumCommand(System.Action<T> task, System.Func<T, bool> canExecute = null)
            : base(task, canExecute)
        {
        }

        /// <summary>
        /// async void means the caller gets control back before the check finishes, and an
        /// exception from the resolve or the check cannot be awaited or caught by the caller.
        /// </summary>
        public override async void Execute(object parameter)
        {
            bool concurrencyOk = await Mvx.Resolve<IUserConcurrency>().ValidateUserConcurrency();

            // When the check fails, the action is skipped silently.
            if (concurrencyOk)
            {
                base.Execute(parameter);
            }
        }

        public override async void Execute(T parameter)
        {
            bool concurrencyOk = await Mvx.Resolve<IUserConcurrency>().ValidateUserConcurrency();

            if (concurrencyOk)
            {
                base.Execute(parameter);
            }
        }
    }
}
