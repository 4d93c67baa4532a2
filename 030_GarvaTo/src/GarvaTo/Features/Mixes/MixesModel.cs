namespace GarvaTo.Features.Mixes
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using GarvaTo.Features.Environment;
    using GarvaTo.Features.Errors;
    using GarvaTo.Features.Extensions;
    using GarvaTo.Features.Utilities;
    using GarvaTo.Features.Utilities.Collections;
    using GarvaTo.ViewModels.Mixes;
    using Nokia.Music;
    using Nokia.Music.Private.Views;
    using Nokia.Music.Types;

    /// <summary>
    /// The featured stations and the genre and category mix groups of the radio view, read from
    /// the service in one request and kept until one of the lists comes back empty.
    /// </summary>
    public class MixesModel : NotifyPropertyChangedBase, IMixesModel
    {
        private readonly IMusicClient _musicClient;
        private readonly IMessageBoxDisplayer _errorService;
        private readonly ICurrentStoreConfiguration _storeConfiguration;
        private CancellationTokenSource _cancelRequest;
        private List<Mix> _featuredRadioStations;
        private List<MixGroup> _genreRadioGroups;
        private List<MixGroup> _categoryRadioGroups;
        private bool _isLoading;

        public MixesModel(IMusicClient musicClient, IMessageBoxDisplayer errorService, ICurrentStoreConfiguration storeConfiguration, IDispatcher dispatcher)
            : base(dispatcher)
        {
            _musicClient = musicClient;
            _errorService = errorService;
            _storeConfiguration = storeConfiguration;
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            private set { SetProperty(ref _isLoading, value); }
        }

        public List<Mix> FeaturedRadioStations
        {
            get { return _featuredRadioStations; }
            private set { SetProperty(ref _featuredRadioStations, value); }
        }

        public List<MixGroup> GenreRadioGroups
        {
            get { return _genreRadioGroups; }
            private set { SetProperty(ref _genreRadioGroups, value); }
        }

        public List<MixGroup> CategoryRadioGroups
        {
            get { return _categoryRadioGroups; }
            private set { SetProperty(ref _categoryRadioGroups, value); }
        }

        /// <summary>
        /// Loads the three lists, unless a load is running or all three already hold data; a
        /// failed load shows the error and leaves the lists as they were.
        /// </summary>
        public async Task LoadMixGroups()
        {
            if (IsLoading
                || (!FeaturedRadioStations.IsNullOrEmpty() && !CategoryRadioGroups.IsNullOrEmpty() && !GenreRadioGroups.IsNullOrEmpty()))
            {
                return;
            }

            IsLoading = true;
            try
            {
                _cancelRequest = new CancellationTokenSource();
                var response = await _musicClient.GetViewAsync(new GarvaToView { Exclusivity = _storeConfiguration.Exclusivity }, cancellationToken: _cancelRequest.Token);
                if (response.Error is ApiCallCancelledException)
                {
                    return;
                }

                if (response.Succeeded && response.Result != null)
                {
                    FeaturedRadioStations = response.Result.FeaturedRadioStations;
                    CategoryRadioGroups = response.Result.CategoryRadioGroups;
                    GenreRadioGroups = response.Result.GenreRadioGroups;
                }
                else
                {
                    _errorService.ShowGarvaToError(response.AsGarvaToError(), "MM1");
                }
            }
            finally
            {
                IsLoading = false;
            }
        }
    }
}
