namespace Nokia.Music.ViewModels.Radio
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Nokia.Music.Commands;
    using Nokia.Music.Converters;
    using Nokia.Music.Features.Environment;
    using Nokia.Music.Features.Extensions;
    using Nokia.Music.Features.UserHistory.Schema;
    using Nokia.Music.Navigation;
    using Nokia.Music.Types;

    /// <summary>
    /// The mixes of one mix group (a genre or category), loaded from the service when the page
    /// shows; a mix is played or taken offline from here.
    /// </summary>
    public class RadioGroupDrilldownViewModel : BaseViewModel
    {
        private readonly ICurrentStoreConfiguration _storeConfiguration;

        private readonly IInitiatePlayback _initiatePlayback;

        private IList<Mix> _mixes;

        private string _viewTitle;

        public RadioGroupDrilldownViewModel(ICurrentStoreConfiguration storeConfiguration, IInitiatePlayback initiatePlayback)
        {
            this._storeConfiguration = storeConfiguration;
            this._initiatePlayback = initiatePlayback;
            this.PlayMixCommand = new AsyncCommand<Mix>(mix => this._initiatePlayback.PlayMix(mix));
            this.OfflineMixCommand = new AsyncCommand<Mix>(mix => this._initiatePlayback.OfflineMix(mix));
        }

        public override NavigationPage NavigationPageName
        {
            get { return NavigationPage.MixDetails; }
        }

        public MixGroup MixGroup { get; private set; }

        public string ViewTitle
        {
            get { return this._viewTitle; }
            private set { this.SetProperty(ref this._viewTitle, value, "ViewTitle"); }
        }

        public IList<Mix> Mixes
        {
            get { return this._mixes; }
            private set { this.SetProperty(ref this._mixes, value, "Mixes"); }
        }

        public IAsyncMusicCommand<Mix> PlayMixCommand { get; private set; }

        public IAsyncMusicCommand<Mix> OfflineMixCommand { get; private set; }

        public void Init(MixGroup mixGroup)
        {
            this.MixGroup = mixGroup;
            this.ViewTitle = (string)new TitlecaseConverter().Convert(mixGroup.Name, typeof(string), null, null);
        }

        /// <summary>
        /// Loads the group's mixes the first time the page shows.
        /// </summary>
        public override async Task ResumeHookAsync(bool suppressNavigation = false)
        {
            await base.ResumeHookAsync(suppressNavigation);
            if (this.Mixes != null || this.MixGroup == null)
            {
                return;
            }

            this.IsLoading = true;
            ListResponse<Mix> response = await this.MusicClient.GetMixesAsync(this.MixGroup.Id, this._storeConfiguration.Exclusivity, false, this.GlobalCancellationToken);
            if (response.Succeeded)
            {
                this.Mixes = response.Result;
            }
            else
            {
                this.ErrorService.ShowGarvaToError(response.AsGarvaToError(), "RGDD1");
            }

            this.IsLoading = false;
        }
    }
}
