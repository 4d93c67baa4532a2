using System;
using System.Threading.Tasks;
using GarvaTo.Features.Account.Authentication;

namespace GarvaTo.Features.Account.Subscriptions
{
    /// <summary>
    /// An ISubscriptionBroker instance is expected to be created every time a
    /// user wants to start a subscription process in a device. The appearance
    /// depends on what the device's resources are offering.
    /// </summary>
    public interface ISubscriptionBroker
    {
        /// <summary>
        /// Goes through the subscription process.
        /// </summary>
        /// <param name="startUrl"><see cref="Uri"/> where the subscription starts.</param>
        /// <param name="endurl"><see cref="Uri"/> that signals the end of the process.</param>
        /// <returns><see cref="Task"/>.</returns>
        Task<AuthenticationResult> SubscribeAsync(string startUrl, string endurl);

        /// <summary>
        /// Subscription process has been completed normally.
        /// </summary>
        event EventHandler OnCompleted;

        /// <summary>
        /// Subscription process has been cancelled by the user.
        /// </summary>
        event EventHandler OnCancelled;

        /// <summary>
        /// Subscription process has failed due to any type of problem, not
        /// communication ones.
        /// OnError will be triggered before OnFailed - pass the details through there
        /// </summary>
        event EventHandler OnFailed;

        /// <summary>
        /// Subscription process has failed due to any kind of error
        /// </summary>
        event EventHandler<string> OnError;

        /// <summary>
        /// Subscription has failed but for reasons that may be transient
        /// (like connection errors).
        /// </summary>
        event EventHandler OnConnectionFailure;

        /// <summary>
        /// Subscription has failed due to a territory conflict.
        /// </summary>
        event EventHandler OnTerritoryConflict;
    }
}
