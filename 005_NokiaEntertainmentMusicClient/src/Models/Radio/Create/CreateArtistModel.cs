/*
 * Holds one artist for station creation: the constructor fixes the name and passes the dispatcher
 * to the base class. Artwork and selection state stay writable, and both are set through the base
 * class's SetProperty.
 */
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;

using System;

using Nokia.Music.Types;
using Nokia.Music.Private.Types;

namespace Nokia.Entertainment.Music.Client.Models.Radio.Create
{
    internal sealed class CreateArtistModel : NotifyPropertyChangedBase, ICreateArtist
    {
        private Uri _artwork;
        private bool _isSelected;

        public CreateArtistModel(IDispatcher dispatcher, string name)
            : base(dispatcher)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public Uri Artwork
        {
            get { return _artwork; }
            set { SetProperty(ref _artwork, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }
    }
}
