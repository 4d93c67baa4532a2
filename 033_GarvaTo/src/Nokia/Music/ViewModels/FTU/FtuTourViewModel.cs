namespace Nokia.Music.ViewModels.FTU
{
    using System.Threading.Tasks;
    using Nokia.Music.Commands;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Features.ClientSpecific;
    using Nokia.Music.Features.Utilities;

    /// <summary>
    /// The first-time tour: pages that introduce the app, shown by FtuTourView. Next (on the last
    /// page) and Skip both continue the first-time flow: to sign-in when the user must sign in,
    /// otherwise to the main screen.
    /// </summary>
    public class FtuTourViewModel : FtuBaseViewModel
    {
        public FtuTourViewModel(IFtuModel ftuModel, IApplicationSettings settings, IAccount account)
            : base(ftuModel, settings, account)
        {
            this.ContinueCommand = new AsyncCommand(this.ContinueAsync);
        }

        public IAsyncMusicCommand ContinueCommand { get; private set; }

        private async Task ContinueAsync()
        {
            var request = await this.GetNextViewModelInFTUFlow();
            this.ShowViewModel(request.ViewModelType, request.ParameterValues);
        }
    }
}
