using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Nokia.Music;
using Nokia.Music.Features.Platform;
using Nokia.Music.Features.Utilities;
using Nokia.Music.Features.Utilities.Collections;
using Nokia.Music.Private.Views;
using Nokia.Music.Types;
using ArtistsView = Nokia.Music.Private.Views.ArtistsView;

namespace Nokia.Entertainment.Music.Client.Models.MoreFromArtist
{
    internal interface IMoreFromArtist : System.ComponentModel.INotifyPropertyChanged
    {
        event Action ArtistChanged;
        Artist ArtistDetails { get; }
        string Biography { get; }
        IList<Uri> ArtistImages { get; }
        IList<Uri> GalleryButtonImages { get; }
        bool CreateRadioEnabled { get; }
        bool HasImages { get; }
        bool HasAdditionalInformation { get; }
        bool HasAnyInformation { get; }
        bool HasBiography { get; }
        string ArtistPagePlayNotMuchInfoMessage { get; }
        OptimisedObservableCollection<Uri> PanoramaArtistImages { get; }
        Task<ArtistsView> GetArtistDetailsAsync(string artistId, string artistName);
        void Clear();
    }
}
