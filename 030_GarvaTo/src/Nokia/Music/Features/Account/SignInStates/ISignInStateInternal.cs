using System.Threading.Tasks;
using Nokia.Music.Features.Account.Anon;
using Nokia.Music.Features.Account.Subscriptions;
using Nokia.Music.Features.Platform;
using Nokia.Music.Private;

namespace Nokia.Music.Features.Account.SignInStates
{
    /// <summary>
    /// The internal side of a sign-in state: the services it needs, plus enter and leave hooks.
    /// </summary>
    internal interface ISignInStateInternal : ISignInState
    {
        IMusicClientFactory ApiClientFactory { get; set; }
        ISetAccount Account { get; set; }
        IClientAccountProxy ClientProxy { get; set; }
        IAnonAccountModel AnonAccountModel { get; set; }
        IUserSubscriptions UserSubscriptions { get; set; }
        IDevice Device { get; set; }

        /// <summary>
        /// Checks whether for the requested state requirements all the
        /// pre-requisite NMU items have been satisfied, if not we have
        /// to run some more checks and possibly activitation NMU which
        /// will set us to online full
        /// </summary>
        /// <param name="requirement"></param>
        /// <returns></returns>
        Task<bool> CanExecuteForNmu(AccountStateRequirement requirement);
        /// <summary>
        /// Runs on the state being left, with the state that replaces it.
        /// </summary>
        Task OnSwitchedFromAsync(ISignInState nextState);
        /// <summary>
        /// Runs on the state being entered, with the state it replaces.
        /// </summary>
        Task OnSwitchedToAsync(ISignInState previousState);
    }
}
