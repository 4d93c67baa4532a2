using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Nokia.Payments.States
{
    /// <summary>
    /// One step of the payment flow. The UI shows the current step and binds its commands.
    /// </summary>
    public interface IPaymentState : INotifyPropertyChanged
    {
        string Name { get; }

        ICommand CancelCommand { get; }

        ICommand PrimaryCommand { get; }

        ICommand SecondaryCommand { get; }

        /// <summary>
        /// Runs the step and returns the next one; null ends the flow.
        /// </summary>
        Task<IPaymentState> ExecuteAsync();

        /// <summary>
        /// Ends a step that waits for the user, so the flow ends.
        /// </summary>
        void Abort();
    }
}
