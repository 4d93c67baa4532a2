using Cirrious.MvvmCross.ViewModels;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;

namespace GarvaTo.ViewModels.Taste
{
    /// <summary>
    /// Defines the public API of the favourites view model.
    /// </summary>
    public interface IFavouritesViewModel : IMvxViewModel, IInitialisable
    {
        /// <summary>
        /// Gets a collection of Artist tiles to display in the view.
        /// </summary>
        OptimisedObservableCollection<ArtistTile> Artists { get; }

        /// <summary>
        /// Pauses any operations defined in the ViewModel.
        /// </summary>
        void Pause();
    }
}
