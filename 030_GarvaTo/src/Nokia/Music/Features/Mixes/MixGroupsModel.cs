/*
 * Loads the grouped-mixes view for the current account and exposes it as MixGroups, raising change
 * notifications through the base class. LoadMixGroups checks that an account exists and decides
 * whether the cached list is stale. It then requests grouped mixes and, when a taste profile
 * exists, the user's mixes in parallel. ObtainMixGroups merges the two responses: for SmartDisplay
 * it prepends a recommended group, and for AllGroups it reorders groups by the recommended ids.
 * Failures of either call are shown through the error displayer with separate codes, while
 * cancelled calls are ignored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Nokia.Music.Features.Account;
using Nokia.Music.Features.Account.Taste;
using Nokia.Music.Features.Environment;
using Nokia.Music.Features.Errors;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Features.Utilities.Logging;
using Nokia.Music.Private.Types.Views;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;

namespace Nokia.Music.Features.Mixes
{
    public class MixGroupsModel : NotifyPropertyChangedBase, IMixGroupsModel
    {
        private readonly IErrorDisplayer _errorService;
        private readonly IMusicClient _musicClient;
        private readonly ICurrentStoreConfiguration _storeConfiguration;
        private readonly ITasteProfile _tasteProfile;
        private readonly IAccount _account;
        private readonly ITasteProfile _profile;
        /// <summary>
        /// Account id the current MixGroups were loaded for; it starts empty, so it matches no real
        /// account id until a load completes.
        /// </summary>
        private string _cachedAccountId = string.Empty;
        private List<MixGroup> _mixGroups;
        private bool _isLoading;
        private CancellationTokenSource _cancelRequest;
        /// <summary>
        /// Whether the taste profile existed at the last load; a change in HasProfile invalidates
        /// the cached groups.
        /// </summary>
        private bool _showingTasteContent;

        public MixGroupsModel(IMusicClient musicClient, IErrorDisplayer errorService, IDispatcher dispatch, ICurrentStoreConfiguration storeConfiguration, ITasteProfile tasteProfile, IAccount account, ITasteProfile profile)
            : base(dispatch)
        {
            this._musicClient = musicClient;
            this._errorService = errorService;
            this._storeConfiguration = storeConfiguration;
            this._tasteProfile = tasteProfile;
            this._account = account;
            this._profile = profile;
        }

        public bool IsLoading
        {
            get { return this._isLoading; }
            private set { this.SetProperty(ref this._isLoading, value); }
        }

        public List<MixGroup> MixGroups {
            get { return this._mixGroups; }
            private set { this.SetProperty(ref this._mixGroups, value); }
        }

        public async Task LoadMixGroups(GroupType groupType, int numberOfMixes)
        {
            // A call made while a load is running returns at once without waiting for that load.
            if (this.IsLoading)
            {
                return;
            }

            await this._account.EnsureAnonStateAsync();
            if (this._account.AccountState == Account.AccountState.None)
            {
                // We don't have an account yet.
                return;
            }

            string userId = this._account.Id;

            // Check if cache is valid
            if (this.MixGroups.IsNullOrEmpty() || this._cachedAccountId != userId || this._showingTasteContent != this._profile.HasProfile)
            {
                this.IsLoading = true;

                this._cancelRequest = new CancellationTokenSource();
                Task<Response<UserMixesView>> userMixesTask = null;
                Task<Response<GroupedMixesView>> groupedMixesTask = this._musicClient.GetViewAsync(new GroupedMixesView
                {
                    Exclusivity = this._storeConfiguration.Exclusivity,
                    GroupType = groupType,
                    MixCount = numberOfMixes,
                    ShowFeaturedArtists = true
                }, cancellationToken: this._cancelRequest.Token);
                var apiCalls = new List<Task>() { groupedMixesTask };
                if (this._profile.HasProfile)
                {
                    // User mixes are requested only when a taste profile exists. Without one,
                    // userMixesTask stays null and ObtainMixGroups receives a null user response.
                    userMixesTask = this._musicClient.GetUserMixesAsync(this._cancelRequest.Token);
                    apiCalls.Add(userMixesTask);
                }
                
                // Both requests run concurrently; reading Result afterwards does not block,
                // because WhenAll has already completed.
                await Task.WhenAll(apiCalls);

                var userMixesResponse = userMixesTask != null ? userMixesTask.Result : null;
                this.ObtainMixGroups(groupType, groupedMixesTask.Result, userMixesResponse, numberOfMixes);

                this._cachedAccountId = userId; // Store cache details, if we are here it is because something has changes
                this._showingTasteContent = this._profile.HasProfile;
                this.IsLoading = false;
            }
        }

        private void ObtainMixGroups(GroupType groupType, Response<GroupedMixesView> groupedMixesResponse, Response<UserMixesView> userMixesResponse, int numberOfMixes)
        {
            // As we cancel the request when there is a new one, we could potentially do extra useless job or even breaking the app
            if (groupedMixesResponse.Error is ApiCallCancelledException)
            {
                return;
            }

            // A failed grouped-mixes call leaves MixGroups unchanged, and the failure is reported
            // with code MGM1.
            if (groupedMixesResponse.Succeeded)
            {
                if (groupedMixesResponse.Result != null && groupedMixesResponse.Result.MixGroups != null)
                {
                    var mixGroups = groupedMixesResponse.Result.MixGroups.ToList();

                    // Recommendations apply only for SmartDisplay and ranking only for AllGroups;
                    // any other group type, or a missing user response, keeps the server order.
                    if (groupType == GroupType.SmartDisplay && userMixesResponse != null)
                    {
                        // On the given case we need to generate a top-3 mix group and mix the other two groups.
                        this.AddRecommendations(mixGroups, userMixesResponse, numberOfMixes);
                    }
                    else if (groupType == GroupType.AllGroups && userMixesResponse != null && userMixesResponse.Result != null && userMixesResponse.Result.RecommendedMixGroupIds != null)
                    {
                        // This means the user has inputted tags, so move the tag mix groups to the top.
                        this.RankMixGroups(mixGroups, userMixesResponse.Result.RecommendedMixGroupIds);
                    }

                    this.MixGroups = mixGroups;
                }
                else
                {
                    Logger.Error(this, "GroupedMixes view request returned no data - slot error?");
                }
            }
            else
            {
                this._errorService.ShowGarvaToError(groupedMixesResponse.AsGarvaToError(), "MGM1");
            }
        }

        private void AddRecommendations(IList<MixGroup> mixGroups, Response<UserMixesView> userMixesResponse, int numberOfMixes)
        {
            // A cancelled user call or a missing group list leaves mixGroups untouched.
            if (userMixesResponse.Error is ApiCallCancelledException || mixGroups == null)
            {
                return;
            }

            if (userMixesResponse.Succeeded)
            {
                if (userMixesResponse.Result != null && userMixesResponse.Result.RecommendedMixes != null && userMixesResponse.Result.RecommendedMixes.Count > 0)
                {
                    MixGroup mixGroup = MixGroupExtensions.RecommendedMixGroup();
                    mixGroup.Mixes = userMixesResponse.Result.RecommendedMixes;
                    // The taste profile keeps the full recommended list, while the group inserted
                    // below is trimmed for display.
                    this._tasteProfile.RecommendedMixGroup = mixGroup;

                    MixGroup mixGroupShowing = MixGroupExtensions.RecommendedMixGroup();
                    // Takes at most numberOfMixes from the front: with 10 recommended mixes and
                    // numberOfMixes 4 the group holds 4, and with 2 recommended it holds 2.
                    mixGroupShowing.Mixes = userMixesResponse.Result.RecommendedMixes.GetRange(0, Math.Min(numberOfMixes, userMixesResponse.Result.RecommendedMixes.Count));
                    // Inserted at index 0 so the recommended group leads the list.
                    mixGroups.Insert(0, mixGroupShowing);
                }
                else
                {
                    Logger.Error(this, "GetUserMixes request returned no: {0}", userMixesResponse.Result != null ? "data" : "recommended mixes");
                }
            }
            else
            {
                // A failed user call is reported with code MGM2, but the grouped mixes are still
                // assigned to MixGroups afterwards.
                this._errorService.ShowGarvaToError(userMixesResponse.AsGarvaToError(), "MGM2");
            }
        }

        /// <summary>
        /// Picks the mix-groups specified by the rankedMixGroupIds and places them top of the list, so that the first mix-group displayed is rankedMixGroupIds[0].
        /// </summary>
        [SuppressMessage("Microsoft.StyleCop.CSharp.ReadabilityRules", "SA1118:ParameterMustNotSpanMultipleLines", Justification = "Reviewed.")]
        private void RankMixGroups(IList<MixGroup> mixGroups, IList<string> rankedMixGroupIds)
        {
            // An empty ranking leaves the order as received.
            if (!rankedMixGroupIds.Any())
            {
                return;
            }

            var rankedIds = rankedMixGroupIds.Reverse(); // Reverse so that the first position is taken by the first of the ranked-ids.
            // Ids with no matching group are dropped, and each id maps to the first group with
            // that Id.
            var rankedGroups = rankedIds.Select(id => mixGroups.FirstOrDefault(x => x.Id == id)).Where(group => group != null).ToArray();

            // Each ranked group is moved to the front in reversed order, so the first id ends up
            // first: groups [a,b,c,d] with ids [b,c] become [c,a,b,d] after c, then [b,c,a,d]
            // after b.
            foreach (var rankedGroup in rankedGroups)
            {
                mixGroups.Remove(rankedGroup);
                mixGroups.Insert(0, rankedGroup);
            }
        }
    }
}
