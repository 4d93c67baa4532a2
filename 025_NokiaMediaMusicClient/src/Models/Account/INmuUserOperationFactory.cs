using System;
using System.Threading.Tasks;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.UserOperations;

namespace Nokia.Media.MusicClient.Models.Account
{
    /// <summary>
    /// Nokia Music User Operations
    /// </summary>
    public interface INmuUserOperationFactory
    {
        /// <summary>
        /// Creates a launch for a Nokia Music Unlimited Store In Radio opt in user operation
        /// </summary>        
        /// <param name="requirement">The required state of the user operation</param>        
        /// <param name="onSuccess">An action to invoke when the user operation succeeds</param>
        /// <param name="onFailure">An action to invoke if the user operation fails</param>
        /// <returns>A user operation.</returns>
        IUserOperation CreateNmuActivationRadioOperation(AccountStateRequirement requirement, Func<IAccountInfo, Task> onSuccess = null, Func<Task> onFailure = null);

        /// <summary>
        /// Creates a launch for a Nokia Music Unlimited Store Opt In user operation
        /// </summary>        
        /// <param name="requirement">The required state of the user operation<see cref="AccountStateRequirement"/>.</param>        
        /// <param name="onSuccess">An action to invoke when the user operation succeeds</param>
        /// <param name="onFailure">An action to invoke if the user operation fails</param>
        /// <returns>A user operation.</returns>
        IUserOperation CreateNmuActivationStoreOperation(AccountStateRequirement requirement, Func<IAccountInfo, Task> onSuccess = null, Func<Task> onFailure = null);

        /// <summary>
        /// Store Settings used for Content Browser calls
        /// </summary>
        IStoreSettings StoreSettings { get; set; }
    }
}
