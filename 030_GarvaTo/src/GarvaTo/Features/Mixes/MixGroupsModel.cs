using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarvaTo.Features.Account;
using GarvaTo.Features.Account.Taste;
using GarvaTo.Features.Environment;
using GarvaTo.Features.Errors;
using GarvaTo.Features.Extensions;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;
using GarvaTo.Features.Utilities.Logging;
using Nokia.Music;
using Nokia.Music.Private.Types.Views;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;

namespace GarvaTo.Features.Mixes
{
    /// <summary>
    /// Loads curated mix groups of the set GroupType and, when recommended mixes are shown and the
    /// user has a taste profile, blends personal recommendations into them; the result is kept
    /// per account and per taste-profile state until Reset.
    /// </summary>
    public class MixGroupsModel : InitialisableLockBase, IMixGroupsModel
    {
        private readonly IMessageBoxDisplayer _errorService;
        private readonly IMusicClient _musicClient;
        private readonly ICurrentStoreConfiguration _storeConfiguration;
        private readonly ITasteProfile _tasteProfile;
        private readonly IAccount _account;
        private string _cachedAccountId = string.Empty;
        private List<MixGroup> _mixGroups;
        private bool _isLoading;
        private CancellationTokenSource _cancelRequest;
        private bool _showingTasteContent;

        public MixGroupsModel(IMusicClient musicClient, IMessageBoxDisplayer errorService, IDispatcher dispatch, ICurrentStoreConfiguration storeConfiguration, ITasteProfile tasteProfile, IAccount account)
            : base(dispatch)
        {
            _musicClient = musicClient;
            _errorService = errorService;
            _storeConfiguration = storeConfiguration;
            _tasteProfile = tasteProfile;
            _account = account;
        }

        public bool IsLoading
        {
            get { return _isLoading; }
            private set { SetProperty(ref _isLoading, value); }
        }

        public List<MixGroup> MixGroups
        {
            get { return _mixGroups; }
            private set { SetProperty(ref _mixGroups, value); }
        }

        public bool ShowRecommendedMixes { get; set; }

        public GroupType GroupType { get; set; }

        public int NumberOfMixes { get; set; }

        protected override async Task<bool> InitialiseCore()
        {
            await LoadMixGroups(GroupType, NumberOfMixes);
            return MixGroups != null;
        }

        /// <summary>
        /// Drops the loaded state (and any load in flight), so the next InitialiseAsync loads again
        /// with the settings made after it.
        /// </summary>
        public void Reset()
        {
            if (_cancelRequest != null)
            {
                _cancelRequest.Cancel();
            }

            _cachedAccountId = string.Empty;
            IsInitialised = false;
        }

        public async Task LoadMixGroups(GroupType groupType, int numberOfMixes, bool updateUi = true)
        {
            // A load already in flight wins; overlapping calls return at once.
            if (IsLoading)
            {
                return;
            }

            await _account.EnsureAnonStateAsync();
            if (_account.AccountState == AccountState.None)
            {
                // No account yet, so no user id to key the groups on.
                return;
            }

            string userId = _account.Id;
            bool withTaste = ShowRecommendedMixes && _tasteProfile.HasProfile;
            if (!MixGroups.IsNullOrEmpty() && _cachedAccountId == userId && _showingTasteContent == withTaste)
            {
                return;
            }

            IsLoading = true;
            try
            {
                _cancelRequest = new CancellationTokenSource();
                Task<Response<UserMixesView>> userMixesTask = null;
                Task<Response<GroupedMixesView>> groupedMixesTask = _musicClient.GetViewAsync(new GroupedMixesView
                {
                    Exclusivity = _storeConfiguration.Exclusivity,
                    GroupType = groupType,
                    MixCount = numberOfMixes,
                    ShowFeaturedArtists = true
                }, cancellationToken: _cancelRequest.Token);
                var apiCalls = new List<Task> { groupedMixesTask };
                if (withTaste)
                {
                    userMixesTask = _musicClient.GetUserMixesAsync(_cancelRequest.Token);
                    apiCalls.Add(userMixesTask);
                }

                await Task.WhenAll(apiCalls);

                var mixGroups = ObtainMixGroups(groupType, groupedMixesTask.Result, userMixesTask != null ? userMixesTask.Result : null, numberOfMixes);
                if (mixGroups != null)
                {
                    // Without a UI update the groups are stored without telling the views.
                    if (updateUi)
                    {
                        MixGroups = mixGroups;
                    }
                    else
                    {
                        _mixGroups = mixGroups;
                    }

                    _cachedAccountId = userId;
                    _showingTasteContent = withTaste;
                }
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// The groups of the answer (with the recommendations blended in), or null when the
        /// request was cancelled or failed.
        /// </summary>
        private List<MixGroup> ObtainMixGroups(GroupType groupType, Response<GroupedMixesView> groupedMixesResponse, Response<UserMixesView> userMixesResponse, int numberOfMixes)
        {
            if (groupedMixesResponse.Error is ApiCallCancelledException)
            {
                return null;
            }

            if (!groupedMixesResponse.Succeeded)
            {
                _errorService.ShowGarvaToError(groupedMixesResponse.AsGarvaToError(), "MGM1");
                return null;
            }

            if (groupedMixesResponse.Result == null || groupedMixesResponse.Result.MixGroups == null)
            {
                Logger.Error(this, "GroupedMixes view request returned no data - slot error?");
                return null;
            }

            var mixGroups = groupedMixesResponse.Result.MixGroups.ToList();

            // SmartDisplay puts a recommended group first; AllGroups moves the groups the user's
            // tags point at to the top; other group types keep the service's order.
            if (groupType == GroupType.SmartDisplay && userMixesResponse != null)
            {
                AddRecommendations(mixGroups, userMixesResponse, numberOfMixes);
            }
            else if (groupType == GroupType.AllGroups && userMixesResponse != null && userMixesResponse.Result != null && userMixesResponse.Result.RecommendedMixGroupIds != null)
            {
                RankMixGroups(mixGroups, userMixesResponse.Result.RecommendedMixGroupIds);
            }

            return mixGroups;
        }

        /// <summary>
        /// Inserts a recommended group of at most numberOfMixes mixes at the top, and keeps the
        /// full list on the taste profile.
        /// </summary>
        private void AddRecommendations(IList<MixGroup> mixGroups, Response<UserMixesView> userMixesResponse, int numberOfMixes)
        {
            if (userMixesResponse.Error is ApiCallCancelledException)
            {
                return;
            }

            if (!userMixesResponse.Succeeded)
            {
                _errorService.ShowGarvaToError(userMixesResponse.AsGarvaToError(), "MGM2");
                return;
            }

            if (userMixesResponse.Result == null || userMixesResponse.Result.RecommendedMixes == null || userMixesResponse.Result.RecommendedMixes.Count == 0)
            {
                Logger.Error(this, "GetUserMixes request returned no: {0}", userMixesResponse.Result != null ? "recommended mixes" : "data");
                return;
            }

            MixGroup mixGroup = MixGroupExtensions.RecommendedMixGroup();
            mixGroup.Mixes = userMixesResponse.Result.RecommendedMixes;
            _tasteProfile.RecommendedMixGroup = mixGroup;

            MixGroup mixGroupShowing = MixGroupExtensions.RecommendedMixGroup();
            mixGroupShowing.Mixes = userMixesResponse.Result.RecommendedMixes.GetRange(0, Math.Min(numberOfMixes, userMixesResponse.Result.RecommendedMixes.Count));
            mixGroups.Insert(0, mixGroupShowing);
        }

        /// <summary>
        /// Moves the groups named by rankedMixGroupIds to the top, the first id first; ids with no
        /// group are ignored.
        /// </summary>
        private static void RankMixGroups(IList<MixGroup> mixGroups, IList<string> rankedMixGroupIds)
        {
            var rankedGroups = rankedMixGroupIds.Reverse().Select(id => mixGroups.FirstOrDefault(x => x.Id == id)).Where(group => group != null).ToArray();
            foreach (var rankedGroup in rankedGroups)
            {
                mixGroups.Remove(rankedGroup);
                mixGroups.Insert(0, rankedGroup);
            }
        }
    }
}
