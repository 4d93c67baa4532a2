/*
 * Models store search results as named groups of named items with selection state. A provider runs
 * searches, holds the grouped results and the active group, and raises SelectionChanged.
 * IStoreItemGroupModel<TPayload> is covariant, so a group with a derived payload type can be used
 * where a group of a base payload type is expected.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Nokia.Music.Features.Utilities.Collections;

namespace Nokia.Entertainment.Music.Client.Models.Search
{
    internal interface IStoreItemGroupModel : INamed, IEnumerable<INamed>
    {
        string Description { get; }

        // Get Or Set
        bool Active { get; set; }

        int Count { get; }

        int SelectedCount { get; }

        bool Selectable { get; }

        void DeselectAll();

        INamed FirstSelected();
    }

    internal interface IStoreItemGroupModel<out TPayload> : IStoreItemGroupModel
        where TPayload : class, ISelectable
    {
        IReadOnlyList<TPayload> Payload { get; }
    }

    internal interface IStoreItemSearchProvider
    {
        OptimisedObservableCollection<IStoreItemGroupModel> GroupedResults { get; }

        /// <summary>
        /// The only settable member of the provider; the others are read-only.
        /// </summary>
        IStoreItemGroupModel ActiveGroup { get; set; }

        string SearchTerm { get; }

        bool GroupsAvailable { get; }
        
        int TotalResults { get; }

        Task<IList<IStoreItemGroupModel>> Search(string searchTerm);

        /// <summary>
        /// When maxNumber is omitted, the call passes ten.
        /// </summary>
        Task<IList<SelectableArtist>> SearchForArtist(string searchTerm, int maxNumber = 10);

        void Clear();

        event Action SelectionChanged;
    }
}
