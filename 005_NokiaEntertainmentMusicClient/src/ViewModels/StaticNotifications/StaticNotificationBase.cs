using System.Windows.Input;
using Nokia.Entertainment.Music.Client.Commands;
using Nokia.Music.Features.Navigation;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.ViewModels.StaticNotifications
{
    /// <summary>
    /// Base for the notices on the home screen; each subclass decides when it is visible and what a
    /// click does.
    /// </summary>
    internal abstract class StaticNotificationBase : ViewModelBase
    {
        private bool _isVisible;

        /// <summary>
        /// Gets the command to run when the StaticNotification is clicked or selected
        /// </summary>
        public ICommand WhenClickedCommand { get; private set; }

        /// <summary>
        /// Gets a bool that determines whether the StaticNotification is visible
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            protected set
            {
                SetProperty(ref _isVisible, value, "IsVisible");
            }
        }

        public abstract void Initialise();

        protected abstract void OnWhenClickedCommand();

        protected StaticNotificationBase(IDispatcher dispatch)
            : base(dispatch)
        {
            // The command is created in the base constructor, so every notification has a click
            // command before Initialise runs.
            WhenClickedCommand = new DelegateCommand(OnWhenClickedCommand);
        }
    }
}
