/*
 * Exposes a genre seeds model to a view. Genres and SelectedSeed read and write straight through
 * to the injected IGenreSeedsModel and hold no state here, and NavigationPageName reports the
 * FTUGenre page.
 */
using System.Collections.ObjectModel;
using Nokia.Music.ViewModels.Mixes;
using Nokia.Music.Types;
using Nokia.Music.Features.Extensions;

namespace Nokia.Music.ViewModels.FTU
{
    public sealed class GenreSeedsViewModel : BaseViewModel
    {
        public GenreSeedsViewModel(IGenreSeedsModel seeds)
        {
            GenreSeedsModel = seeds;
        }

        public override Features.UserHistory.Schema.NavigationPage NavigationPageName
        {
            get
            {
                return Features.UserHistory.Schema.NavigationPage.FTUGenre;
            }
        }

        public IGenreSeedsModel GenreSeedsModel { get; set; }

        public Collection<Genre> Genres { get { return GenreSeedsModel.Genres; } }

        public Genre SelectedSeed 
        {
            get { return GenreSeedsModel.SelectedSeed; }
            // Passes the value on with no equality check and no change notification from this
            // class.
            set { GenreSeedsModel.SelectedSeed = value; }
        }
    }
}
