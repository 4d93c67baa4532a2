using System;

namespace Nokia.Entertainment.Music.Client.Commands
{
    /// <summary>
    /// Constructor of <see cref="DelegateCommand"/> taking a can-execute predicate;
    /// a null predicate (as FavouriteArtistsPanelViewModel passes) means always executable.
    /// </summary>
    internal sealed partial class DelegateCommand
    {
        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
            : base(o => executeMethod(), o => canExecuteMethod == null || canExecuteMethod())
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }
        }
    }
}
