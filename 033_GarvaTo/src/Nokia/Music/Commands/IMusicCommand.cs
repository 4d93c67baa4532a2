namespace Nokia.Music.Commands
{
    /// <summary>
    /// Defines the operations necessary for a command with no parameter passing
    /// to the command handling methods.
    /// </summary>
    public interface IMusicCommand : IRaiseCanExecuteChanged
    {
        /// <summary>
        /// Executes the command synchronously.
        /// </summary>
        void Execute();

        /// <summary>
        /// Determines whether this instance can execute the command.
        /// </summary>
        /// <returns>A flag indicating if the command can be executed or not.</returns>
        bool CanExecute();
    }

    /// <summary>
    /// Defines the oerations necessary for a command which has a parameter passing
    /// to the command handling methods.
    /// </summary>
    /// <typeparam name="T">The type of parameter to be passed.</typeparam>
    public interface IMusicCommand<in T> : IRaiseCanExecuteChanged
    {
        /// <summary>
        /// Executes the command synchronously.
        /// </summary>
        /// <param name="parameter">The parameter to pass into the execution.</param>
        void Execute(T parameter);

        /// <summary>
        ///  Determines whether this instance can execute the command.
        /// </summary>
        /// <param name="parameter">A parameter which is passed into the command.</param>
        /// <returns>A flag indicating if the command can be executed or not.</returns>
        bool CanExecute(T parameter);
    }
}
