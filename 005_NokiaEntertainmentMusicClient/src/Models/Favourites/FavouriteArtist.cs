/*
 * Holds the data for one favourite artist, with a selection flag that other code can watch. Every
 * data property can be set only from inside this assembly, while IsSelected is public both ways.
 * When the selection really changes, the setter calls OnPropertyChanged and then raises
 * SelectedChanged. A dispatcher must be given at construction and goes to the base class.
 */
using System;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;

namespace Nokia.Entertainment.Music.Client.Models.Favourites
{
    internal sealed class FavouriteArtist : NotifyPropertyChangedBase, IFavouriteItem
    {
        bool _isSelected;

        public string Id { get; internal set; }

        public string Name { get; internal set; }

        public bool IsAutoFavourite { get; internal set; }

        public Uri Thumbnail { get; internal set; }

        public event Action SelectedChanged;

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Setting the current value again returns early, so neither notification fires and
                // listeners see only real changes.
                if (_isSelected == value)
                {
                    return;
                }

                _isSelected = value;

                OnPropertyChanged("IsSelected");

                // The null check skips the event when no handler is attached.
                if (SelectedChanged != null)
                {
                    SelectedChanged();
                }
            }
        }

        public bool Visible { get; internal set; }

        public string UserId { get; internal set; }

        public FavouriteArtist(IDispatcher dispatch)
            : base(dispatch)
        {
        }
    }
}
