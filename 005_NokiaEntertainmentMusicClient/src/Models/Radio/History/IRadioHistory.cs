/*
 * Exposes radio history as an observable collection of groups, with setup from IInitialisable.
 */
using System.Collections.ObjectModel;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.Radio.History
{
    internal interface IRadioHistory : IInitialisable
    {
        ObservableCollection<RadioHistoryItemGroup> HistoryGroups { get; }
    }
}
