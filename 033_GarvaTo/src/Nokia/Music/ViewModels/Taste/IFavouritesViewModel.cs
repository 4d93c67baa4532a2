/*
 * Declares a view model contract that combines an MvvmCross view model and initialisation with an
 * artist tile collection and a pause call.
 */
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;
using Cirrious.MvvmCross.ViewModels;

namespace Nokia.Music.ViewModels.Taste
{
    public interface IFavouritesViewModel : IMvxViewModel, IInitialisable
    {
        OptimisedObservableCollection<ArtistTile> Artists { get; }
        void Pause();
    }
}
