namespace Nokia.Music.Commands
{
    using System.Threading.Tasks;

    /// <summary>
    /// Defines the operations necessary for a command which can execute
    /// asynchronously.
    /// </summary>
    public interface IAsyncMusicCommand : IRaiseCanExecuteChanged
    {
        /// <summary>
        /// Executes the command asynchronously.
        /// </summary>
        /// <returns>A task associated with the execution of the command.</returns>
        Task ExecuteAsync();

        /// <summary>
        /// Determines whether this instance can execute the command.
        /// </summary>
        /// <returns>A flag indicating if the command can be executed or not.</returns>
        bool CanExecute();
    }

    /// <summary>
    /// Defines the operations necessary for a command which can execute
    /// asynchronously and pass in a parameter from the client (UI).
    /// </summary>
    /// <typeparam name="T">The type of parameter to pass into the command.</typeparam>
    public interface IAsyncMusicCommand<in T> : IRaiseCanExecuteChanged
    {
        /// <summary>
        /// Executes the command asynchronously.
        /// </summary>
        /// <param name="parameter">The parameter to pass into the method.</param>
        /// <returns>A task associated with the execution of the command.</returns>
        Task ExecuteAsync(T parameter);

        /// <summary>
        /// Determines whether this instance can execute the command.
        /// </summary>
        /// <param name="parameter">A parameter which is passed into the command.</param>
        /// <returns>A flag indicating if the command can be executed or not.</returns>
        bool CanExecute(T parameter);
    }
}
