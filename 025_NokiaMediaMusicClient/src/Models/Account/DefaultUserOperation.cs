using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.UserOperations;

namespace Nokia.Media.MusicClient.Models.Account
{
    /// <summary>
    /// Default user operation for simple action.
    /// Will authenticate as stated in option passed on constructor.
    /// </summary>
    public class DefaultUserOperation : IUserOperation
    {
        private readonly Func<IAccountInfo, Task> _executeAction;
        private readonly Func<Task> _onFailure;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultUserOperation"/> class.
        /// </summary>
        /// <param name="executeAction">The execute action.</param>
        /// <param name="onFailure">Executed when user state is incorrect.</param>
        /// <param name="canExecuteWithAnonAccount">if set to <c>true</c> [can execute with anon account].</param>
        /// <param name="shouldAttemptSilentSignin">if set to <c>true</c> [should attempt silent signin].</param>
        public DefaultUserOperation(
            Func<IAccountInfo, Task> executeAction,
            Func<Task> onFailure = null,
            bool canExecuteWithAnonAccount = false,
            bool shouldAttemptSilentSignin = false)
        {
            _executeAction = executeAction;
            _onFailure = onFailure;
            // The anon flag wins over the silent sign-in flag; with both false the operation needs
            // a signed-in user. Example: (true, true) gives CanExecuteOnAnon, (false, true) gives
            // ShouldAttemptSilentSignIn.
            AccountStateRequirement =canExecuteWithAnonAccount ? AccountStateRequirement.Anonymous
                : shouldAttemptSilentSignin ? AccountStateRequirement.SilentSignIn
                                                 : AccountStateRequirement.SignIn;
        }

        /// <summary>
        /// Gets information about the execute requirments.
        /// </summary>
        public AccountStateRequirement AccountStateRequirement
        {
            // Fixed at construction and never changed afterwards, because the setter is private
            // and only the constructor uses it.
            get;
            private set;
        }

        /// <summary>
        /// Sets if account state is correct
        /// </summary>
        /// <param name="accountInfo">Account data</param>
        /// <returns>Task</returns>
        /// <seealso cref="AccountStateRequirement"/>
        public async Task ExecuteAsync(IAccountInfo accountInfo)
        {
            // The account info is passed through unchecked; the given step must cope with whatever
            // the caller supplies, including an anonymous account when that is allowed.
            await _executeAction(accountInfo);
        }

        /// <summary>
        /// Call this when the user state is incorrect.
        /// </summary>
        /// <returns>Task</returns>
        /// <seealso cref="AccountStateRequirement"/>
        public async Task WhenStateFailsAsync()
        {
            // A null fallback makes a wrong account state a no-op, so the returned task completes
            // without doing anything.
            if(_onFailure != null)
            {
                await _onFailure();
            }
        }

        /// <summary>
        /// Call this when the user state is correct.
        /// </summary>
        /// <param name="accountInfo">Account info</param>
        /// <returns>Task</returns>
        /// <seealso cref="AccountStateRequirement"/>
        public async Task WhenStateOkAsync(IAccountInfo accountInfo)
        {
            // Runs the same step as ExecuteAsync, so both entry points behave the same for a
            // correct state.
            await _executeAction(accountInfo);
        }

        /// <summary>
        /// Always false, so this operation is never treated as an Nmu activation.
        /// </summary>
        public bool IsNmuActivationOperation { get { return false; } }
    }
}
