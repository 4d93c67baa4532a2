/*
 * Holds one named group of store items, such as a set of search results, and reports its size,
 * selection state and a heading text. Items live in one private list that SetPayload refills.
 * Count, SelectedCount and the description properties read that list on every access instead of
 * storing values. Name and Active go through SetProperty from the notifying base, which is
 * constructed with the supplied dispatcher.
 */
#region Using Directives

using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using Nokia.Entertainment.Music.Client.Models.Search;
using Nokia.Entertainment.Music.Client.Strings;
using Nokia.Music;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;

#endregion

namespace Nokia.Entertainment.Music.Client.Models
{
    [DebuggerDisplay("{Name} Active:{Active} Selection:{SelectedCount}/{Count} ({Selectable})")]
    internal sealed class StoreItemGroupModel<TPayload> : NotifyPropertyChangedBase, IStoreItemGroupModel<TPayload>
        where TPayload : class, ISelectable
    {
        private readonly List<TPayload> _results;
        private bool _active;
        private string _name;

        public StoreItemGroupModel(IDispatcher dispatch, bool supportSelection)
            : base(dispatch)
        {
            Selectable = supportSelection;
            _results = new List<TPayload>();
        }

        public string Description
        {
            get
            {
                return GetDescription();
            }
        }

        private string GetDescription()
        {
            // When Name equals one of the two heading strings, that string becomes the format with
            // Count as its argument. Otherwise a Name of "Artists" with 3 items gives "Artists
            // (3)".
            if (Name == Translation.SearchResultsStoreAlbumsHeading)
            {
                return string.Format(Translation.SearchResultsStoreAlbumsHeading, Count);
            }
            if (Name == Translation.SearchResultsStoreSongsHeading)
            {
                return string.Format(Translation.SearchResultsStoreSongsHeading, Count);
            }
            return string.Format("{0} ({1})", Name, Count);
        }

        public string AlbumDescription
        {
            get
            {
                return string.Format(Translation.SearchResultsStoreAlbumsHeading, Count);
            }
        }

        public string SongDescription
        {
            get
            {
                return string.Format(Translation.SearchResultsStoreSongsHeading, Count);
            }
        }

        public int Count
        {
            get
            {
                return _results.Count;
            }
        }

        public int SelectedCount
        {
            get
            {
                // This walks every item on each read, so the cost grows with the payload size.
                return _results.Count(x => x.IsSelected);
            }
        }

        public bool Selectable { get; private set; }

        public void DeselectAll()
        {
            foreach (var item in _results)
            {
                item.IsSelected = false;
            }
        }

        public INamed FirstSelected()
        {
            // A group built with supportSelection false always returns null here, even if some
            // items are flagged as selected.
            return !Selectable ? null : _results.FirstOrDefault(x => x.IsSelected);
        }

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                SetProperty(ref _name, value);
            }
        }

        public bool Active
        {
            get
            {
                return _active;
            }

            set
            {
                SetProperty(ref _active, value);
            }
        }

        /// <summary>
        /// Both enumerators come straight from the internal list and expose the items as INamed.
        /// </summary>
        IEnumerator<INamed> IEnumerable<INamed>.GetEnumerator()
        {
            return _results.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _results.GetEnumerator();
        }

        /// <summary>
        /// This returns the same list object that SetPayload works on, not a copy, so readers see
        /// later payload changes.
        /// </summary>
        public IReadOnlyList<TPayload> Payload
        {
            get { return _results; }
        }

        public void SetPayload(IList<TPayload> payload)
        {
            _results.ReplaceWith(payload);
        }
    }
}
