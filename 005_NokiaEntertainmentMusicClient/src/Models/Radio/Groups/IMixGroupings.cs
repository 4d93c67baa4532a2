/*
 * Exposes mix groups and featured, current and player-linked stations as observable collections,
 * and selects a group asynchronously; setup comes from IInitialisable.
 */
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Types;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Groups
{
    internal interface IMixGroupings : IInitialisable
    {
        OptimisedObservableCollection<MixGroup> Groups { get; }

        OptimisedObservableCollection<ObservableRadioStation> FeaturedStations { get; }

        OptimisedObservableCollection<ObservableRadioStation> CurrentStations { get; }

        OptimisedObservableCollection<ObservableRadioStation> PlayerLinkedStations { get; }

        Task Select(MixGroup group);
    }
}
