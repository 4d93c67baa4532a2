/*
 * Backs a track seed page that reports FTUSong as its navigation page. It holds the injected
 * ITrackSeedsModel and history collection, and exposes the suggestion engine's selected suggestion
 * as Artist. The Artist setter writes to the engine only when the value differs and raises no
 * notification itself.
 */
using Nokia.Music.Commands;
using Nokia.Music.Features.Search;
using Nokia.Music.Types;
using Nokia.Music.ViewModels.Mixes;
using Nokia.Music.Features.Extensions;
using Nokia.Music.Features.Player;

namespace Nokia.Music.ViewModels.FTU
{
    public sealed class TrackSearchViewModel : BaseViewModel
    {
        private readonly ISuggestionsEngine _suggestions;
        private readonly IHistoryCollection _historyCollection;

        public TrackSearchViewModel(ISuggestionsEngine suggestions, ITrackSeedsModel seeds, IHistoryCollection historyCollection)
        {
            _suggestions = suggestions;
            TrackSeedsModel = seeds;
            _historyCollection = historyCollection;
        }

        public override Features.UserHistory.Schema.NavigationPage NavigationPageName
        {
            get
            {
                return Features.UserHistory.Schema.NavigationPage.FTUSong;
            }
        }

        public ITrackSeedsModel TrackSeedsModel { get; set; }

        public Artist Artist
        {
            get
            {
                return _suggestions.SelectedSuggestion;
            }
            set
            {
                // Equal values are skipped, so the engine sees an assignment only on a real
                // change.
                if(_suggestions.SelectedSuggestion.EqualsSafe(value) == false)
                {
                    _suggestions.SelectedSuggestion = value;
                }
            }
        }

        public int MinimumTrackSeeds
        {
            get
            {
                // One below the constant, so a constant of 3 would give 2.
                return Constants.TrackSeedsMinimumCount - 1;
            }
        }
    }
}
