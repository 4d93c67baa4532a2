/*
 * An initialisable home screen model holding an observable collection of wrapped HomeItem entries,
 * with an asynchronous refresh that returns a bool and an asynchronous touch for each item.
 */
using System.Threading.Tasks;
using GarvaTo.Features.Mixes;
using GarvaTo.Features.Utilities;
using GarvaTo.Features.Utilities.Collections;
using Nokia.Music.Private.Types.Home;

namespace GarvaTo.Features.Home
{
    public interface IHomescreenModel : IInitialisable
    {
        OptimisedObservableCollection<MixWrapper<HomeItem>> Items { get; }

        Task<bool> RefreshAsync();

        Task TouchItemAsync( HomeItem item );
    }
}
