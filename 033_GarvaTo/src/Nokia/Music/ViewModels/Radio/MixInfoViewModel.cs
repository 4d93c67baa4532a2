/*
 * Turns a serialised mix string into a Mix, builds a localised "featuring" line from its featured
 * artists, and exposes image URIs for the first two of them. Its commands play the mix or take it
 * offline through IInitiatePlayback, recording navigation and download analytics along the way.
 * Init must run before anything else is used, since the commands, the featured-artist text and
 * both image getters all read Mix.
 */
namespace Nokia.Music.ViewModels.Radio
{
    using Cirrious.MvvmCross.ViewModels;
    using Nokia.Music.Commands;
    using Nokia.Music.Features.UserHistory.Schema;
    using Nokia.Music.Features.Utilities.Logging;
    using Nokia.Music.Navigation;
    using Nokia.Music.Strings;
    using Nokia.Music.Types;
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// MixInfoViewModel
    /// </summary>
    public class MixInfoViewModel : BaseViewModel
    {
        private readonly IInitiatePlayback _initiatePlayback;
        private readonly IMusicClient _musicClient;
        private IAsyncMusicCommand _playMixCommand;
        private IAsyncMusicCommand _offlineMixCommand;
        private Mix _mix;
        private string _featuredArtists;

        public Mix Mix
        {
            get { return _mix; }
            set { SetProperty(ref _mix, value); }
        }
        
        public string FeaturedArtists
        {
            get { return _featuredArtists; }
            set { SetProperty(ref _featuredArtists, value); }
        }

        /// <summary>
        /// Gets the play mix command.
        /// </summary>
        public IAsyncMusicCommand PlayMixCommand
        {
            get
            {
                // Created on first access and then cached, so every binding gets the same command
                // instance.
                this._playMixCommand = this._playMixCommand ?? new AsyncCommand(this.DoPlayMixCommandAsync);
                return this._playMixCommand;
            }
        }

        /// <summary>
        /// Gets the offline mix command.
        /// </summary>
        public IAsyncMusicCommand OfflineMixCommand
        {
            get
            {
                // Cached lazily in the same way as PlayMixCommand.
                this._offlineMixCommand = this._offlineMixCommand ?? new AsyncCommand(this.DoOfflineMixCommandAsync);
                return this._offlineMixCommand;
            }
        }

        public override NavigationPage NavigationPageName
        {
            get
            {
                return NavigationPage.MixDetails;
            }
        }

        public NavigationPage ParentNavigationPageName { get; private set; }

        /// <summary>
        /// Logs the mix and registers the control and the download against the current navigation
        /// analytics before awaiting OfflineMix, so they are recorded whatever that call's outcome.
        /// </summary>
        private async Task DoOfflineMixCommandAsync()
        {
            Logger.Info(this, "Take mix offline: {0}", _mix.Name);

            this.NavigationAnalyticsCollector.RegisterControl(NavigationControl.OfflineMixDetail);
            this.DownloadAnalyticsCollector.RegisterDownload(this._mix, this.NavigationAnalyticsCollector.CurrentNavigationAnalytics());
            await this._initiatePlayback.OfflineMix(this._mix);
        }

        private async Task DoPlayMixCommandAsync()
        {
            this.NavigationAnalyticsCollector.RegisterControl(NavigationControl.PlayMix);

            await this._initiatePlayback.PlayMix(this._mix, null);
        }

        public MixInfoViewModel(IInitiatePlayback initiatePlayback, IMusicClient musicClient)
        {
            _initiatePlayback = initiatePlayback;
            _musicClient = musicClient;
        }

        /// <summary>
        /// Sets Mix first, because UpdateFeaturedArtists reads it.
        /// </summary>
        public void Init(string mix, NavigationPage parentNavigationPageName)
        {
            Mix = Mix.Deserialise(mix);
            ParentNavigationPageName = parentNavigationPageName;
            UpdateFeaturedArtists();
        }

        private void UpdateFeaturedArtists()
        {
            // With a null or empty artist list, FeaturedArtists keeps its previous value.
            if (Mix.FeaturedArtists != null && Mix.FeaturedArtists.Count > 0)
            {
                // All but the last name are joined with the ordinary separator; for A, B and C
                // this gives A and B separated, and C is then appended after the last-separator
                // text.
                var firstArtists = string.Join(Translation.C_ArtistMixArtistSeparator, Mix.FeaturedArtists.Take(Mix.FeaturedArtists.Count - 1).Select(a => a.Name));
                // A single artist is used as is, because firstArtists would be empty and joining
                // it would add a stray separator before the name.
                var artistList = Mix.FeaturedArtists.Count == 1
                    ? Mix.FeaturedArtists[0].Name
                    : string.Join(Translation.C_ArtistMixArtistLastSeparator, firstArtists, Mix.FeaturedArtists.Last().Name);

                // The finished list fills the placeholder in the localised "featuring" format.
                FeaturedArtists = string.Format(Translation.C_MixInfoFeaturing, artistList);
            }
        }

        public string MixImage2
        {
            get
            {
                // Uses the first featured artist's 200 by 200 image; null when there are no
                // featured artists.
                if (Mix.FeaturedArtists != null && Mix.FeaturedArtists.Count > 0)
                {
                    return _musicClient.GetArtistImageUriById(Mix.FeaturedArtists[0].Id, 200, 200).AbsoluteUri;
                }
                return null;
            }
        }

        public string MixImage3
        {
            get
            {
                // Needs at least two featured artists, because it reads index 1.
                if (Mix.FeaturedArtists != null && Mix.FeaturedArtists.Count > 1)
                {
                    return _musicClient.GetArtistImageUriById(Mix.FeaturedArtists[1].Id, 200, 200).AbsoluteUri;
                }
                return null;
            }
        }
    }
}
