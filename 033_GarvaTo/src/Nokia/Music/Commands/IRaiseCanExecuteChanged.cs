namespace Nokia.Music.Commands
{
    /// <summary>
    /// Defines the operations necessary for a command which has
    /// the ability to raise the CanExecuteChanged event.
    /// </summary>
    public interface IRaiseCanExecuteChanged
    {
        /// <summary>
        /// Raises the CanExecuteChanged event.
        /// </summary>
        void RaiseCanExecuteChanged();
    }
}
