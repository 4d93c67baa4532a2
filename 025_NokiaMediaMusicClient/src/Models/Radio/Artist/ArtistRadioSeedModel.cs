namespace Nokia.Media.MusicClient.Models.Radio.Artist
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Nokia.Media.AudioAgent.Core.Debugging;
    using Nokia.Media.AudioAgent.Core.Extensions;
    using Nokia.Media.MusicClient.Converters;
    using Nokia.Media.MusicClient.Models.CommonFeatures;
    using Nokia.Media.MusicClient.Models.InitiatePlayback;
    using Nokia.Music.Features.Account;
    using Nokia.Music.Types;
    using Nokia.Service.Media.Types.Radio;

    /// <summary>
    /// A model to manage artist seeds for a radio station.
    /// </summary>
    public sealed class ArtistRadioSeedModel : IArtistRadioSeedModel
    {
        /// <summary>
        /// Event handlers for when a new artist is added.
        /// </summary>
        private ArtistRadioSeedDelegate added;
        /// <summary>
        /// Event handlers for when a new artist is removed.
        /// </summary>
        private ArtistRadioSeedDelegate removed;

        /// <summary>
        /// Initializes a new instance of the ArtistRadioSeedModel class.
        /// </summary>
        public ArtistRadioSeedModel()
        {
            // Seeds are kept in insertion order, and that order becomes the order of seeds and of
            // names in the station title built by Play.
            this.Artists = new List<IRadioArtist>();
        }

        /// <summary>
        /// Raised when an artist is added to the list of artist seeds.
        /// </summary>
        public event ArtistRadioSeedDelegate Added
        {
            add
            {
                ArtistRadioSeedDelegate initialValue;
                ArtistRadioSeedDelegate newValue;
                // Lock-free subscribe: re-read the field and retry until no other thread has
                // swapped the delegate in between, so a concurrent add is never lost.
                do
                {
                    initialValue = this.added;
                    newValue = (ArtistRadioSeedDelegate)Delegate.Combine(initialValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange<ArtistRadioSeedDelegate>(
                    ref this.added,
                    newValue,
                    initialValue) != initialValue);
            }

            remove
            {
                ArtistRadioSeedDelegate initialValue;
                ArtistRadioSeedDelegate newValue;
                // Same compare-and-swap loop as add; removing a handler that was never added
                // leaves the delegate unchanged.
                do
                {
                    initialValue = this.added;
                    newValue = (ArtistRadioSeedDelegate)Delegate.Remove(initialValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange<ArtistRadioSeedDelegate>(
                    ref this.added,
                    newValue,
                    initialValue) != initialValue);
            }
        }

        /// <summary>
        /// Raised when an artist is removed from the list of artist seeds.
        /// </summary>
        public event ArtistRadioSeedDelegate Removed
        {
            add
            {
                ArtistRadioSeedDelegate initialValue;
                ArtistRadioSeedDelegate newValue;
                // Same lock-free retry pattern as Added, applied to the removed field.
                do
                {
                    initialValue = this.removed;
                    newValue = (ArtistRadioSeedDelegate)Delegate.Combine(initialValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange<ArtistRadioSeedDelegate>(
                    ref this.removed,
                    newValue,
                    initialValue) != initialValue);
            }

            remove
            {
                ArtistRadioSeedDelegate initialValue;
                ArtistRadioSeedDelegate newValue;
                do
                {
                    initialValue = this.removed;
                    newValue = (ArtistRadioSeedDelegate)Delegate.Remove(initialValue, value);
                }
                while (System.Threading.Interlocked.CompareExchange<ArtistRadioSeedDelegate>(
                    ref this.removed,
                    newValue,
                    initialValue) != initialValue);
            }
        }
        
        /// <summary>
        /// Gets or sets the common features injection model.
        /// </summary>
        [Inject]
        public IFeatureInjection FeatureInjection { private get; set; }

        /// <summary>
        /// Gets or sets the model for playback initiation.
        /// </summary>
        [Inject]
        public IInitiatePlaybackModel InitiatePlaybackModel { private get; set; }

        /// <summary>
        /// Gets or sets the user operation factory.
        /// </summary>
        [Inject]
        public Models.Account.INmuUserOperationFactory NmuUserOperationFactory { private get; set; }

        /// <summary>
        /// Gets the list of radio artists.
        /// </summary>
        public IList<IRadioArtist> Artists
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets a list of artists as a list of strings.
        /// </summary>
        private IList<string> ArtistsAsStringList
        {
            get
            {
                return this.Artists.Select(radioArtist => radioArtist.DisplayName).ToList();
            }
        }
        
        /// <summary>
        /// Adds a new artist into the artist radio seed list.
        /// </summary>
        /// <param name="radioArtist">The radio artist.</param>
        public void Add(string radioArtist)
        {
            // Empty names are rejected too, not just null, although the exception type says null.
            if (string.IsNullOrEmpty(radioArtist))
            {
                throw new ArgumentNullException("radioArtist");
            }

            // Duplicates by display name are dropped silently by the private Add, so calling this
            // twice with the same name adds one seed.
            this.Add(new RadioArtist()
            {
                DisplayName = radioArtist
            });
        }

        /// <summary>
        /// Removes all artist radio seeds from the model.
        /// </summary>
        public void Clear()
        {
            // Removed is raised for every seed before the list is emptied, so handlers still see
            // the seeds in Artists while they run.
            if (this.removed != null)
            {
                foreach (IRadioArtist artist in this.Artists)
                {
                    this.removed(artist);
                }
            }

            this.Artists.Clear();
        }

        /// <summary>
        /// Begins playback of the artist seed radio station.
        /// </summary>
        /// <param name="onPlaying">Called when playback starts.</param>
        /// <param name="onFailedToPlay">Called when playback is unable to start.</param>
        /// <returns>A task.</returns>
        public async Task Play(Action onPlaying, Action onFailedToPlay)
        {
            RadioDebug.WriteLine(DebugPlayState.Action, this.GetType());

            // With no seeds nothing happens: neither onPlaying nor onFailedToPlay is called.
            if (this.ArtistsAsStringList.Count > 0)
            {   
                // The thumbnail comes from the first seed that has an image; if none has one, the
                // empty string yields an empty relative Uri rather than a null one.
                var radioArtistUri = this.Artists    
                                       .Select(art => art.DisplayImageUrl)
                                       .FirstOrDefault(img => !string.IsNullOrEmpty(img)) ?? string.Empty;

                Mix mix = new Nokia.Music.Types.Mix
                    {
                        Seeds = this.Artists
                                    .Select(art => art.DisplayName)
                                    .ToSeedCollection(),
                        IsOffline = false,
                        Name = ArtistListToTitleConverter.ArtistListToLocalisedString(this.ArtistsAsStringList),
                        Thumb200Uri = new Uri(radioArtistUri, UriKind.RelativeOrAbsolute)
                    };

                // Playback only starts once the account reaches the Active state; a false result
                // takes the failure path without touching the seeds.
                var userOperation = this.NmuUserOperationFactory.CreateNmuActivationRadioOperation(
                    AccountStateRequirement.Connected, null, null);
                var result = await this.FeatureInjection.AccountInstance.ToStateAsync(userOperation)
                                       .ConfigureAwait(false);

                if (result)
                {
                    // ConfigureAwait(false) means onPlaying and onFailedToPlay may run off the UI
                    // thread, so callers must dispatch any UI work themselves.
                    var playResult = await this.InitiatePlaybackModel.Play(mix, HistorySettings.RecordAccurately)
                                               .ConfigureAwait(false);
                    if (playResult)
                    {
                        onPlaying();
                    }
                    else
                    {
                        onFailedToPlay();
                    }
                }
                else
                {
                    onFailedToPlay();
                }
            }
        }

        /// <summary>
        /// Begin playback of a radio station.
        /// </summary>
        /// <param name="radioStation">The radio station.</param>
        public void Play(ICreateRadioStation radioStation)
        {
            RadioDebug.WriteLine(DebugPlayState.Action, this.GetType());

            // The play call is not awaited, so the seeds are cleared straight after it is started,
            // whatever its outcome.
            this.InitiatePlaybackModel.Play(radioStation);
            this.Clear();
        }

        /// <summary>
        /// Removes an artist radio seed from the model.
        /// </summary>
        /// <param name="radioArtist">The radio artist to remove.</param>
        /// <returns>True if the seed is removed.</returns>
        public bool Remove(IRadioArtist radioArtist)
        {
            if (radioArtist == null)
            {
                throw new ArgumentNullException("radioArtist");
            }

            bool status = false;

            // Removed fires only when the seed was actually in the list; a missing seed returns
            // false with no event.
            if (this.Artists.Contains(radioArtist))
            {
                this.Artists.Remove(radioArtist);

                if (this.removed != null)
                {
                    this.removed(radioArtist);
                }

                status = true;
            }

            return status;
        }

        /// <summary>
        /// Adds a new artist seed to the model.
        /// </summary>
        /// <param name="radioArtist">The radio artist.</param>
        private void Add(IRadioArtist radioArtist)
        {
            if (radioArtist == null)
            {
                throw new ArgumentNullException("radioArtist");
            }

            // Duplicate check is by display name with case-sensitive ordinal comparison, so "Abba"
            // and "ABBA" are both kept, and a second instance with the same name is ignored
            // without raising Added.
            if (!this.Artists.Any(x => string.Equals(x.DisplayName, radioArtist.DisplayName, StringComparison.Ordinal)))
            {
                this.Artists.Add(radioArtist);
                
                if (this.added != null)
                {
                    this.added(radioArtist);
                }
            }
        }
    }
}
