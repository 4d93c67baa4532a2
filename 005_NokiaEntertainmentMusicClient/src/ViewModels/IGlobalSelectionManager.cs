using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nokia.Entertainment.Music.Client.Models.MyMusic;
using Nokia.Entertainment.Music.Client.Models.Networking;
using Nokia.Entertainment.Music.Client.Models.Player;
using Nokia.Entertainment.Music.Client.Models.Premium;
using Nokia.Entertainment.Music.Client.Models.Tiles;
using Nokia.Entertainment.Music.Client.ViewModels.Favourites;
using Nokia.Entertainment.Music.Client.ViewModels.MoreFromArtist;
using Nokia.Entertainment.Music.Client.ViewModels.MyMusic;
using Nokia.Entertainment.Music.Client.ViewModels.Radio;
using Nokia.Entertainment.Music.Client.ViewModels.Store;
using Nokia.Entertainment.Music.Client.Views;
using Nokia.Music.Features.Navigation;
using Nokia.Music.Features.Platform;

namespace Nokia.Entertainment.Music.Client.ViewModels
{
    internal interface IGlobalSelectionManager
    {
        event Action SelectionChanged;
        bool ShowRefresh { get; }
        bool ShowDelete { get; }
        bool ShowOffline { get; }
        bool ShowUnPin { get; }
        bool CanPlaySelected { get; }
        bool CanQueueSelected { get; }
        bool ShowPin { get; }
        Task OfflineAsync();
        Task PinAsync();
        Task UnPinAsync();
        void DeselectAll();
        Task DeleteAsync();
        Task RefreshAsync();
        Task PlaySelectionAsync();
        Task QueueSelectionAsync();
        int SelectedCount { get; }
    }
}
