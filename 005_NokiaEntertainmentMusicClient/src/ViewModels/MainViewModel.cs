/*
 * Drives the main hub page: LoadData refreshes the inbox's unread message count,
 * EvaluatePlayerSectionVisible sets the toast notifier's play-toast blocking flag from whether the
 * player section is among the sections passed in, and ShowInboxCommand navigates to the inbox
 * view. Its FirstTimeUse, Inbox and ToastNotification properties are set from outside and must be
 * set before LoadData or EvaluatePlayerSectionVisible runs.
 */
namespace Nokia.Entertainment.Music.Client.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Windows.UI.Xaml.Controls;
    using Nokia.Music.Features.Platform;
    using Nokia.Entertainment.Music.Client.Commands;
    using Nokia.Entertainment.Music.Client.Models.FTU;
    using Nokia.Entertainment.Music.Client.Models.Inbox;
    using Nokia.Entertainment.Music.Client.Models.Notification;
    using Nokia.Entertainment.Music.Client.Models.Radio;
    using Nokia.Entertainment.Music.Client.Views;
    using Nokia.Entertainment.Music.Client.Views.Inbox;

    internal sealed class MainViewModel : ViewModelBase
    {
        #region Constructors

        public MainViewModel(IDispatcher dispatcher) :
            base(dispatcher)
        {
            this.ShowInboxCommand = new DelegateCommand(this.OnShowInboxCommand);
        }

        #endregion


        #region Properties

        public ICommand ShowInboxCommand { get; private set; }

        [Inject]
        public IFirstTimeUse FirstTimeUse { get; set; }

        [Inject]
        public IInbox Inbox { get; set; }

        [Inject]
        public IToastNotification ToastNotification { private get; set; }

        #endregion

        #region Public Methods and Operators

        public async Task LoadData()
        {
            await this.Inbox.RefreshUnreadMessageCount();
        }

        public void EvaluatePlayerSectionVisible(IList<HubSection> sectionsInView)
        {
            // Only the sections passed in are checked: a list without one named PlayerHubSection,
            // an empty list included, sets the flag to false.
            this.ToastNotification.BlockPlayToastNotification = sectionsInView.Any(x => x.Name == "PlayerHubSection");
        }

        #endregion

        #region Non-Public Methods


        private void OnShowInboxCommand()
        {
            Navigation.NavigateTo<InboxView>();
        }

        #endregion
    }
}
