/*
 * Backs the single-mix page. Init turns a serialised mix string into Mix, records the page the
 * user came from and builds the featuring line from the mix's featured artists. The play and
 * take-offline commands log analytics and then hand that mix to the playback service. The two
 * image properties build 200 by 200 artist image addresses for the first and second featured
 * artists. Init must run before the commands or image properties are used, since all of them read
 * Mix.
 */
using System.Linq;
using System.Threading.Tasks;
using GarvaTo.Commands;
using GarvaTo.Features.Offline;
using GarvaTo.Features.Utilities.Logging;
using GarvaTo.Navigation;
using GarvaTo.Strings;
using Nokia.Music.Types;
using Nokia.Music;

namespace GarvaTo.ViewModels.Radio
{
    public class MixInfoViewModel : BaseViewModel
    {
        private readonly IInitiatePlayback _initiatePlayback;
        private readonly IMusicClient _musicClient;
        private IAsyncMusicCommand _playMixCommand;
        private IAsyncMusicCommand _offlineMixCommand;

        private Nokia.Music.Types.Mix _mix;
        private string _featuredArtists;

        public Nokia.Music.Types.Mix Mix
        {
            get { return _mix; }
            set { SetProperty(ref _mix, value); }
        }

        public string FeaturedArtists
        {
            get { return _featuredArtists; }
            set { SetProperty(ref _featuredArtists, value); }
        }

        public IAsyncMusicCommand PlayMixCommand
        {
            get
            {
                // The command is built once on first read and reused after that.
                _playMixCommand = _playMixCommand ?? new AsyncCommand(DoPlayMixCommandAsync);
                return _playMixCommand;
            }
        }

        public IAsyncMusicCommand OfflineMixCommand
        {
            get
            {
                _offlineMixCommand = _offlineMixCommand ?? new AsyncCommand(DoOfflineMixCommandAsync);
                return _offlineMixCommand;
            }
        }

        public override Features.UserHistory.Schema.NavigationPage NavigationPageName
        {
            get { return Features.UserHistory.Schema.NavigationPage.SingleMixPage; }
        }

        public Features.UserHistory.Schema.NavigationPage ParentNavigationPageName { get; private set; }

        private async Task DoOfflineMixCommandAsync()
        {
            Logger.Info(this, "Take mix offline: {0}", _mix.Name);

            NavigationAnalyticsCollector.RegisterControl(Features.UserHistory.Schema.NavigationControl.MakeOfflineDialogOk);
            // Records the control press and the download against the current navigation before the
            // offline request starts.
            DownloadAnalyticsCollector.RegisterDownload(_mix, NavigationAnalyticsCollector.CurrentNavigationAnalytics());

            await _initiatePlayback.OfflineMix(_mix, true);
        }

        private async Task DoPlayMixCommandAsync()
        {
            NavigationAnalyticsCollector.RegisterControl(Features.UserHistory.Schema.NavigationControl.PlayMixButton);
            // Logs the play button press before starting playback of the mix.
            await _initiatePlayback.PlayMix(_mix, null);
        }

        /// <summary>   Initializes a new instance of the GarvaTo.ViewModels.Radio.MixInfoViewModel class. </summary>
        ///
        /// <param name="initiatePlayback"> InitiatePlayback to display a mix. </param>
        public MixInfoViewModel(IInitiatePlayback initiatePlayback, IMusicClient musicClient)
        {
            _initiatePlayback = initiatePlayback;
            _musicClient = musicClient;
        }

        public void Init(string mix, Features.UserHistory.Schema.NavigationPage parentNavigationPageName)
        {
            // Mix is set first because UpdateFeaturedArtists and the image properties read it.
            Mix = Nokia.Music.Types.Mix.Deserialise(mix);
            ParentNavigationPageName = parentNavigationPageName;
            UpdateFeaturedArtists();
        }

        private void UpdateFeaturedArtists()
        {
            // With no featured artists, FeaturedArtists keeps its earlier value rather than being
            // cleared.
            if (Mix.FeaturedArtists != null && Mix.FeaturedArtists.Count > 0)
            {
                // Joins every artist except the last with the normal separator; the last is then
                // attached with the final separator. Example: A, B, C gives A+separator+B joined
                // to C with the last separator. Two artists give A+last separator+B, and a single
                // artist is used on its own.
                string artists =
                    string.Join(Translation.C_ArtistMixArtistSeparator,
                        Mix.FeaturedArtists.Take(Mix.FeaturedArtists.Count - 1).Select(a => a.Name));
                string finalArtists = Mix.FeaturedArtists.Count == 1
                    ? Mix.FeaturedArtists[0].Name
                    : string.Join(Translation.C_ArtistMixArtistLastSeparator, new[] { artists, Mix.FeaturedArtists.Last().Name });

                // The joined names fill the translated featuring template.
                FeaturedArtists = string.Format(Translation.C_MixInfoFeaturing, finalArtists);
            }
        }

        /// <summary>   Gets the second image for a mix. </summary>
        ///
        /// <value> A URL or null if not present. </value>
        public string MixImage2
        {
            get
            {
                // Null when there is no featured artist; otherwise the first artist's image
                // address at 200 by 200.
                return Mix.FeaturedArtists == null || Mix.FeaturedArtists.Count == 0
                    ? null
                    : _musicClient.GetArtistImageUriById(Mix.FeaturedArtists[0].Id, 200, 200).AbsoluteUri;
            }
        }

        /// <summary>   Gets the third image for a mix. </summary>
        ///
        /// <value> A URL or null if not present. </value>
        public string MixImage3
        {
            get
            {
                // Needs at least two featured artists and uses the second one.
                return Mix.FeaturedArtists == null || Mix.FeaturedArtists.Count <= 1
                    ? null
                    : _musicClient.GetArtistImageUriById(Mix.FeaturedArtists[1].Id, 200, 200).AbsoluteUri;
            }
        }
    }
}
