namespace Nokia.Music.Features.Mixes
{
    using System.Threading;
    using System.Threading.Tasks;

    using Nokia.Music.Features.Errors;
    using Nokia.Music.Features.Extensions;
    using Nokia.Music.Features.Utilities;
    using Nokia.Music.Features.Utilities.Collections;
    using Nokia.Music.Features.Utilities.Logging;
    using Nokia.Music.Features.Environment;
    using Nokia.Music.Private.Views;
    using Nokia.Music.ViewModels.Mixes;
    using System.Collections.Generic;
    using Nokia.Music.Types;

    /// <summary>
    /// Provides a model for fetching <see cref="MixGroup"/>s.
    /// </summary>
    public class MixesModel : NotifyPropertyChangedBase, IMixesModel
    {
        /// <summary>
        /// Music client to be used for retrieving data.
        /// </summary>
        private readonly IMusicClient _musicClient;

        /// <summary>
        /// Service for displaying erros to the user.
        /// </summary>
        private readonly IErrorDisplayer _errorService;

        /// <summary>
        /// Supplies the exclusivity filter sent with each mix request.
        /// </summary>
        private readonly ICurrentStoreConfiguration _storeConfiguration;

        /// <summary>
        /// Replaced on each load. Nothing shown here cancels it; a cancelled request is detected
        /// through the response error.
        /// </summary>
        private CancellationTokenSource _cancelRequest;

        /// <summary>
        /// Featured radio stations.
        /// </summary>
        private List<Mix> _featuredRadioStations;

        /// <summary>
        /// Genre radio stations, which are contained within a <see cref="MixGroup"/>
        /// </summary>
        private List<MixGroup> _genreRadioGroups;

        /// <summary>
        /// Category radio stations, which are contained within a <see cref="MixGroup"/>
        /// </summary>
        private List<MixGroup> _categoryRadioGroups;

        /// <summary>
        /// Initializes a new instance of the <see cref="MixesModel"/> class.
        /// </summary>
        /// <param name="musicClient">
        /// Music client to be used for retrieving data.
        /// </param>
        /// <param name="errorService">
        /// Service to be used for displaying erros to the user.
        /// </param>
        public MixesModel(IMusicClient musicClient, IErrorDisplayer errorService, ICurrentStoreConfiguration storeConfiguration, IDispatcher dispatcher) : base(dispatcher)
        {
            this._musicClient = musicClient;
            this._errorService = errorService;
            this._storeConfiguration = storeConfiguration;
        }

        /// <summary>
        /// Boolean value indicating whether the <see cref="MixesModel"/> is
        /// currently loading data.
        /// </summary>
        private bool _isLoading;

        /// <summary>
        /// Gets a value indicating whether the <see cref="MixesModel"/> is
        /// currently loading data.
        /// </summary>
        public bool IsLoading
        {
            get
            {
                return this._isLoading;
            }

            private set
            {
                this._isLoading = value;
                this.OnPropertyChanged("IsLoading");
            }
        }

        /// <summary>
        /// Gets a list of the featured <see cref="Mix"/>s.
        /// </summary>
        public List<Mix> FeaturedRadioStations
        {
            get
            {
                return this._featuredRadioStations;
            }

            private set
            {
                this._featuredRadioStations = value;
                this.OnPropertyChanged("FeaturedRadioStations");
            }
        }

        /// <summary>
        /// Gets a list of <see cref="MixGroup"/>s that contain genre mixes.
        /// </summary>
        public List<MixGroup> GenreRadioGroups
        {
            get
            {
                return this._genreRadioGroups;
            }

            private set
            {
                this._genreRadioGroups = value;
                this.OnPropertyChanged("GenreRadioGroups");
            }
        }

        /// <summary>
        /// Gets a list of <see cref="MixGroup"/>s that contain category mixes.
        /// </summary>
        public List<MixGroup> CategoryRadioGroups
        {
            get
            {
                return this._categoryRadioGroups;
            }

            private set
            {
                this._categoryRadioGroups = value;
                this.OnPropertyChanged("CategoryRadioGroups");
            }
        }

        /// <summary>
        /// Retrieves the mix groups now.
        /// </summary>
        public async Task LoadMixGroups()
        {
            // Skips the request while one is already in flight, and also when all three lists
            // already hold data. If any one list is null or empty, all three are fetched again
            // together.
            if (!this.IsLoading &&
                (this.FeaturedRadioStations.IsNullOrEmpty() ||
                this.CategoryRadioGroups.IsNullOrEmpty() ||
                this.GenreRadioGroups.IsNullOrEmpty()))
            {
                this.IsLoading = true;
                _cancelRequest = new CancellationTokenSource();

                string[] exclusivity = this._storeConfiguration.Exclusivity;
                var response = await this._musicClient.GetViewAsync<GarvaToView>(new GarvaToView { Exclusivity = exclusivity }, cancellationToken: this._cancelRequest.Token);
                // A cancelled call updates nothing and shows no error, but IsLoading is still
                // cleared below, so the next call can retry.
                if (!(response.Error is ApiCallCancelledException))
                {
                    if (response.Succeeded)
                    {
                        // All three lists are replaced from a single response so they stay
                        // consistent with each other. Each setter raises its own change
                        // notification.
                        this.FeaturedRadioStations = response.Result.FeaturedRadioStations;
                        this.CategoryRadioGroups = response.Result.CategoryRadioGroups;
                        this.GenreRadioGroups = response.Result.GenreRadioGroups;
                    }
                    else
                    {
                        // Show appropriate error and make it retryable if we could not load the mixes.
                        this._errorService.ShowGarvaToError(response.AsGarvaToError(), errorCode: "MM1");
                    }
                }
                // Not reached if GetViewAsync throws instead of returning an error response.
                // IsLoading would then stay true and block every later load.
                this.IsLoading = false;
            }
        }
    }
}
