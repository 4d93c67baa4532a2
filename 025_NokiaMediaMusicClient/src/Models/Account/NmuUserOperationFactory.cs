using System;
using System.Threading.Tasks;
using Nokia.Media.MusicClient.DependencyInjection;
using Nokia.Media.MusicClient.Models.Environment;
using Nokia.Media.MusicClient.Models.Store;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.UserOperations;

namespace Nokia.Media.MusicClient.Models.Account
{
    /// <summary>
    /// Picks the sign-in step for a user operation: NMU activation sign-in when the NMU store is
    /// shown and activation is needed, otherwise the caller's own requirement.
    /// </summary>
    public class NmuUserOperationFactory : INmuUserOperationFactory
    {
        /// <summary>
        /// Gets or sets the should show store model.
        /// </summary>
        /// <value>
        /// The should show store model.
        /// </value>
        [Inject]
        public IShouldShowStoreModel ShouldShowStoreModel { get; set; }

        /// <summary>
        /// Gets or sets the store settings.
        /// </summary>
        /// <value>
        /// The store settings.
        /// </value>
        [Inject]
        public IStoreSettings StoreSettings { get; set; }

        /// <summary>
        /// Creates the NMU activation radio operation.
        /// </summary>
        /// <param name="requirement">The requirement.</param>
        /// <param name="onSuccess">The on success.</param>
        /// <param name="onFailure">The on failure.</param>
        /// <returns></returns>
        public IUserOperation CreateNmuActivationRadioOperation(AccountStateRequirement requirement, Func<IAccountInfo, Task> onSuccess = null, Func<Task> onFailure = null)
        {
            // Radio needs activation only when the store configuration ties radio to the NMU.
            return this.CreateNmuOperation(requirement, onSuccess, onFailure, this.StoreSettings.FeatureConfiguration.IsGarvaToTiedToNmu);
        }

        /// <summary>
        /// Creates the NMU activation store operation.
        /// </summary>
        /// <param name="requirement">The requirement.</param>
        /// <param name="onSuccess">The on success.</param>
        /// <param name="onFailure">The on failure.</param>
        /// <returns></returns>
        public IUserOperation CreateNmuActivationStoreOperation(AccountStateRequirement requirement, Func<IAccountInfo, Task> onSuccess = null, Func<Task> onFailure = null)
        {
            // The store always asks for activation, so whenever the NMU store is shown its
            // operations begin with NMU activation sign-in.
            return this.CreateNmuOperation(requirement, onSuccess, onFailure, true);
        }

        /// <summary>
        /// Method creates the NMU operation.
        /// </summary>
        /// <param name="requirement">The requirement.</param>
        /// <param name="onSuccess">The on success.</param>
        /// <param name="onFailure">The on failure.</param>
        /// <param name="activationRequired">if set to <c>true</c> [activation required].</param>
        /// <returns></returns>
        private IUserOperation CreateNmuOperation(AccountStateRequirement requirement, Func<IAccountInfo, Task> onSuccess, Func<Task> onFailure, bool activationRequired)
        {
            // Both conditions must hold; with the store hidden, the requirement passed in is used
            // and the last argument is false.
            if (this.ShouldShowStoreModel.ShouldShowNmuStore && activationRequired)
            {
                return new UserOperation(AccountStateRequirement.SignIn, onSuccess, onFailure, true);
            }
            else
            {
                return new UserOperation(requirement, onSuccess, onFailure, false);
            }
        }
    }
}
