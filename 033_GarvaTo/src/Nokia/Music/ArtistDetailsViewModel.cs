/*
 * Shows one artist's details page. Init builds a bare Artist from an id and a name. Each resume
 * reloads the full record from the artist-details service and replaces Artist only when the
 * service returns a record. Assigning Artist reads its like state from the favouritizer, and
 * assigning that state derives ThumbState, so the three values change together. Commands start a
 * mix seeded by the artist, toggle like or dislike with a confirming dialog, or open web pages.
 * Init must run before the first resume, because loading reads Artist.Id and Artist.Name.
 */
using System;
using System.Threading.Tasks;
using Nokia.Music.ViewModels;
using Nokia.Music.Types;
using Cirrious.MvvmCross.Plugins.WebBrowser;
using Nokia.Music.Commands;
using Nokia.Music.Features;
using Nokia.Music.Features.Account.Taste;
using Nokia.Music.Features.Thumbs;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Types.Dialog;
using Nokia.Music.Features.UserHistory.Schema;
using Nokia.Music.Navigation;
using Nokia.Music.Strings;

namespace Nokia.Music
{
    public class ArtistDetailsViewModel : BaseViewModel
    {
        readonly IArtistDetails _artistDetails;
        readonly IFavouritiZer _favouritizer;
        readonly IMvxWebBrowserTask _webBrowser;
        readonly IInitiatePlayback _initiatePlayback;
        Artist _artist;
        bool _artistInfoAvailable;
        /// <summary>
        /// Starts true, unlike the info flag, and keeps that value until the first load ends;
        /// LoadArtist then sets it false when there is no record or no panorama images.
        /// </summary>
        bool _artistImageAvailable = true;
        ArtistLikeState _artistLikeState;
        ThumbState _thumbState;

        public override NavigationPage NavigationPageName { get { return NavigationPage.ArtistView; } }

        public Artist Artist
        {
            get { return _artist; }
            set
            {
                _artist = value;
                // Runs for every assignment, including the bare artist from Init, so the like and
                // thumb states are refreshed before the Artist change is raised.
                ArtistLikeState = _favouritizer.GetArtistLikeState(value);
                RaisePropertyChanged(() => Artist);
            }
        }

        public bool ArtistInfoAvailable
        {
            get
            {
                return _artistInfoAvailable;
            }

            set
            {
                SetProperty(ref _artistInfoAvailable, value);
            }
        }

        public bool ArtistImageAvailable
        {
            get
            {
                return _artistImageAvailable;
            }

            set
            {
                SetProperty(ref _artistImageAvailable, value);
            }
        }

        public ThumbState ThumbState
        {
            get { return _thumbState; }
            set { SetProperty(ref _thumbState, value); }
        }

        public ArtistLikeState ArtistLikeState
        {
            get { return _artistLikeState; }
            set
            {
                SetProperty(ref _artistLikeState, value);
                // ThumbState is recomputed on every assignment, even when SetProperty saw no
                // change; for example, Dislike gives Disliked.
                ThumbState = ConvertToThumbState(value);
            }
        }

        public ArtistDetailsViewModel(
            IArtistDetails artistDetails,
            IFavouritiZer favouritizer,
            IMvxWebBrowserTask webBrowser,
            IInitiatePlayback initiatePlayback)
        {
            _artistDetails = artistDetails;
            _favouritizer = favouritizer;
            _webBrowser = webBrowser;
            _initiatePlayback = initiatePlayback;

            ViewTitle = Translation.C_ArtistPageTitle;
        }

        public void Init(string id, string name)
        {
            Artist = new Artist
            {
                Id = id,
                Name = name
            };
        }

        public async override Task ResumeHookAsync(bool suppressNavigation = false)
        {
            await base.ResumeHookAsync(suppressNavigation);
            // Set only after the base hook has finished; LoadArtist clears it once the details
            // call returns.
            IsLoading = true;
            await LoadArtist().ConfigureAwait(false);
        }

        async Task LoadArtist()
        {
            // Uses the Id and Name currently held, which come from Init or an earlier load.
            var updatedArtist = await _artistDetails.GetArtistDetails(Artist.Id, Artist.Name);

            // A null result keeps the current Artist, but both availability flags below still
            // become false.
            if (updatedArtist != null)
            {
                Artist = updatedArtist;
            }

            // A record with an empty or null Biography counts as having no info, the same as no
            // record at all.
            ArtistInfoAvailable = updatedArtist != null && !string.IsNullOrEmpty(updatedArtist.Biography);
            ArtistImageAvailable = updatedArtist != null && updatedArtist.PanoramaImageUriList.AnySafe();
            IsLoading = false;
        }

        public IMusicCommand PlayMixCommand
        {
            // Each get builds a new Command, and the Mix is only created when the command runs, so
            // it uses the Artist held at that moment; the callback given to PlayMix closes this
            // page.
            get { return new Command(() => _initiatePlayback.PlayMix(CreateMix(), () => Close(this))); }
        }

        public IMusicCommand FavouriteCommand 
        {
            get { return new Command(DoFavouriteArtist); }
        }

        public IMusicCommand DisfavouriteCommand
        {
            get { return new Command(DoDisfavouriteArtist); }
        }

        public IMusicCommand WikipediaLinkCommand
        {
            get
            {
                // The Wikipedia URL is read and escaped when the command runs, not when the
                // command is created.
                return new Command(() =>                 
                    _webBrowser.ShowWebPage(Uri.EscapeUriString(Artist.WikipediaUrl)));
            }
        }

        public IMusicCommand WikipediaLicenseLinkCommand
        {
            get
            {
                return new Command(() =>
                    _webBrowser.ShowWebPage("http://en.wikipedia.org/wiki/Wikipedia:Text_of_Creative_Commons_Attribution-ShareAlike_3.0_Unported_License"));
            }
        }
        private void DoFavouriteArtist()
        {
            // The favouritizer toggles, so a second tap clears the like; the dialog appears only
            // when the result is Like.
            ArtistLikeState = _favouritizer.ToggleArtistLike(Artist);

            if (ArtistLikeState == ArtistLikeState.Like)
            {
                ErrorService.ShowDialog(new MessageBoxInfo
                {
                    MessageType = MessageBoxType.BasicMessage,
                    MessageTitle = Translation.C_ArtistLikedHeading, 
                    MessageBody = new[] { Translation.C_ArtistLikedBody },
                    SubPageName = NavigationSubPage.ArtistPage,
                    PositiveButtonLabel = Translation.C_OkButton,
                    PositiveButtonAction = result => { },
                    PositiveNavigationControl = NavigationControl.Dislike,
                    StayOnCurrentPage = true
                });
            }
        }

        private void DoDisfavouriteArtist()
        {
            // Mirrors the like case: the toggled state is stored first, and the dialog appears
            // only when the result is Dislike.
            ArtistLikeState = _favouritizer.ToggleArtistDislike(Artist);

            if (ArtistLikeState == ArtistLikeState.Dislike)
            {
                // Same dialog as the like case, but with the disliked heading, body and subpage;
                // the positive button action does nothing.
                ErrorService.ShowDialog(new MessageBoxInfo
                {
                    MessageType = MessageBoxType.BasicMessage,
                    MessageTitle = Translation.C_ArtistDislikedHeading,
                    MessageBody = new[] { Translation.C_ArtistDislikedBody },
                    SubPageName = NavigationSubPage.ArtistDislikedPage,
                    PositiveButtonLabel = Translation.C_OkButton,
                    PositiveButtonAction = result => { },
                    PositiveNavigationControl = NavigationControl.Dislike,
                    StayOnCurrentPage = true
                });
            }
        }

        /// <summary>
        /// Maps the favouritizer's like state onto the three-valued thumb state the view binds to.
        /// </summary>
        private ThumbState ConvertToThumbState(ArtistLikeState artistLikeState)
        {
            switch (artistLikeState)
            {
                case ArtistLikeState.Like:
                    return ThumbState.Liked;
                case ArtistLikeState.Dislike:
                    return ThumbState.Disliked;
                // Any state other than Like or Dislike shows no thumb.
                default:
                    return ThumbState.Neutral;
            }
        }

        private Mix CreateMix()
        {
            // The mix is named after the artist and holds a single seed built from the artist id;
            // Thumb200Uri falls back to a fixed absolute file URI when the artist has none.
            return new Mix
            {
                Name = Artist.Name,
                Seeds = new SeedCollection(new[] { Seed.FromArtistId(Artist.Id) }),
                Thumb200Uri = Artist.Thumb200Uri ?? new Uri("file://Dummy.jpg", UriKind.Absolute)
            };
        }
    }
}
