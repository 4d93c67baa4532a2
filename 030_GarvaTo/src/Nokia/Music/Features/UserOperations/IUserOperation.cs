namespace Nokia.Music.Features.UserOperations
{
    #region Using Directives

    using System.Threading.Tasks;
    using Nokia.Music.Features.Account;

    #endregion

    /// <summary>
    /// Defines a user operation
    /// </summary>
    public interface IUserOperation
    {
        /// <summary>
        /// Gets a value indicating the type of state operation's requirements
        /// </summary>
        AccountStateRequirement AccountStateRequirement { get; }

        /// <summary>
        /// Performs the action when the account state is valid
        /// </summary>
        /// <param name="accountInfo">The account info</param>
        /// <returns>The async task</returns>
        Task WhenStateOkAsync(IAccountInfo accountInfo);

        /// <summary>
        /// Performs the action if the account state check fails
        /// </summary>
        /// <returns>The async task</returns>
        Task WhenStateFailsAsync();

        /// <summary>
        /// Gets a value indicating whether this is an NMU activation operation.
        /// </summary>
        bool IsNmuActivationOperation { get; }
    }
}
