using System;
using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.UserOperations;

namespace Nokia.Media.MusicClient.Models.Account
{
    /// <summary>
    /// An operation that needs the account in a given state: the sign-in manager brings the account there, then
    /// runs the success step, or the failure step when it can't. One that needs the unlimited service activated on
    /// the device says so (IsNmuActivationOperation).
    /// </summary>
    public class UserOperation : IUserOperation
    {
        private readonly Func<IAccountInfo, Task> _onSuccess;
        private readonly Func<Task> _onFailure;

        public UserOperation(AccountStateRequirement requirement, Func<IAccountInfo, Task> onSuccess, Func<Task> onFailure, bool isNmuActivationOperation)
        {
            this.AccountStateRequirement = requirement;
            _onSuccess = onSuccess;
            _onFailure = onFailure;
            this.IsNmuActivationOperation = isNmuActivationOperation;
        }

        public AccountStateRequirement AccountStateRequirement { get; private set; }

        public bool IsNmuActivationOperation { get; private set; }

        public async Task WhenStateOkAsync(IAccountInfo accountInfo)
        {
            if (_onSuccess != null)
            {
                await _onSuccess(accountInfo);
            }
        }

        public async Task WhenStateFailsAsync()
        {
            if (_onFailure != null)
            {
                await _onFailure();
            }
        }
    }
}
