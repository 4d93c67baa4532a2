using System;

namespace Nokia.Entertainment.Music.Client.Commands
{
    /// <summary>
    /// This command does not accept a generic parameter.
    /// For use on Windows Phone where the ICommand interface does not have a generic.
    /// Use <see cref="DelegateCommand{T}"/> for generic semantics.
    /// </summary>
    internal sealed partial class DelegateCommand : DelegateCommandBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DelegateCommand"/> type.
        /// This command does not accept a generic parameter.
        /// For use on Windows Phone where the ICommand interface does not have a generic.
        /// Use <see cref="DelegateCommand{T}"/> for generic semantics.
        /// </summary>
        /// <param name="executeMethod">The method to invoke when <see cref="ICommand.Execute"/> is invoked.</param>
        public DelegateCommand(Action executeMethod)
            : this(executeMethod, () => true)
        {
        }

        /// <summary>
        /// Executes the <see cref="DelegateCommand"/> without checking CanExecute
        /// </summary>
        public void Execute()
        {
            // The wrapped Action takes no argument, so null is passed as the ICommand parameter.
            Execute(null);
        }

        /// <summary>
        /// Checks canExecute without going through the Execute function. This is useful in scenarios where you wish to 
        /// know if the command is in an executeable state without going throught the ICommand's (internally weakreferenced) 
        /// CanExecuteChanged
        /// </summary>
        /// <returns>returns false when canExecute is false</returns>
        public bool CanExecute()
        {
            // Follows the same null-parameter convention as Execute. With the () => true predicate
            // from the one-argument constructor, the answer does not depend on any state.
            return CanExecute(null);
        }
    }
}
